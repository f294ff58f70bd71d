/*
 * Declares the MoreItemAction choices and the contracts the shared code calls for adverts, buying
 * or restoring advert removal, and opening social pages or other apps; no implementation is given
 * here.
 */
using Xamarin.Forms;

namespace GoogleHomeActions
{
    public enum MoreItemAction
    {
        IAP,
        FB,
        DRALADEX,
        CFG
    }

    public interface IAdMobDisplay
    {
        void CacheInterstitial();
        bool ShowInterstitial();
        int GetBannerAdvertHeight();

        void AddBannerAdvert(int y);
        void RemoveBannerAdvert();
    }

    public interface IInAppPurchases
    {
        void SetupCallBack(More m);
        void BuyRemoveAdverts();
        void RestoreRemoveAdverts();
        string GetPurchasePrompt();
        bool IsProductAvailable();
    }

    public interface IRTASocialFollow
    {
        void ShowFacebookPage();
        void ShowAllDRALADEXApps();
        void ShowTwitterPage();
        void LaunchOtherApp(string url);
    }
}
