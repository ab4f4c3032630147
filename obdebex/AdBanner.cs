/*
 * A Forms view that only carries a selectable banner size, with no rendering of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace obdebex
{
    public class AdBanner : View
    {
        public enum Sizes { Standardbanner, LargeBanner, MediumRectangle, FullBanner, Leaderboard, SmartBannerPortrait }
        public Sizes Size { get; set; }
    }
}
