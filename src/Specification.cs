/*
 * Enumerations shared by the structures and the payload generators. Most members are turned into
 * fixed strings by switch methods, so their numbers are not written into payloads, while
 * AssetMetricsLimitType is written by its member name.
 */
namespace Keysight.AssetAdvisor.AssetDataWrapper
{
    public enum ASSET_MGMT_ERROR_CODE
    {
        ERR_OK = 0 ,
        /// <summary>
        /// Returned by each generatePayload when encryption is enabled but
        /// CommonInfo.ENCRYPTION_KEY is null; no bytes are produced then.
        /// </summary>
        ENCRYPTION_KEY_NA = 1,
        UNKNOWN_ERR = -99
    }
    public enum HealthDeviceType
    {
        Attenuator = 0,
        Battery = 1,
        DAC = 2,
        DefinedPart = 3,
        Display = 4,
        Laser = 5,
        Motor = 6,
        OnTimePart = 7,
        Output = 8,
        Product = 9,
        Switch = 10,
        Memory = 11,
        UnknownDeviceType = -99
    }
    /// <summary>
    /// Written with ToString(), so these member names appear verbatim as the "limit_type" value,
    /// and renaming one changes the payload.
    /// </summary>
    public enum AssetMetricsLimitType
    {
        min = 0,
        max = 1,
        max_min = 2,
        none = 3
    }
    public enum ReportedValueType
    {
        Integer_Type = 0,
        Double_Type = 1,
        String_Type = 2,
        Boolean_Type = 3
    }
    public enum AssetUnits
    {
        Amps = 0,
        Cycles = 1,
        Degree_C = 2,
        Gravity = 3,
        Hours = 4,
        Lux = 5,
        NoUnits = 6,
        mAh = 7,
        MBytes = 8,
        Millibars = 9,
        Movements = 10,
        Percentage = 11,
        Percentage_RH = 12, //Refers to Relative Humidity
        Revolutions = 13,
        Volts = 14,
        /// <summary>
        /// Makes getUnitStr return the caller's custom text instead of a fixed unit name.
        /// </summary>
        CustomizedUnit = -1,
        UnknownUnits = -99
    }
    
    public enum EnvironmentDeviceType
    {
        Acceleration = 0,
        Current = 1,
        Humidity = 2,
        Light = 3,
        Pressure = 4,
        Temperature = 5,
        Voltage = 6,
        UnknownEnvDeviceType = -99
    }
    public enum InformationType
    {
        Info_License = 0,  // log license usage
        Info_Error = 1,   // log errors (SCPI or Internal)
        Info_Information = 2, // other
        Info_Warning = 3, // log warnings (SCPI or Internal)
        Info_Hardware = 4, // log hardware errors
        UnknownInfoType = -99
    }
    public enum UtilizationItemType
    {
        FrontPanel = 0,
        License = 1,
        Remote = 2,
        UnknownItemType = -99
    }
}
