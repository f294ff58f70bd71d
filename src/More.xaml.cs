/*
 * Builds the More tab from a menu list whose icons and rows depend on the platform, a title label,
 * and a wake-word picker preset from the saved setting. Taps on menu rows are dispatched by
 * MoreItemAction to the social-follow service, the in-app purchase flow or the configure link. The
 * page registers itself with the purchase service, which calls IAPCallBack after a purchase or
 * restore. IAPCallBack stops adverts only on the root tab page handed in through SetUpRoot, so
 * SetUpRoot must run before any purchase completes. Picker changes are written straight back to
 * the wake-word setting.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace GoogleHomeActions
{
	public class MorePageItem
	{
		public string     Title {get;set;}
		public string     Icon {get;set;}
		public MoreItemAction      Action { get; set; }

		public MorePageItem(string t, string i, MoreItemAction a)
		{
			Title = t;
			Icon = i;
			Action=a;
		}
	}

	public partial class More : ContentPage
	{
		public IInAppPurchases iap;
		RootTabPage root;
		public List<MorePageItem> menuList { get; set; }

		public More()
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
			iap = DependencyService.Get<IInAppPurchases>();

			if (iap != null)
			{
				// The purchase service keeps this page and calls IAPCallBack after each buy or
				// restore.
				iap.SetupCallBack(this);
			}

			menuList = new List<MorePageItem>();
			menuList.Add(new MorePageItem("Remove Adverts", "SideMenuIAP.png", MoreItemAction.IAP));
			// The Facebook row is offered only on iOS, because the shown RTASocialFollow throws
			// NotSupportedException from ShowFacebookPage.
			if (Device.RuntimePlatform == Device.iOS)
			{
				menuList.Add(new MorePageItem("Like us on Facebook", "SideMenuFacebook.png", MoreItemAction.FB));

			}

			if (Device.RuntimePlatform == Device.iOS)
			{
				menuList.Add(new MorePageItem("See all our Apps", "SideMenuRTA.png", MoreItemAction.DRALADEX));
			}
			else
			{
				menuList.Add(new MorePageItem("See all our Apps", "SideMenuRTI.png", MoreItemAction.DRALADEX));
			}

			if (Device.OS == TargetPlatform.iOS)
			{
				menuList.Add(new MorePageItem(GlobalSettings.AppConfigTitle, "SideMenuAppStore.png", MoreItemAction.CFG));
			}
			else
			{
				menuList.Add(new MorePageItem(GlobalSettings.AppConfigTitle, "SideMenuPlayStore.png", MoreItemAction.CFG));
			}
			
			navigationDrawerList.ItemsSource = menuList;

			lblApptitle.Text = GlobalSettings.AppTitleFull;

			// The picker is preset to the saved wake word by matching item text. If no item
			// matches, it is left unselected.
			foreach (string p in pickCommand.Items)
			{
				if (p == GoogleHomeActions.Helpers.Settings.WakeWord)
				{
					pickCommand.SelectedItem = p;
				}
			}
		}

		public void SetUpRoot(RootTabPage _root)
		{
			root = _root;

		}



		/// <summary>
		/// Clearing the selection raises ItemSelected again with a null item, which this handler
		/// just clears again. The tap itself is handled in Handle_ItemTapped.
		/// </summary>
		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null; //de-select

		}

		void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			MorePageItem item = (MorePageItem)e.Item;

			switch (item.Action)
			{
				case MoreItemAction.FB:
					DependencyService.Get<IRTASocialFollow>().ShowFacebookPage();
					break;
				case MoreItemAction.DRALADEX:

					DependencyService.Get<IRTASocialFollow>().ShowAllDRALADEXApps();
					break;

				case MoreItemAction.IAP:
				{
					HandleIAP();
				}
					break;
				case MoreItemAction.CFG:
				{
					LaunchConfigure();
				}
					break;
			}
	
		}

		void Handle_SelectedIndexChanged (object sender, EventArgs e)
		{
			GoogleHomeActions.Helpers.Settings.WakeWord = pickCommand.SelectedItem.ToString();
		}

		/// <summary>
		/// Adverts stop only when the store has set AdvertsRemoved and SetUpRoot has supplied the
		/// root. An unpaid answer leaves them running.
		/// </summary>
		public void IAPCallBack()
		{
			if (GoogleHomeActions.Helpers.Settings.AdvertsRemoved)
			{
				if( root != null)
				{
				    root.StopAdvert();
				}
			}
		}

		/// <summary>
		/// DisplayActionSheet returns the text of the tapped button, so the choice is found by
		/// comparing it with the same strings. Cancel or dismissal matches neither, and nothing
		/// happens.
		/// </summary>
		public async void HandleIAP ()
		{
			if (iap != null)
			{
				if (iap.IsProductAvailable())
				{
					string bpr = iap.GetPurchasePrompt();
					// With no prompt from the store, this fallback text becomes the button text
					// and also the value compared below.
					if (bpr == null)
					{
						bpr = "Buy Remove Adverts";
					}
					string action = await DisplayActionSheet("Remove Adverts", "Cancel", null, new string[] { bpr, "Restore Previous Purchase" });


					if (action == bpr)
					{
						iap.BuyRemoveAdverts();
					}
					else if (action == "Restore Previous Purchase")
					{
						iap.RestoreRemoveAdverts();
					}
				}
				else
				{
					DisplayAlert("In App Purchase", "No In App purchases where found to buy, make sure you have an Internet connection", "OK");
				}
			}
		}

		/// <summary>
		/// Any platform other than iOS or Android leaves the link empty, and new Uri on an empty
		/// string throws UriFormatException inside LaunchOtherApp.
		/// </summary>
		void LaunchConfigure()
		{

			string lastLink = "";
			if (Device.OS == TargetPlatform.iOS)
			{
				lastLink = GlobalSettings.ConfigLinkiOS;
			}
			else if (Device.OS == TargetPlatform.Android)
			{
				lastLink = GlobalSettings.ConfigLinkAndroid;

			}


			DependencyService.Get<IRTASocialFollow>().LaunchOtherApp(lastLink);
		}
	}
}
