namespace BrasaToCommon
{
    /// <summary>
    /// Licence information about CheckIsSubscription
    /// </summary>
    public struct LicSubCheck
    {
        /// <summary>
        /// Only meaningful when the licence key was accepted; otherwise SubScription and
        /// DaysRemaining should not be trusted.
        /// </summary>
        public bool ValidLicKey;
        public IsSubscription SubScription;
        public int DaysRemaining;
    }
}
