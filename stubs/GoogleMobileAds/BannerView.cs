// Stand-in for the Google Mobile Ads plugin's BannerView (GoogleMobileAds.Api): LoadAd marks it
// loaded; Show prints a line, counts it in ShowCount and sets IsShown; Destroy hides it.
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
        public bool IsLoaded { get; private set; }
        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
        }

        public void Show()
        {
            Console.WriteLine("Banner ad shown: " + Position);
            IsShown = true;
            ShowCount++;
        }

        public void Destroy()
        {
            IsShown = false;
        }
    }
}
