namespace BrasaToCommon
{
    /// <summary>
    /// Error part of a license server reply
    /// </summary>
    public struct ErrorResp
    {
        public string message;
    }
}
