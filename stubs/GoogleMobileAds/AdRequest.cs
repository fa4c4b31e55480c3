// Stand-in for the Google Mobile Ads plugin's AdRequest, AdSize and AdPosition
// (GoogleMobileAds.Api): plain values; no network.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }
}
