namespace SDK.Common
{
    /// <summary>
    /// The events that the ad SDK reports for a param: loaded, error and dismissed
    /// </summary>
    public interface IAdListener
    {
        void OnAdLoaded(string param);

        void OnAdError(string param);

        void OnAdDismissed(string param);
    }
}
