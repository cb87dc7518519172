namespace GaldeTia
{
    /// <summary>
    /// Keys shared by the ad scripts and the ads config.
    /// </summary>
    public class Common
    {
        // Bottom comes first: AdmobBanner.position is never set, so its 0 puts the banner at the
        // bottom, where the Audience Network banner sits too.
        public enum AdsPosition { Bottom, Top }

        // The keys that AdsParams.adsNetwork lists in fallback order.
        public enum AdNetwork { ADMOB, FACEBOOK }

        public enum AdUnit { LEVELINTERSTITIAL, GAMEOVERINTERSTITIAL }
    }
}
