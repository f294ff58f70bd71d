// Stand-in for the phone's app store and its in-app purchases: nothing is bought, so every
// purchase and restore answers unpaid. Only a test's own call can make it complete a purchase or
// report no product.
using System;
using GoogleHomeActions;

namespace PhoneStandIn
{
	public class Store : IInAppPurchases
	{
		More callBack;
		bool completes;
		bool productAvailable = true;

		public void CompletePurchasesForTest()
		{
			completes = true;
		}

		public void ReportNoProductForTest()
		{
			productAvailable = false;
		}

		public void SetupCallBack(More m)
		{
			callBack = m;
		}

		public bool IsProductAvailable()
		{
			return productAvailable;
		}

		public string GetPurchasePrompt()
		{
			return "Buy Remove Adverts";
		}

		public void BuyRemoveAdverts()
		{
			Answer("Purchase");
		}

		public void RestoreRemoveAdverts()
		{
			Answer("Restore");
		}

		void Answer(string request)
		{
			Console.WriteLine(request + (completes ? ": paid" : ": unpaid"));
			if (completes)
				GoogleHomeActions.Helpers.Settings.AdvertsRemoved = true;
			callBack.IAPCallBack();
		}
	}
}
