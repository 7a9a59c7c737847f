/*
 * Builds the information payload: a JSON object with the version, a UTC time stamp and an
 * "information" array of small objects. Each object is tagged by information_type and carries
 * either license details or a single message. Text is assembled through JsonPayloadEngine with
 * indentation layers and trailing-comma control. EncryptionEngine then returns it as DES-encrypted
 * or plain UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class FactType_Information
    {
        /// <summary>
        /// Returns ERR_OK with the bytes set, or ENCRYPTION_KEY_NA without touching retDataByte
        /// when encryption is enabled and no key is set.
        /// </summary>
        public ASSET_MGMT_ERROR_CODE generatePayload(List<InformationStruct> inputData, ref byte[] retDataByte)
        {
            ASSET_MGMT_ERROR_CODE assetErrCode = ASSET_MGMT_ERROR_CODE.ERR_OK;

            try
            {
                string stringToCvrt = "";
                JsonPayloadEngine engine = new JsonPayloadEngine();
                engine.addOneLine(ref stringToCvrt, "{", 0, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                engine.addOnePair(ref stringToCvrt, "version", LocalShared.ASSET_WRAPPER_VERSION);
                engine.addOnePair(ref stringToCvrt, "time_stamp", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                engine.addOnePair(ref stringToCvrt, "information", "[", 1, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                
                foreach (var item in inputData)
                {
                    engine.addOneLine(ref stringToCvrt, "{", 2, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                    // An infoType that matches no case, such as the UnknownInfoType default,
                    // writes no pairs and leaves an empty object in the array, spread over two
                    // lines.
                    switch (item.infoType)
                    {
                        case InformationType.Info_License:
                            engine.addOnePair(ref stringToCvrt, "information_type", "license", 3);
                            // Only the license case reads licenseTypeStruct; the other cases read
                            // msgTypeStruct, so data in the unused part is ignored.
                            engine.addOnePair(ref stringToCvrt, "license_name", item.licenseTypeStruct.licenseName, 3);
                            engine.addOnePair(ref stringToCvrt, "option_number", item.licenseTypeStruct.optionNumber, 3);
                            // This is the last pair of the object, hence no comma before its
                            // closing brace.
                            engine.addOnePair(ref stringToCvrt, "expire_date", item.licenseTypeStruct.expireDate, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);                            
                            break;
                        case InformationType.Info_Error:
                            engine.addOnePair(ref stringToCvrt, "information_type", "error", 3);
                            // Errors, warnings, hardware and general information differ only in
                            // their information_type tag and share the same message field.
                            engine.addOnePair(ref stringToCvrt, "message", item.msgTypeStruct.msg, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                            break;
                        case InformationType.Info_Warning:
                            engine.addOnePair(ref stringToCvrt, "information_type", "warning", 3);
                            engine.addOnePair(ref stringToCvrt, "message", item.msgTypeStruct.msg, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                            break;
                        case InformationType.Info_Hardware:
                            engine.addOnePair(ref stringToCvrt, "information_type", "hardware", 3);
                            engine.addOnePair(ref stringToCvrt, "message", item.msgTypeStruct.msg, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                            break;
                        case InformationType.Info_Information:
                            engine.addOnePair(ref stringToCvrt, "information_type", "information", 3);
                            engine.addOnePair(ref stringToCvrt, "message", item.msgTypeStruct.msg, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                            break;
                    }
                    // The element equal to the list's final item closes without a comma, so the
                    // array ends validly.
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


                // The key check runs after the text is built; with encryption disabled, a null key
                // is fine and plain UTF-8 bytes are returned.
                if (CommonInfo.DATA_ENCRYPTION_ENABLE && CommonInfo.ENCRYPTION_KEY==null)
                    return ASSET_MGMT_ERROR_CODE.ENCRYPTION_KEY_NA;
                retDataByte = EncryptionEngine.GetEncryptionData(stringToCvrt);
            }
            catch (Exception ex)
            {
                // Exceptions are passed on to the caller unchanged rather than mapped to an error
                // code.
                throw (ex);
            }
            return assetErrCode;
        }
    }
}
