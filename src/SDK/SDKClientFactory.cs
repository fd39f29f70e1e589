using SDK.Android;
using SDK.Common;
using UnityEngine;

namespace SDK
{
    /// <summary>
    /// SDKClientFactory trả về đối tượng ISDKClient
    /// </summary>
    class SDKClientFactory
    {
        /// <summary>
        /// Phương thức trả về android client
        /// </summary>       
        internal static SDKClient GetISDKClient()
        {
            // Always returns the Android client, with no platform check, so these calls assume an
            // Android build.
            return new AndroidSDKClient();
        }

        internal static IntertitialAdClient GetIAdClient(IAdListener listener)
        {
            // Each call builds a new client bound to the given listener.
            return new AndroidInterstitialAdClient(listener);
        }
    }
}
