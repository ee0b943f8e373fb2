/*
 * Holds one calibration scan result for the save call whose reply is a scanresultResponse. Every
 * value, including the measurements and error figures, is stored as a string.
 */
namespace BrasaToCommon
{
    /// <summary>
    /// Data of scan results
    /// </summary>
    public struct ScanData
    {
        public string activation_code;
        public string common_computer_name;
        public string location;
        public string graphics_card;
        public string monitor_id;
        public string monitor_make;
        public string monitor_model;
        public string calibration_date;
        public string calibration_device_id;
        /// <summary>
        /// l_amb, l_min and l_max are text, so any numeric check must parse them first.
        /// </summary>
        public string l_amb;
        public string l_min;
        public string l_max;
        public string gsdf_error;
        public string uniformity_error;
        public string display_illuminance;
        public string cied65_max_distance;
    }
}
