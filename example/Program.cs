/*
 * Builds one sample record list for each of the four fact types, prints each plain JSON payload,
 * then turns encryption on and prints the status returned without and then with a key. Each
 * generatePayload call reads the static CommonInfo settings, so a setting must be changed before
 * the call it should affect. One payload array is passed by ref and reused across every call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Keysight.AssetAdvisor.AssetDataWrapper;

namespace AssetDataWrapperExample
{
    class Program
    {
        static void Main()
        {
            // Only some fields are filled in. As the tests show, a number left unset prints as an
            // empty string and an unset type or unit prints as unknown in the JSON.
            List<EnvironmentStruct> environment = new List<EnvironmentStruct>
            {
                new EnvironmentStruct
                {
                    deviceType = EnvironmentDeviceType.Temperature, deviceName = "temp sensor", numDoubleDigit = 1, max = 55, units = AssetUnits.Degree_C,
                    valueVector = new List<EnvironmentDeviceValueStruct>
                    {
                        new EnvironmentDeviceValueStruct { dateTime = "2026-12-13 10:00:00", value = "24.5" },
                        new EnvironmentDeviceValueStruct { dateTime = "2026-12-13 11:00:00", value = "25.1" }
                    }
                }
            };
            List<HealthStruct> health = new List<HealthStruct>
            {
                new HealthStruct { deviceType = HealthDeviceType.Battery, deviceName = "backup battery", metricName = "capacity", value = "1800", min = 1000, limitType = AssetMetricsLimitType.min, units = AssetUnits.mAh }
            };
            List<InformationStruct> information = new List<InformationStruct>
            {
                new InformationStruct { infoType = InformationType.Info_License, licenseTypeStruct = new LicenseStruct { licenseName = "basic", optionNumber = "001", expireDate = "2027-12-31" } },
                new InformationStruct { infoType = InformationType.Info_Error, msgTypeStruct = new MsgStruct { msg = "self test failed" } }
            };
            List<UtilizationStruct> utilization = new List<UtilizationStruct>
            {
                new UtilizationStruct { itemType = UtilizationItemType.Remote, itemName = "SCPI", lastUsedDate = "2026-12-13" }
            };

            byte[] payload = null;
            // This must be false before the first payload, so the bytes are plain UTF-8 JSON and
            // the decode on the next line gives readable text.
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            new FactType_Environment().generatePayload(environment, ref payload);
            Console.WriteLine(Encoding.UTF8.GetString(payload));
            new FactType_Health().generatePayload(health, ref payload);
            Console.WriteLine(Encoding.UTF8.GetString(payload));
            new FactType_Information().generatePayload(information, ref payload);
            Console.WriteLine(Encoding.UTF8.GetString(payload));
            new FactType_Utilization().generatePayload(utilization, ref payload);
            Console.WriteLine(Encoding.UTF8.GetString(payload));

            CommonInfo.DATA_ENCRYPTION_ENABLE = true;
            // Only the returned status is printed here. With encryption on and no key set,
            // generatePayload refuses and leaves payload as it was.
            Console.WriteLine("Encryption on, no key: " + new FactType_Utilization().generatePayload(utilization, ref payload));
            CommonInfo.ENCRYPTION_KEY = "example key";
            // Once a key is set, the same call succeeds and payload now holds encrypted bytes
            // instead of JSON text.
            Console.WriteLine("Encryption on, with key: " + new FactType_Utilization().generatePayload(utilization, ref payload));
            // The encrypted bytes are not text, so they are printed as Base64 rather than decoded
            // as UTF-8.
            Console.WriteLine(Convert.ToBase64String(payload));
        }
    }
}
