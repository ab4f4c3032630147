namespace obdebex
{
    /// <summary>
    /// Device-side contract for showing an interstitial advertisement.
    /// </summary>
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
