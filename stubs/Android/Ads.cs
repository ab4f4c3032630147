// Stand-in for Google Play services ads (Android.Gms.Ads): no ad network; an interstitial loads at
// once, and each Show is shown on the phone's screen as "Ad: interstitial".
using Android.Content;
using Android.StandIn;

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }

        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
        }

        public void Show()
        {
            IsLoaded = false;
            Phone.Show("Ad", "interstitial");
        }
    }
}
