// Stand-in for DarkTonic's MasterAudio: each sound is printed as the player would hear it.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType) { Engine.Say("sound " + sType); }

        public static void StopEverything() { Engine.Say("sound stop all"); }
    }
}
