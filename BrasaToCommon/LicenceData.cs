/*
 * Carries the licence fields that arrive nested in LicenceMessageData.data, all as strings. It
 * matches LicActiveData field for field, plus remaining_licenses.
 */
namespace BrasaToCommon
{
    /// <summary>
    /// License data of the right-to-use license
    /// </summary>
    public struct LicenceData
    {
        public string is_subscription;
        public string status;
        public string woo_license_key;
        public string activation_code;
        public string subscription_id;
        public string order_id;
        /// <summary>
        /// Like every other field this count is text, so it must be parsed before any arithmetic.
        /// </summary>
        public string remaining_licenses;

        public string subscription_created;
        public string subscription_paid;
        public string subscription_start;
        public string subscription_end;
        public string subscription_period;
        public string subscription_interval;
        public string subscription_total;
        public string transaction_date;
    }
}
