namespace BrasaToCommon
{
    /// <summary>
    ///  License message from license server
    /// </summary>
    public struct LicenceMessageData
    {
        /// <summary>
        /// The success flag is a string; data and error are value types and always exist even when
        /// unused.
        /// </summary>
        public string success;
        public LicenceData data;
        public ErrorResp error;
    }
}
