// Stand-in for the Google Mobile Ads plugin's BannerView: it goes through the plugin's banner client to
// the stand-in client, which serves no network.
namespace GoogleMobileAds.Api
{
    using GoogleMobileAds.Common;

    /// <summary>
    /// A banner, shown at its position once loaded.
    /// </summary>
    public class BannerView
    {
        private readonly IGoogleMobileAdsBannerClient client = new StandInAdClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
            client.ShowBannerView();
        }
    }
}
