/*
 * Plain data classes that callers fill and pass as lists to the matching generatePayload method.
 * Each field feeds one payload field, and the defaults stand for "not given": NaN limits become
 * empty strings and unknown enum values become "unknown".
 */
using System.Collections.Generic;

namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public class EnvironmentDeviceValueStruct
    {
        public string dateTime = "";
        public string value = "";
        
    }
    public class EnvironmentStruct
    {
        public EnvironmentDeviceType deviceType = EnvironmentDeviceType.UnknownEnvDeviceType;
        public string deviceName = "";
        public string notes = "";
        /// <summary>
        /// Defaults to 0 and is written as its decimal text, for example "0".
        /// </summary>
        public int numDoubleDigit;
        /// <summary>
        /// Has no initializer, so it stays null until set, and FactType_Environment throws when it
        /// iterates a null list.
        /// </summary>
        public List<EnvironmentDeviceValueStruct> valueVector;
        public ReportedValueType valueType = ReportedValueType.Double_Type;

        public double max = CommonInfo.NA_NUMBER;
        public double min = CommonInfo.NA_NUMBER;
        public AssetMetricsLimitType limitType = AssetMetricsLimitType.max;
        public double yellow_max = CommonInfo.NA_NUMBER;
        public double yellow_min = CommonInfo.NA_NUMBER;
        public AssetUnits units = AssetUnits.UnknownUnits;
        /// <summary>
        /// Emitted only for Acceleration devices, where the default -1 is written as "-1" if never
        /// set.
        /// </summary>
        public double samplingRate = -1;
    }

    public class HealthStruct
    {
        public HealthDeviceType deviceType = HealthDeviceType.UnknownDeviceType;
        public string deviceName = "";
        public string notes = "";
        public string metricName = "";
        public ReportedValueType valueType = ReportedValueType.Double_Type;
        public int numDoubleDigit;
        public string value = "";

        public double max = CommonInfo.NA_NUMBER;
        public double min = CommonInfo.NA_NUMBER;
        public AssetMetricsLimitType limitType = AssetMetricsLimitType.max;
        public double yellowMax = CommonInfo.NA_NUMBER;
        public double yellowMin = CommonInfo.NA_NUMBER;
        public AssetUnits units = AssetUnits.UnknownUnits;
        /// <summary>
        /// Read only when units is CustomizedUnit; it is then written as the units value.
        /// </summary>
        public string customUnits = "";
    }
    
    public class LicenseStruct
    {
        public string licenseName = "";
        public string optionNumber = "";
        public string expireDate="";
    }

    public class MsgStruct
    {
        public string msg = "";
    }

    public class InformationStruct
    {
        public InformationType infoType = InformationType.UnknownInfoType;
        /// <summary>
        /// Both parts are created up front, so whichever one infoType selects is non-null unless
        /// replaced. License reads licenseTypeStruct, and the other types read msgTypeStruct.
        /// </summary>
        public LicenseStruct licenseTypeStruct = new LicenseStruct();
        public MsgStruct msgTypeStruct = new MsgStruct();
    }

    public class UtilizationStruct
    {        
        public UtilizationItemType itemType = UtilizationItemType.UnknownItemType;
        public string itemName = "";
        public string notes = "";
        public string lastUsedDate = "";
    }
}
