using System;

namespace SDK.Api
{
    /// <summary>
    /// The param of an ad event
    /// </summary>
    public class AdListenerEventAgr : EventArgs
    {
        public string param { get; set; }
    }
}
