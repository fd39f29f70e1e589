using SDK.Common;
using UnityEngine;

namespace SDK.Android
{
    /// <summary>
    /// Proxy for the Java listener interface; Java calls its methods with the param.
    /// </summary>
    internal class AdListener : AndroidJavaProxy
    {
        private IAdListener listener;

        public AdListener(IAdListener listener) : base(Utils.UnityAdsListenerClassName)
        {
            this.listener = listener;
        }

        void onAdLoaded(string param)
        {
            listener.OnAdLoaded(param);
        }

        void onAdError(string param)
        {
            listener.OnAdError(param);
        }

        void onAdDismissed(string param)
        {
            listener.OnAdDismissed(param);
        }
    }
}
