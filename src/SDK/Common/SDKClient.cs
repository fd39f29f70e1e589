namespace SDK.Common
{
    /// <summary>
    /// A platform's SDK client
    /// </summary>
    internal interface SDKClient
    {
        void startSDK(string app_id);
    }
}
