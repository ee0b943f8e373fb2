namespace BrasaToCommon
{
    /// <summary>
    /// Response of SaveScanData function
    /// </summary>
    public struct scanresultResponse
    {
        /// <summary>
        /// On success data holds the reply; otherwise error carries the details.
        /// </summary>
        public string success;
        public string data;
        public ErrorResp error;
    }
}
