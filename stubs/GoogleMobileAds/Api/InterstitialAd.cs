// Stand-in for the Google Mobile Ads plugin's InterstitialAd: it goes through the plugin's interstitial
// client to the stand-in client, which serves no network.
namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// A full-screen ad, loaded first and shown when the game asks.
    /// </summary>
    public class InterstitialAd
    {
        private readonly IGoogleMobileAdsInterstitialClient client = new StandInAdClient();

        public InterstitialAd(string adUnitId)
        {
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
