/*
 * Maps the shared enums to the fixed strings written into payloads. The health and environment
 * generators call both methods once per item and receive the text through out parameters. Unknown
 * or undefined enum values fall back to a default string instead of failing.
 */
namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class CommonMethod
    {
        /// <summary>
        /// Every branch assigns unitStr, as out requires. custUnits is read only for CustomizedUnit
        /// and is returned unchanged, so a null custUnits yields null, which addOnePair then writes
        /// as an empty string.
        /// </summary>
        public static void getUnitStr(AssetUnits unitEnum, out string unitStr, string custUnits)
        {
            switch (unitEnum)
            {
                case AssetUnits.Amps:
                    unitStr = "amps";
                    break;
                case AssetUnits.Gravity:
                    unitStr = "g";
                    break;
                case AssetUnits.Lux:
                    unitStr = "lux";
                    break;
                case AssetUnits.Millibars:
                    unitStr = "mbar";
                    break;
                case AssetUnits.Degree_C:
                    unitStr = "degree C";
                    break;
                case AssetUnits.Hours:
                    unitStr = "hrs";
                    break;
                case AssetUnits.Cycles:
                    unitStr = "cycles";
                    break;
                case AssetUnits.Percentage:
                    unitStr = "%";
                    break;
                case AssetUnits.Percentage_RH:
                    unitStr = "% RH";
                    break;
                case AssetUnits.Volts:
                    unitStr = "volts";
                    break;
                case AssetUnits.Movements:
                    unitStr = "movements";
                    break;
                case AssetUnits.Revolutions:
                    unitStr = "revolutions";
                    break;
                case AssetUnits.MBytes:
                    unitStr = "MB";
                    break;
                case AssetUnits.NoUnits:
                    unitStr = "no units";
                    break;
                case AssetUnits.mAh:
                    unitStr = "mAh";
                    break;
                case AssetUnits.CustomizedUnit:
                    unitStr = custUnits;
                    break;
                // Covers UnknownUnits and any value cast from an undefined number; for example,
                // (AssetUnits)42 gives "unknown".
                default:
                    unitStr = "unknown";
                    break;
            }
            
        }
        /// <summary>
        /// Any value outside the four defined members falls to the default and is reported as
        /// "double", which matches the Double_Type default of the structures' valueType fields.
        /// </summary>
        public static void getValueTypeStr(ReportedValueType valueTypeEnum, out string valueTypeStr)
        {
            switch (valueTypeEnum)
            {
                case ReportedValueType.Integer_Type:
                    valueTypeStr = "integer";
                    break;
                case ReportedValueType.Double_Type:
                    valueTypeStr = "double";
                    break;
                case ReportedValueType.String_Type:
                    valueTypeStr = "string";
                    break;
                case ReportedValueType.Boolean_Type:
                    valueTypeStr = "boolean";
                    break;
                default:
                    valueTypeStr = "double";
                    break;
            }
        }
}
}
