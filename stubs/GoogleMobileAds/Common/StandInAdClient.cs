// Stand-in for the Google Mobile Ads plugin's platform clients: it serves no network. Loading makes the ad
// loaded at once, and showing logs the ad and unloads it.
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    /// <summary>
    /// The one client behind banners and interstitials.
    /// </summary>
    internal class StandInAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private string ad;
        private bool loaded;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            ad = adSize + " " + adUnitId + " at " + position;
        }

        public void CreateInterstitialAd(string adUnitId)
        {
            ad = "interstitial " + adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Debug.Log("ad requested: " + ad + " (" + request + ")");
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowBannerView()
        {
            Show();
        }

        public void ShowInterstitial()
        {
            Show();
        }

        private void Show()
        {
            if (loaded)
            {
                Debug.Log("ad shown: " + ad);
                loaded = false;
            }
        }

        public void HideBannerView()
        {
        }

        public void DestroyBannerView()
        {
        }

        public void DestroyInterstitial()
        {
        }

        public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
        {
        }
    }
}
