namespace BrasaToCommon
{
    /// <summary>
    /// Licence info of the license
    /// True: is subscription
    /// False: not subscription
    /// Unverified: subscription not checked
    /// Expired: time expired
    /// </summary>
    public enum IsSubscription
    { True, False, Unverified, Expired, No = False };
}
