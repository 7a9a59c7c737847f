/*
 * Builds the utilization payload: a JSON object with the version, a UTC time stamp and a
 * "utilization" array with one object per used item, giving its kind, name, notes and last-use
 * date. Lines go through JsonPayloadEngine with indentation layers and trailing-comma control.
 * EncryptionEngine then converts the text into DES-encrypted or plain UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class FactType_Utilization
    {
        /// <summary>
        /// Returns ERR_OK with the bytes, or ENCRYPTION_KEY_NA with retDataByte unchanged when
        /// encryption is on and the key is null.
        /// </summary>
        public ASSET_MGMT_ERROR_CODE generatePayload(List<UtilizationStruct> inputData, ref byte[] retDataByte)
        {
            ASSET_MGMT_ERROR_CODE assetErrCode = ASSET_MGMT_ERROR_CODE.ERR_OK;

            try
            {
                string stringToCvrt = "";
                JsonPayloadEngine engine = new JsonPayloadEngine();
                engine.addOneLine(ref stringToCvrt, "{", 0, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                engine.addOnePair(ref stringToCvrt, "version", LocalShared.ASSET_WRAPPER_VERSION);
                engine.addOnePair(ref stringToCvrt, "time_stamp", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                engine.addOnePair(ref stringToCvrt, "utilization", "[", 1, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                foreach (var item in inputData)
                {
                    engine.addOneLine(ref stringToCvrt, "{", 2, JSON_LINE_LAST_SYMBOL.NO_COMMA);
                    string itemTypeStr;
                    getItemTypeStr(item.itemType, out itemTypeStr);
                    engine.addOnePair(ref stringToCvrt, "utilization_type", itemTypeStr, 3);
                    engine.addOnePair(ref stringToCvrt, "item_name", item.itemName, 3);
                    engine.addOnePair(ref stringToCvrt, "notes", item.notes, 3);
                    // lastUsedDate is copied as given, with no format check; as the object's last
                    // pair, it carries no comma.
                    engine.addOnePair(ref stringToCvrt, "last_used_date", item.lastUsedDate, 3, JSON_LINE_LAST_SYMBOL.NO_COMMA);                   

                    // Only the element equal to the final list entry omits the comma after its
                    // brace, and an empty list never reaches this call.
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

                // The key is checked after the text is built; with encryption disabled, plain
                // UTF-8 bytes are returned even without a key.
                if (CommonInfo.DATA_ENCRYPTION_ENABLE && CommonInfo.ENCRYPTION_KEY==null)
                    return ASSET_MGMT_ERROR_CODE.ENCRYPTION_KEY_NA;
                retDataByte = EncryptionEngine.GetEncryptionData(stringToCvrt);
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return assetErrCode;
        }
        
        /// <summary>
        /// Maps the item kind to its payload name; UnknownItemType and undefined values give
        /// "unknown".
        /// </summary>
        private void getItemTypeStr(UtilizationItemType utilType, out string utilTypeStr)
        {
            utilTypeStr = "";
            switch (utilType)
            {
                case UtilizationItemType.FrontPanel:
                    utilTypeStr = "frontPanel";
                    break;
                case UtilizationItemType.License:
                    utilTypeStr = "license";
                    break;
                case UtilizationItemType.Remote:
                    utilTypeStr = "remote";
                    break;
                default:
                    utilTypeStr = "unknown";
                    break;
            }
        }
    }
}
