namespace BrasaToCommon
{
    /// <summary>
    /// Reply of the license server as it is sent: data and error are still encrypted strings
    /// </summary>
    public struct DataResponse
    {
        public string success;
        public string data;
        public string error;
    }
}
