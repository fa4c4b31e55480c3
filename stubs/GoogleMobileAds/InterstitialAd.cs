// Stand-in for the Google Mobile Ads plugin's InterstitialAd (GoogleMobileAds.Api): LoadAd makes
// it loaded; Show prints a line and counts it in ShowCount. A loaded ad can be shown again.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public static int ShowCount;

        private bool m_Loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            m_Loaded = true;
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            Console.WriteLine("Interstitial ad shown");
            ShowCount++;
        }

        public void Destroy()
        {
            m_Loaded = false;
        }
    }
}
