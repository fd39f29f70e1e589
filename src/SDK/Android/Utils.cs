/*
 * Names of the Java classes that the Android clients reach through AndroidJavaClass; each must
 * match a class in the Android build.
 */
using System;

namespace SDK.Android
{
    class Utils
    {
        public const string ActionClassName = "com.obvofen.Action";
        public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
        public const string IAdsClassName = "com.obvofen.m.IAds";
        public const string UnityAdsListenerClassName = "com.obvofen.m.OnAdsListener";
    }
}
