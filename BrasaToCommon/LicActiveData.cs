/*
 * Holds one active-licence record as plain string fields, with no parsing or validation. Flags,
 * dates, amounts and counts all stay as text, so any caller that compares or calculates with them
 * must convert them first.
 */
namespace BrasaToCommon
{
    /// <summary>
    /// data struct of licence, GetActiveLicences
    /// </summary>
    public struct LicActiveData
    {
        public string is_subscription;
        public string status;
        public string woo_license_key;
        public string activation_code;
        public string subscription_id;
        public string order_id;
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
