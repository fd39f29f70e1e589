using UnityEngine;
using SDK.Common;

namespace SDK.Android
{
    /// <summary>
    /// Đại diện cho 1 android sdk client
    /// </summary>
    internal class AndroidSDKClient : SDKClient
    {
        private AndroidJavaObject activity;
        private AndroidJavaClass action;

        public AndroidSDKClient()
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass(Utils.UnityActivityClassName);
            // Captured once in the constructor; startSDK and showTest reuse this activity
            // reference.
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            action = new AndroidJavaClass(Utils.ActionClassName);
        }

        /// <summary>
        /// Khởi động SDK android gọi đến java
        /// </summary>
        public void startSDK(string app_id)
        {
            // The app id is passed unchanged to the Java start method together with the current
            // activity.
            action.CallStatic("start", this.activity, app_id);
        }

        public void showTest(string str)
        {
            action.CallStatic("showTest", activity, str);
        }
    }
}
