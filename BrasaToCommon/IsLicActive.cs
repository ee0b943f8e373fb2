namespace BrasaToCommon
{
    /// <summary>
    /// Reply of the license server to Revokelicense
    /// </summary>
    public struct IsLicActive
    {
        public string success;
        public ErrorResp error;
    }
}
