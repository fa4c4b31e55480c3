// Stand-in for the Google Mobile Ads plugin's CustomNativeTemplateAd (GoogleMobileAds.Api): only
// the type is used, as the payload of CustomNativeEventArgs.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd
    {
    }
}
