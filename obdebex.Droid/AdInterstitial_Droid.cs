/*
 * Exposes an AdMob full-screen interstitial ad to shared Xamarin.Forms code through the dependency
 * service. The constructor creates the ad on the application context and starts the first load.
 * ShowAd shows the ad only once a load has finished, then requests the next ad.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using obdebex.Droid;
using Android.Gms.Ads;

[assembly: Xamarin.Forms.Dependency(typeof(AdInterstitial_Droid))]
namespace obdebex.Droid
{
    public class AdInterstitial_Droid : IAdInterstitial
    {
        /// <summary>
        ///  <uses-permission android:name="android.permission.ACCESS_NETWORK_STATE" />
        ///  <uses-permission android:name="android.permission.ACCESS_WIFI_STATE" />
        ///  <uses-permission android:name="android.permission.INTERNET" />
        /// </summary>
        private InterstitialAd interstitialAd;

        public AdInterstitial_Droid()
        {
            interstitialAd = new InterstitialAd(Application.Context);
            interstitialAd.AdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
            LoadAd();
        }

        private void LoadAd()
        {
            AdRequest.Builder builder = new AdRequest.Builder();
            interstitialAd.LoadAd(builder.Build());
        }

        /// <summary>
        /// Используется для полноэкранной рекламы
        /// </summary>
        public void ShowAd()
        {
            if (interstitialAd.IsLoaded)
            {
                interstitialAd.Show();
            }
            // Runs whether or not an ad was shown, so a consumed ad is replaced and an ad that was
            // not ready yet gets another request.
            LoadAd();
        }
    }


}
