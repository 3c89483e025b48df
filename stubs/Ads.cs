// Stand-ins for the Appodeal and Chartboost ad services: plain, they print what they are asked to
// show; no ad is shown.
using System;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int BANNER_BOTTOM = 8;

        public static void disableLocationPermissionCheck()
        {
            Console.WriteLine("[Appodeal] location permission check disabled");
        }

        public static void initialize(string appKey, int adTypes)
        {
            Console.WriteLine("[Appodeal] initialize " + appKey + " ad types " + adTypes);
        }

        /// <summary>
        /// Always returns true and displays nothing here, whereas the real Appodeal.show reports
        /// whether an ad was shown.
        /// </summary>
        public static bool show(int adTypes)
        {
            string name = adTypes == INTERSTITIAL ? "interstitial" : adTypes == BANNER_BOTTOM ? "banner bottom" : adTypes == 128 ? "non-skippable video" : adTypes.ToString();
            Console.WriteLine("[Appodeal] show " + name);
            return true;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        private readonly string _name;

        private CBLocation(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class Chartboost
    {
        public static void cacheInterstitial(CBLocation location)
        {
            Console.WriteLine("[Chartboost] cache interstitial at " + location);
        }

        /// <summary>
        /// Fixed true here, whereas the real call reports whether the Chartboost SDK has finished
        /// starting.
        /// </summary>
        public static bool isInitialized()
        {
            return true;
        }
    }
}
