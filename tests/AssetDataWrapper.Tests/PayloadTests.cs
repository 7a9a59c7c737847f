/*
 * Checks the payloads that the four fact-type generators produce. Each test fills sample records
 * and calls generatePayload with a ref byte array. It then parses the plain result through
 * parsePlain and compares each record's string fields, as joined by fields, with the expected
 * text. Every test that reads plain bytes first switches encryption off. One test switches it on
 * to check the refused and encrypted cases, decrypting with decrypt and comparing against the
 * plain JSON once withoutTimeStamp has removed the time stamp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Keysight.AssetAdvisor.AssetDataWrapper;
using Xunit;

namespace AssetDataWrapper.Tests
{
    // CommonInfo is static: every test that sets it stays in this one class, whose tests xunit runs one at a time.
    public class PayloadTests
    {
        /// <summary>
        /// Parses the plain payload and checks the envelope shared by all four fact types: a
        /// non-empty version string and a time_stamp exactly in yyyy-MM-dd HH:mm:ss form.
        /// ParseExact throws on any other form, which fails the calling test.
        /// </summary>
        private static JsonElement parsePlain(byte[] bytes)
        {
            JsonElement root = JsonDocument.Parse(Encoding.UTF8.GetString(bytes)).RootElement;
            Assert.False(string.IsNullOrEmpty(root.GetProperty("version").GetString()));
            DateTime.ParseExact(root.GetProperty("time_stamp").GetString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return root;
        }

        // The record's string fields, in order, as name=value pairs.
        private static string fields(JsonElement item)
        {
            // Non-string values are skipped, so the nested values array drops out, and a scalar
            // field shows up only if the generator writes it as a JSON string. An unset number
            // shows as a name with an empty value, such as max= in the environment test.
            return string.Join(",", item.EnumerateObject().Where(field => field.Value.ValueKind == JsonValueKind.String)
                .Select(field => field.Name + "=" + field.Value.GetString()));
        }

        /// <summary>
        /// A new list is built on each call, so two records never share one value list.
        /// </summary>
        private static List<EnvironmentDeviceValueStruct> twoValues()
        {
            return new List<EnvironmentDeviceValueStruct>
            {
                new EnvironmentDeviceValueStruct { dateTime = "2026-01-01 00:00:00", value = "0.5" },
                new EnvironmentDeviceValueStruct { dateTime = "2026-01-01 00:01:00", value = "0.7" }
            };
        }

        /// <summary>
        /// The é in the first note checks that non-ASCII text survives UTF-8 encoding in both the
        /// plain payload and the decrypted one.
        /// </summary>
        private static List<UtilizationStruct> threeUtilizations()
        {
            return new List<UtilizationStruct>
            {
                new UtilizationStruct { itemType = UtilizationItemType.FrontPanel, itemName = "keypad", notes = "n1 é", lastUsedDate = "2026-01-02" },
                new UtilizationStruct { itemType = UtilizationItemType.License, itemName = "opt 1", notes = "n2", lastUsedDate = "2026-01-03" },
                new UtilizationStruct { itemType = UtilizationItemType.Remote, itemName = "SCPI", notes = "n3", lastUsedDate = "2026-01-04" }
            };
        }

        // As the receiving server does: DES key and IV from the MD5 of the key, XORed with the key code.
        private static string decrypt(byte[] data, string key)
        {
            // MD5 gives 16 bytes. After the XOR, the first 8 become the DES key and the next 8 the
            // IV.
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                // With ASCII encoding, any non-ASCII character in the key becomes '?' before
                // hashing, so the keys used in these tests are plain ASCII.
                hash = md5.ComputeHash(Encoding.ASCII.GetBytes(key));
            }
            for (int i = 0; i < hash.Length; i++)
            {
                // Byte i is XORed with character i % 5 of the key code, cycling through its five
                // characters. For example, i = 7 uses index 2, the 'r'.
                hash[i] ^= (byte)"hyrax"[i % 5];
            }
            using (DES des = DES.Create())
            using (ICryptoTransform transform = des.CreateDecryptor(hash.Take(8).ToArray(), hash.Skip(8).Take(8).ToArray()))
            {
                // The .NET DES defaults (CBC mode, PKCS7 padding) apply here, and
                // TransformFinalBlock strips the padding, so the result is the whole JSON text.
                return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static string withoutTimeStamp(string json)
        {
            // Two generatePayload calls can write different time stamps, so this is removed before
            // comparing. The pattern needs exactly one space after the colon; with any other
            // spacing nothing is removed.
            return Regex.Replace(json, "\"time_stamp\": \"[^\"]*\"", "");
        }

        [Fact]
        public void environmentPayloadListsRecordsAndValues()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            List<EnvironmentStruct> records = new List<EnvironmentStruct>
            {
                new EnvironmentStruct { deviceType = EnvironmentDeviceType.Acceleration, deviceName = "accel0", notes = "n1", samplingRate = 100,
                    valueVector = twoValues(), numDoubleDigit = 2, max = 3, limitType = AssetMetricsLimitType.max, yellow_max = 2, units = AssetUnits.Gravity },
                new EnvironmentStruct { deviceType = EnvironmentDeviceType.Temperature, deviceName = "temp0", valueVector = twoValues(),
                    min = -5, yellow_min = 0, limitType = AssetMetricsLimitType.min, units = AssetUnits.Degree_C }
            };
            byte[] bytes = null;

            // ERR_OK is the success code, and the bytes are read only after it is confirmed.
            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, new FactType_Environment().generatePayload(records, ref bytes));

            JsonElement[] items = parsePlain(bytes).GetProperty("environment").EnumerateArray().ToArray();
            Assert.Equal(2, items.Length);
            // fields keeps the order in which the generator writes fields, so this string also
            // checks that order. The unset min and yellow_min print as empty strings.
            Assert.Equal("device_type=acceleration,device_name=accel0,notes=n1,sampling_rate=100,value_type=double,num_double_digits=2,"
                + "max=3,min=,limit_type=max,yellow_max=2,yellow_min=,units=g", fields(items[0]));
            Assert.Equal("date_time=2026-01-01 00:00:00,value=0.5", fields(items[0].GetProperty("values")[0]));
            Assert.Equal("date_time=2026-01-01 00:01:00,value=0.7", fields(items[0].GetProperty("values")[1]));
            // For this record, numDoubleDigit is unset and prints 0, value_type is unset and
            // prints double, and Degree_C prints as degree C.
            Assert.Equal("device_type=temperature,device_name=temp0,notes=,value_type=double,num_double_digits=0,"
                + "max=,min=-5,limit_type=min,yellow_max=,yellow_min=0,units=degree C", fields(items[1]));
        }

        [Fact]
        public void healthPayloadListsMetricsWithCustomUnits()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            List<HealthStruct> records = new List<HealthStruct>
            {
                new HealthStruct { deviceType = HealthDeviceType.Battery, deviceName = "bat0", notes = "n1", metricName = "charges",
                    valueType = ReportedValueType.Integer_Type, value = "42", min = 10, limitType = AssetMetricsLimitType.min,
                    yellowMin = 20, units = AssetUnits.CustomizedUnit, customUnits = "charge cycles" },
                new HealthStruct { deviceType = HealthDeviceType.Display, deviceName = "lcd", metricName = "on time", value = "1200",
                    numDoubleDigit = 1, max = 50000, yellowMax = 40000, units = AssetUnits.Hours }
            };
            byte[] bytes = null;

            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, new FactType_Health().generatePayload(records, ref bytes));

            JsonElement[] items = parsePlain(bytes).GetProperty("health").EnumerateArray().ToArray();
            Assert.Equal(2, items.Length);
            // With CustomizedUnit, units prints the customUnits text instead of a unit name.
            Assert.Equal("device_type=battery,device_name=bat0,notes=n1,metric_name=charges,value_type=integer,num_double_digits=0,value=42,"
                + "max=,min=10,limit_type=min,yellow_max=,yellow_min=20,units=charge cycles", fields(items[0]));
            // With valueType and limitType left unset, this record prints double and max.
            Assert.Equal("device_type=display,device_name=lcd,notes=,metric_name=on time,value_type=double,num_double_digits=1,value=1200,"
                + "max=50000,min=,limit_type=max,yellow_max=40000,yellow_min=,units=hrs", fields(items[1]));
        }

        [Fact]
        public void informationPayloadListsLicensesAndMessages()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            List<InformationStruct> records = new List<InformationStruct>
            {
                new InformationStruct { infoType = InformationType.Info_License,
                    licenseTypeStruct = new LicenseStruct { licenseName = "basic", optionNumber = "N1", expireDate = "2027-01-01" } },
                new InformationStruct { infoType = InformationType.Info_Error, msgTypeStruct = new MsgStruct { msg = "e1 \"x\" \\ \n" } },
                new InformationStruct { infoType = InformationType.Info_Warning, msgTypeStruct = new MsgStruct { msg = "w1" } },
                new InformationStruct { infoType = InformationType.Info_Hardware, msgTypeStruct = new MsgStruct { msg = "h1" } },
                new InformationStruct { infoType = InformationType.Info_Information, msgTypeStruct = new MsgStruct { msg = "i1" } }
            };
            byte[] bytes = null;

            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, new FactType_Information().generatePayload(records, ref bytes));

            JsonElement[] items = parsePlain(bytes).GetProperty("information").EnumerateArray().ToArray();
            // A license record prints its three license fields, while each message type prints
            // only information_type and message.
            Assert.Equal(new[]
            {
                "information_type=license,license_name=basic,option_number=N1,expire_date=2027-01-01",
                "information_type=error,message=e1 \"x\" \\ \n",
                "information_type=warning,message=w1",
                "information_type=hardware,message=h1",
                "information_type=information,message=i1"
            }, items.Select(fields));
        }

        [Fact]
        public void utilizationPayloadListsItems()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            byte[] bytes = null;

            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, new FactType_Utilization().generatePayload(threeUtilizations(), ref bytes));

            // FrontPanel prints as frontPanel, so the type names are mapped to their own spellings
            // rather than simply lower-cased.
            Assert.Equal(new[]
            {
                "utilization_type=frontPanel,item_name=keypad,notes=n1 é,last_used_date=2026-01-02",
                "utilization_type=license,item_name=opt 1,notes=n2,last_used_date=2026-01-03",
                "utilization_type=remote,item_name=SCPI,notes=n3,last_used_date=2026-01-04"
            }, parsePlain(bytes).GetProperty("utilization").EnumerateArray().Select(fields));
        }

        [Fact]
        public void encryptionSettingChoosesPlainRefusedOrEncryptedBytes()
        {
            FactType_Utilization factType = new FactType_Utilization();
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            byte[] plainBytes = null;
            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, factType.generatePayload(threeUtilizations(), ref plainBytes));
            string json = Encoding.UTF8.GetString(plainBytes);
            parsePlain(plainBytes);

            CommonInfo.DATA_ENCRYPTION_ENABLE = true;
            CommonInfo.ENCRYPTION_KEY = null;
            // bytes starts as the plain array, so Assert.Same can check that a refused call
            // neither replaces nor clears the caller's array.
            byte[] bytes = plainBytes;
            Assert.Equal(ASSET_MGMT_ERROR_CODE.ENCRYPTION_KEY_NA, factType.generatePayload(threeUtilizations(), ref bytes));
            Assert.Same(plainBytes, bytes);

            CommonInfo.ENCRYPTION_KEY = "first key";
            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, factType.generatePayload(threeUtilizations(), ref bytes));
            // Apart from the time stamp, the decrypted text equals the plain JSON, so the
            // encrypted payload carries the same JSON.
            Assert.Equal(withoutTimeStamp(json), withoutTimeStamp(decrypt(bytes, "first key")));
            // This confirms the non-ASCII note is in the plain JSON, so the comparison above also
            // covers it after decryption.
            Assert.Contains("n1 é", json);

            CommonInfo.ENCRYPTION_KEY = "second key";
            byte[] otherBytes = null;
            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, factType.generatePayload(threeUtilizations(), ref otherBytes));
            // A different key must give different encrypted bytes.
            Assert.NotEqual(bytes, otherBytes);
            Assert.Equal(withoutTimeStamp(json), withoutTimeStamp(decrypt(otherBytes, "second key")));
            // The key is set back to null so that it does not carry into any other test that turns
            // encryption on.
            CommonInfo.ENCRYPTION_KEY = null;
        }

        [Fact]
        public void unknownTypesAndUnitsPrintUnknown()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            byte[] bytes = null;
            List<EnvironmentStruct> environment = new List<EnvironmentStruct>
            {
                new EnvironmentStruct { valueVector = twoValues() },
                new EnvironmentStruct { deviceType = EnvironmentDeviceType.Light, valueVector = twoValues(), units = AssetUnits.Lux }
            };
            new FactType_Environment().generatePayload(environment, ref bytes);
            JsonElement item = parsePlain(bytes).GetProperty("environment")[0];
            Assert.Equal("unknown", item.GetProperty("device_type").GetString());
            Assert.Equal("unknown", item.GetProperty("units").GetString());

            // The health record follows the same rule: a default HealthStruct prints unknown for
            // device_type and units.
            List<HealthStruct> health = new List<HealthStruct> { new HealthStruct(), new HealthStruct { deviceType = HealthDeviceType.Motor } };
            new FactType_Health().generatePayload(health, ref bytes);
            item = parsePlain(bytes).GetProperty("health")[0];
            Assert.Equal("unknown", item.GetProperty("device_type").GetString());
            Assert.Equal("unknown", item.GetProperty("units").GetString());

            List<UtilizationStruct> utilization = new List<UtilizationStruct> { new UtilizationStruct(), new UtilizationStruct() };
            new FactType_Utilization().generatePayload(utilization, ref bytes);
            // Index 1 is the second of two default records, so unknown also appears for a record
            // that follows another.
            Assert.Equal("unknown", parsePlain(bytes).GetProperty("utilization")[1].GetProperty("utilization_type").GetString());
        }

        [Fact]
        public void informationOfUnknownTypeStillParses()
        {
            CommonInfo.DATA_ENCRYPTION_ENABLE = false;
            List<InformationStruct> records = new List<InformationStruct>
            {
                new InformationStruct(),
                new InformationStruct { infoType = InformationType.Info_Error, msgTypeStruct = new MsgStruct { msg = "e1" } },
                new InformationStruct()
            };
            byte[] bytes = null;

            Assert.Equal(ASSET_MGMT_ERROR_CODE.ERR_OK, new FactType_Information().generatePayload(records, ref bytes));

            // Each default InformationStruct prints a record with no string fields, which fields
            // turns into an empty string. With two such records placed around a known one, the
            // array must still parse.
            Assert.Equal(new[] { "", "information_type=error,message=e1", "" },
                parsePlain(bytes).GetProperty("information").EnumerateArray().Select(fields));
        }
    }
}
