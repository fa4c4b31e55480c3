// Stand-in for the Google Mobile Ads plugin's BannerView (GoogleMobileAds.Api): LoadAd loads
// nothing (no network); Show prints a line and counts it in ShowCount.
using System;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        public static int ShowCount;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            Position = position;
        }

        public AdPosition Position { get; private set; }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            Console.WriteLine("Banner ad shown: " + Position);
            ShowCount++;
        }
    }
}
