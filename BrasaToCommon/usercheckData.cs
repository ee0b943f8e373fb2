/*
 * Records one user check of a monitor, identified by activation code, computer name, location and
 * monitor id, with each answer stored as a string.
 */
namespace BrasaToCommon
{
    /// <summary>
    /// Data of usercheck results
    /// </summary>
    public struct usercheckData
    {
        public string activation_code;
        public string common_computer_name;
        public string location;
        public string monitor_id;
        /// <summary>
        /// Nothing here enforces a date format.
        /// </summary>
        public string check_date;
        public string room_lighting;
        public string reflections;
        public string black_letters;
        public string grey_letters;
        public string white_letters;
    }
}
