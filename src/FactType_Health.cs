/*
 * Builds the health payload: a JSON object with the version, a UTC time stamp and a "health" array
 * holding one flat object per monitored part, with its metric, value type, value, limits and
 * units. Lines are appended through JsonPayloadEngine with indentation layers and explicit
 * trailing-comma control. EncryptionEngine then turns the text into DES-encrypted or plain UTF-8
 * bytes, depending on CommonInfo.DATA_ENCRYPTION_ENABLE.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class FactType_Health
    {
        /// <summary>
        /// Returns ENCRYPTION_KEY_NA and leaves retDataByte as passed when encryption is on but no
        /// key is set; otherwise it returns ERR_OK with the encoded bytes. Exceptions propagate.
        /// </summary>
        public ASSET_MGMT_ERROR_CODE generatePayload(List<HealthStruct> inputData, ref byte[] retDataByte)
        {
            ASSET_MGMT_ERROR_CODE assetErrCode = ASSET_MGMT_ERROR_CODE.ERR_OK;

            try
            {
                string stringToCvrt = "";
                JsonPayloadEngine engine = new JsonPayloadEngine();
                engine.addOneLine(ref stringToCvrt, "{", 0, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                engine.addOnePair(ref stringToCvrt, "version", LocalShared.ASSET_WRAPPER_VERSION);
                engine.addOnePair(ref stringToCvrt, "time_stamp", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                // addOnePair writes "[" unquoted, which opens the array; items follow at layer 2
                // and their pairs at layer 3.
                engine.addOnePair(ref stringToCvrt, "health", "[", 1, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                
                foreach (var item in inputData)
                {
                    engine.addOneLine(ref stringToCvrt, "{", 2, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                    string deviceTypeStr;
                    getDeviceTypeStr(item.deviceType, out deviceTypeStr);
                    engine.addOnePair(ref stringToCvrt, "device_type", deviceTypeStr, 3);
                    engine.addOnePair(ref stringToCvrt, "device_name", item.deviceName, 3);
                    engine.addOnePair(ref stringToCvrt, "notes", item.notes, 3);

                    engine.addOnePair(ref stringToCvrt, "metric_name", item.metricName, 3);
                    string valueTypeStr = "";
                    CommonMethod.getValueTypeStr(item.valueType, out valueTypeStr);
                    engine.addOnePair(ref stringToCvrt, "value_type", valueTypeStr, 3);

                    engine.addOnePair(ref stringToCvrt, "num_double_digits", item.numDoubleDigit.ToString(), 3);
                    // value is already text and is written quoted whatever valueType says; for
                    // example, "12.5" becomes "value": "12.5".
                    engine.addOnePair(ref stringToCvrt, "value", item.value, 3);

                    // A NaN limit, which is the default, is written as an empty string; for
                    // example, max 80 gives "max": "80".
                    if (Double.IsNaN(item.max))
                        engine.addOnePair(ref stringToCvrt, "max", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "max", item.max.ToString(), 3);

                    if (Double.IsNaN(item.min))
                        engine.addOnePair(ref stringToCvrt, "min", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "min", item.min.ToString(), 3);

                    // Writes the enum member name, such as max_min or none.
                    engine.addOnePair(ref stringToCvrt, "limit_type", item.limitType.ToString(), 3);
                    if (Double.IsNaN(item.yellowMax))
                        engine.addOnePair(ref stringToCvrt, "yellow_max", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "yellow_max", item.yellowMax.ToString(), 3);

                    if (Double.IsNaN(item.yellowMin))
                        engine.addOnePair(ref stringToCvrt, "yellow_min", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "yellow_min", item.yellowMin.ToString(), 3);

                    string unitStr = "";
                    // customUnits takes effect only when units is CustomizedUnit; otherwise the
                    // fixed unit name is used.
                    CommonMethod.getUnitStr(item.units, out unitStr, item.customUnits);
                    // This is the last pair in the item, so it takes no trailing comma.
                    engine.addOnePair(ref stringToCvrt, "units", unitStr, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);

                    // Only the element equal to the list's last one closes without a comma, which
                    // keeps the array valid. An empty list skips the loop and never calls Last().
                    if (item.Equals(inputData.Last()))
                    {
                        engine.addOneLine(ref stringToCvrt, "}", 2, JSON_LINE_LAST_SYMBOL.NO_COMMA); //does not need comma
                    }
                    else
                    {
                        engine.addOneLine(ref stringToCvrt, "}", 2);
                    }
                }
                engine.addOneLine(ref stringToCvrt, "]", 1, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                engine.addOneLine(ref stringToCvrt, "}", 0, JSON_LINE_LAST_SYMBOL.NO_COMMA);


                // The check runs after the text is built, so the text is discarded when encryption
                // is on but no key exists.
                if (CommonInfo.DATA_ENCRYPTION_ENABLE && CommonInfo.ENCRYPTION_KEY == null)
                    return ASSET_MGMT_ERROR_CODE.ENCRYPTION_KEY_NA;
                retDataByte = EncryptionEngine.GetEncryptionData(stringToCvrt);
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller; no error code covers them.
                throw (ex);
            }
            return assetErrCode;
        }

        /// <summary>
        /// Maps each part type to its payload name, with mixed casing such as "DAC" and
        /// "definedPart"; UnknownDeviceType and undefined values become "unknown".
        /// </summary>
        private void getDeviceTypeStr(HealthDeviceType devTypeEnum, out string deviceTypeStr)
        {
            deviceTypeStr = "";
            switch (devTypeEnum)
            {
                case HealthDeviceType.Attenuator:
                    deviceTypeStr = "attenuator";
                    break;
                case HealthDeviceType.DAC:
                    deviceTypeStr = "DAC";
                    break;
                case HealthDeviceType.Battery:
                    deviceTypeStr = "battery";
                    break;
                case HealthDeviceType.Display:
                    deviceTypeStr = "display";
                    break;
                case HealthDeviceType.DefinedPart:
                    deviceTypeStr = "definedPart";
                    break;
                case HealthDeviceType.Laser:
                    deviceTypeStr = "laser";
                    break;
                case HealthDeviceType.Memory:
                    deviceTypeStr = "memory";
                    break;
                case HealthDeviceType.Motor:
                    deviceTypeStr = "motor";
                    break;
                case HealthDeviceType.OnTimePart:
                    deviceTypeStr = "onTimePart";
                    break;
                case HealthDeviceType.Output:
                    deviceTypeStr = "output";
                    break;
                case HealthDeviceType.Product:
                    deviceTypeStr = "product";
                    break;
                case HealthDeviceType.Switch:
                    deviceTypeStr = "switch";
                    break;
                default:
                    deviceTypeStr = "unknown";
                    break;
            }
        }
    }
}
