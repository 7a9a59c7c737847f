/*
 * Builds the environment payload: a JSON object with the version, a UTC time stamp and an
 * "environment" array holding one object per sensor, each with its own nested "values" array of
 * timestamped readings. Text is appended line by line through JsonPayloadEngine, where the layer
 * argument sets indentation at four spaces per level and the last-symbol argument decides the
 * trailing comma. Every closing brace must therefore know whether it ends its list.
 * EncryptionEngine then turns the finished string into DES-encrypted or plain UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class FactType_Environment
    {
        /// <summary>
        /// Returns ERR_OK with retDataByte set, or ENCRYPTION_KEY_NA with retDataByte left as
        /// passed. An empty list still yields valid JSON, because the loop is skipped and "[" is
        /// followed directly by "]".
        /// </summary>
        public ASSET_MGMT_ERROR_CODE generatePayload(List<EnvironmentStruct> inputData, ref byte[] retDataByte)
        {
            ASSET_MGMT_ERROR_CODE assetErrCode = ASSET_MGMT_ERROR_CODE.ERR_OK;

            try
            {
                // Grows by string concatenation; each engine call rewrites it through ref.
                string stringToCvrt = "";
                JsonPayloadEngine engine = new JsonPayloadEngine();
                engine.addOneLine(ref stringToCvrt, "{",0,JSON_LINE_LAST_SYMBOL.NO_COMMA);
                engine.addOnePair(ref stringToCvrt, "version", LocalShared.ASSET_WRAPPER_VERSION);
                // The format uses a 24-hour clock and carries no time-zone suffix, although the
                // value is UTC.
                engine.addOnePair(ref stringToCvrt, "time_stamp", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                // A value of "[" makes addOnePair write the bracket bare instead of quoting it,
                // which opens the array; NO_COMMA keeps a comma from following the bracket.
                engine.addOnePair(ref stringToCvrt, "environment", "[",1, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                foreach (var item in inputData)
                {
                    engine.addOneLine(ref stringToCvrt, "{", 2, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                    string deviceTypeStr;
                    getDeviceTypeStr(item.deviceType, out deviceTypeStr);
                    // At layer 3 this appends twelve spaces, then "device_type": "acceleration",
                    // then a comma and a newline.
                    engine.addOnePair(ref stringToCvrt, "device_type", deviceTypeStr, 3);
                    engine.addOnePair(ref stringToCvrt, "device_name", item.deviceName, 3);
                    engine.addOnePair(ref stringToCvrt, "notes", item.notes, 3);
                    // Because the mapped string is compared, only Acceleration reaches this
                    // branch; no other member maps to "acceleration".
                    if (deviceTypeStr == "acceleration")
                    {
                        engine.addOnePair(ref stringToCvrt, "sampling_rate",item.samplingRate.ToString(), 3);
                    }
                    
                    

                    engine.addOnePair(ref stringToCvrt, "values", "[", 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                    // valueVector has no initializer, so the caller must set it; a foreach over
                    // null throws.
                    foreach (var singleValue in item.valueVector)
                    {
                        
                        engine.addOneLine(ref stringToCvrt, "{", 4, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                        
                        engine.addOnePair(ref stringToCvrt, "date_time", singleValue.dateTime, 5);
                        // This is the last pair in the reading object, so it takes no comma before
                        // the closing brace.
                        engine.addOnePair(ref stringToCvrt, "value", singleValue.value, 5, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                        // Only the reading equal to the list's final element closes without a
                        // comma, which keeps the values array valid JSON.
                        if (singleValue.Equals(item.valueVector.Last()))
                        {
                            engine.addOneLine(ref stringToCvrt, "}", 4, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                        }
                        else
                        {
                            engine.addOneLine(ref stringToCvrt, "}", 4);
                        }
                        
                    }
                    // Closes "values" with a comma because more pairs follow in the sensor object.
                    engine.addOneLine(ref stringToCvrt, "]", 3);

                    string valueTypeStr = "";
                    CommonMethod.getValueTypeStr(item.valueType, out valueTypeStr);
                    engine.addOnePair(ref stringToCvrt, "value_type", valueTypeStr,3);
                    engine.addOnePair(ref stringToCvrt, "num_double_digits", item.numDoubleDigit.ToString(), 3);
                    // NaN is the NA_NUMBER default and means no limit was given; it is written as
                    // an empty string rather than "NaN". For example, max 80 gives "max": "80".
                    if (Double.IsNaN(item.max))
                        engine.addOnePair(ref stringToCvrt, "max", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "max", item.max.ToString(), 3);

                    if (Double.IsNaN(item.min))
                        engine.addOnePair(ref stringToCvrt, "min", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "min", item.min.ToString(), 3);

                    // Writes the enum member name, such as max_min.
                    engine.addOnePair(ref stringToCvrt, "limit_type", item.limitType.ToString(), 3);

                    if (Double.IsNaN(item.yellow_max))
                        engine.addOnePair(ref stringToCvrt, "yellow_max", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "yellow_max", item.yellow_max.ToString(), 3);

                    if (Double.IsNaN(item.yellow_min))
                        engine.addOnePair(ref stringToCvrt, "yellow_min", "", 3);
                    else
                        engine.addOnePair(ref stringToCvrt, "yellow_min", item.yellow_min.ToString(), 3);

                    string unitStr = "";
                    // An empty custom string is passed, so CustomizedUnit yields an empty units
                    // value here.
                    CommonMethod.getUnitStr(item.units, out unitStr,"");
                    engine.addOnePair(ref stringToCvrt, "units", unitStr, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);

                    // The sensor equal to the list's last element closes without a comma, so the
                    // environment array ends validly.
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
                
                // The key is checked only after the text is built. With encryption disabled, a
                // null key is allowed and plain UTF-8 bytes are returned.
                if (CommonInfo.DATA_ENCRYPTION_ENABLE && CommonInfo.ENCRYPTION_KEY==null)
                   return ASSET_MGMT_ERROR_CODE.ENCRYPTION_KEY_NA;
                retDataByte = EncryptionEngine.GetEncryptionData(stringToCvrt);
            }
            catch (Exception ex)
            {
                // Any exception reaches the caller; no error code is returned for it.
                throw (ex);
            }
            return assetErrCode;
        }
        private void getDeviceTypeStr(EnvironmentDeviceType deviceType, out string deviceTypeStr)
        {
            deviceTypeStr = "";
            switch (deviceType)
            {
                case EnvironmentDeviceType.Acceleration:
                    deviceTypeStr = "acceleration";
                    break;
                case EnvironmentDeviceType.Current:
                     deviceTypeStr = "current";
                    break;
                case EnvironmentDeviceType.Humidity:
                    deviceTypeStr = "humidity";
                    break;
                case EnvironmentDeviceType.Light:
                    deviceTypeStr = "light";
                    break;
                case EnvironmentDeviceType.Pressure:
                    deviceTypeStr = "pressure";
                    break;
                case EnvironmentDeviceType.Temperature:
                    deviceTypeStr = "temperature";
                    break;
                case EnvironmentDeviceType.Voltage:
                    deviceTypeStr = "voltage";
                    break;
                default:
                    deviceTypeStr = "unknown";
                    break;
            }
        }
    }
}
