namespace BrasaToCommon
{
    /// <summary>
    /// Lightweight class to store the data for the report
    /// </summary>
    public class PassFailData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PassFailData" /> class.
        /// </summary>
        /// <param name="qty">Quantity</param>
        /// <param name="setV">Set value</param>
        /// <param name="measuredV">Measured value</param>
        /// <param name="passCrit">Pass criteria</param>
        /// <param name="passFail">Pass/fail</param>
        public PassFailData(string qty, string setV, string measuredV, string passCrit, string passFail)
        {
            Quantity = qty;
            SetVal = setV;
            MeasuredVal = measuredV;
            PassCriteria = passCrit;
            PassFail = passFail;
        }

        #region GetSet interface

        public string Quantity { get; set; }

        public string SetVal { get; set; }

        public string MeasuredVal { get; set; }

        public string PassCriteria { get; set; }

        public string PassFail { get; set; }

        #endregion
    }
}
