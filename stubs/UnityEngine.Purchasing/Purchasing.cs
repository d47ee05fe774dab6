// Stand-in for Unity IAP's store module: it only says which store this build targets (this Android
// build: Google Play; a test may set another). No purchase is ever made.
namespace UnityEngine.Purchasing
{
    public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, AppleAppStore, fake }

    public class StandardPurchasingModule
    {
        static readonly StandardPurchasingModule instance = new StandardPurchasingModule();
        public AppStore appStore = AppStore.GooglePlay;
        public static StandardPurchasingModule Instance() { return instance; }
    }
}
