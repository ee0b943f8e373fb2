/*
 * Groups one monitor's identity and manufacture details with a registry path and screen size. Only
 * Active and the two size fields are not strings.
 */
namespace BrasaToCommon
{
    /// <summary>
    /// Monitoer data from EDID
    /// </summary>
    public struct MonitorHardwareInfoFromEDID
    {
        /// <summary>
        /// As a struct field this is false until it is set.
        /// </summary>
        public bool Active;
        public string InstanceName;
        public string ManufacturerName;
        public string ProductCodeID;

        public string SerialNumberID;
        public string WeekOfManufacture;
        public string YearOfManufacture;

        public string UserFriendlyName;
        public string SerialNumberFromEDID;

        public string RegisterPath;
        public int ScreenSizeCX;
        public int ScreenSizeCY;
    }
}
