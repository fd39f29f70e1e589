/*
 * Loads and shows interstitial ads through the platform client that SDKClientFactory returns,
 * passing each call and its param straight through. The client reports results back through the
 * three IAdListener methods. These re-raise each result as the matching event with the same param.
 * An event with no subscribers is skipped.
 */
using System;
using SDK.Common;

namespace SDK.Api
{
    /// <summary>
    /// Loads and shows interstitial ads and raises their events
    /// </summary>
    public class InterstitialAdControl : IAdListener
    {
        private IntertitialAdClient client;

        public event EventHandler<AdListenerEventAgr> AdLoaded;
        public event EventHandler<AdListenerEventAgr> AdError;
        public event EventHandler<AdListenerEventAgr> AdDismissed;

        public InterstitialAdControl()
        {
            // Passes itself as the listener, so the client's callbacks reach OnAdLoaded, OnAdError
            // and OnAdDismissed.
            client = SDKClientFactory.GetIAdClient(this);
        }

        public void setAdListener()
        {
            client.setAdListener();
        }

        public void loadAds(string param)
        {
            client.loadAds(param);
        }

        public void loadAndShowAds(string param)
        {
            client.loadAndShowAds(param);
        }

        public void showAds(string param)
        {
            client.showAds(param);
        }

        public void showTest(string str)
        {
            client.showTest(str);
        }

        public void OnAdLoaded(string param)
        {
            AdLoaded?.Invoke(this, new AdListenerEventAgr { param = param });
        }

        public void OnAdError(string param)
        {
            AdError?.Invoke(this, new AdListenerEventAgr { param = param });
        }

        public void OnAdDismissed(string param)
        {
            AdDismissed?.Invoke(this, new AdListenerEventAgr { param = param });
        }
    }
}
