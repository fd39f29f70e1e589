using SDK.Common;

namespace SDK.Api
{
    /// <summary>
    /// Starts the SDK on this platform
    /// </summary>
    public class SDKControl
    {
        private SDKClient client;

        public SDKControl()
        {
            client = SDKClientFactory.GetISDKClient();
        }

        public void startSDK(string app_id)
        {
            client.startSDK(app_id);
        }
    }
}
