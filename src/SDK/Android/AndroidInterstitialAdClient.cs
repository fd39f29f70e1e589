using SDK.Common;
using UnityEngine;

namespace SDK.Android
{
    /// <summary>
    /// Đại diện cho 1 unity interstitial ads client
    /// </summary>
    internal class AndroidInterstitialAdClient : IntertitialAdClient
    {
        private AndroidJavaObject activity;
        private AndroidJavaClass action;
        private AndroidJavaClass iAds;
        private IAdListener listener;

        /// <summary>
        /// The listener is kept here and only reaches the Java side when setAdListener is called,
        /// so events arrive only after that call.
        /// </summary>
        public AndroidInterstitialAdClient(IAdListener listener)
        {
            this.listener = listener;
            AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
            // The Java calls below receive this activity captured at construction; a later
            // activity change is not picked up.
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            action = new AndroidJavaClass(Utils.ActionClassName);
            iAds = new AndroidJavaClass(Utils.IAdsClassName);
        }

        /// <summary>
        /// Các event listener. 1 sự kiện đã được load, 1 sự kiện đã bị ẩn và 1 sự kiện bị lỗi
        /// </summary>
        public void setAdListener()
        {
            // Wraps the listener in an AdListener proxy so Java callbacks reach the C# handlers;
            // calling it again replaces the earlier registration.
            iAds.CallStatic("setAdsListener", new AdListener(this.listener));
        }

        /// <summary>
        /// Tải quảng cáo loại interstitial
        /// </summary>
        public void loadAds(string param)
        {
            // The param string tags the ad slot and comes back in listener events, so callers
            // match on it.
            iAds.CallStatic("loadAds", param, activity);
        }

        /// <summary>
        /// Tải và hiển thị quảng cáo loại interstitial
        /// </summary>
        public void loadAndShowAds(string param)
        {
            iAds.CallStatic("loadAndShowAds", param, activity);
        }

        /// <summary>
        /// Hiển thị quảng cáo loại interstitial đã được tải trước đó
        /// </summary>
        public void showAds(string param)
        {
            iAds.CallStatic("showAds", param, activity);
        }

        /// <summary>
        /// Routes through the Action class rather than IAds, passing the string to the Java side.
        /// </summary>
        public void showTest(string str)
        {
            action.CallStatic("showTest", activity, str);
        }
    }
}
