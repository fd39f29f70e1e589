// Stand-in for the Java side of the Android ad SDK (its Action and IAds classes) and for Unity's
// player activity, reached through AndroidJavaClass. Starts and toasts are printed; ads load and are
// dismissed on a later frame, never inside the call.
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();
    }
}

namespace com.obvofen
{
    public class Action
    {
        public static void start(AndroidJavaObject activity, string appId) { Engine.Say("SDK started: " + appId); }

        public static void showTest(AndroidJavaObject activity, string text) { Engine.Say("toast: " + text); }
    }
}

namespace com.obvofen.m
{
    public class IAds
    {
        /// <summary>
        /// Set by a test: loads fail.
        /// </summary>
        public static bool noFill;
        static AndroidJavaProxy listener;
        static readonly HashSet<string> loaded = new HashSet<string>();

        public static void setAdsListener(AndroidJavaProxy proxy) { listener = proxy; }

        public static void loadAds(string param, AndroidJavaObject activity)
        {
            bool fill = !noFill;
            Engine.Later(() =>
            {
                if (fill) loaded.Add(param);
                Call(fill ? "onAdLoaded" : "onAdError", param);
            });
        }

        public static void showAds(string param, AndroidJavaObject activity)
        {
            if (!loaded.Remove(param))
            {
                Engine.Later(() => Call("onAdError", param));
                return;
            }
            Engine.Say("ad shown: " + param);
            Engine.Later(() => Call("onAdDismissed", param));
        }

        public static void loadAndShowAds(string param, AndroidJavaObject activity)
        {
            loadAds(param, activity);
            Engine.Later(() => { if (loaded.Contains(param)) showAds(param, activity); });
        }

        static void Call(string method, string param) { listener?.Invoke(method, new object[] { param }); }
    }
}
