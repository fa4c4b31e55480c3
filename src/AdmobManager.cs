using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

// Google Mobile Ads: the banner at the bottom of the screen and the interstitial shown between
// stages (AdForGameOver).
public class AdmobManager : SingletonClassWithoutDontDestroy<AdmobManager>
{
    const string BannerAdUnitID = "ca-app-pub-0000000000000000/0000000000";
    const string InterstitialAdUnitID = "ca-app-pub-0000000000000000/0000000000";

    InterstitialAd m_Interstitial;

    protected override void Awake()
    {
        base.Awake();
        RequestInterstitial();
    }

    public IEnumerator _BannerShow()
    {
        BannerView banner = new BannerView(BannerAdUnitID, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder()
                                .Build();

        // Load the banner with the request.
        banner.LoadAd(request);

        yield return new WaitForSeconds(2.0f);
        banner.Show();
    }

    public void AdForGameOver()
    {
        if (m_Interstitial.IsLoaded())
        {
            m_Interstitial.Show();
        }

        // An interstitial is shown once; load the next one.
        RequestInterstitial();
    }

    void RequestInterstitial()
    {
        if (m_Interstitial != null)
        {
            m_Interstitial.Destroy();
        }

        m_Interstitial = new InterstitialAd(InterstitialAdUnitID);
        m_Interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
