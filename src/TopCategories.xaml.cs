/*
 * Shows the categories that have at least one action as a flow list and opens a category's action
 * page on tap. SetupRootTabPage binds the list and must come before the page appears, since the
 * Appearing handler reads root.adverts. Unless adverts are removed, a banner is added on first
 * appearance; RemoveBanner takes it away.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using DLToolkit.Forms.Controls;

namespace GoogleHomeActions
{
	public partial class TopCategories : ContentPage
	{
		RootTabPage root;
		AdMobBannerView ban;

		public TopCategories ()
		{
			InitializeComponent ();

			NavigationPage.SetHasNavigationBar (this, false);

			Appearing += (sender, e) => {
				if (!Helpers.Settings.AdvertsRemoved) {
					if (ban == null) {
						// Falls back to 50 when no advert service is available.
						int h = 50;

						if (root.adverts != null) {
							h = root.adverts.GetBannerAdvertHeight ();
						}

						ban = new AdMobBannerView ();
						ban.MinimumHeightRequest = h;
						ban.HeightRequest = h;
						ban.VerticalOptions = LayoutOptions.FillAndExpand;
						this.stkMain.Children.Add (ban);
					}
				}
			};
		}

		public void RemoveBanner()
		{
			if (ban != null) {
				this.stkMain.Children.Remove (ban);
				this.stkMain.ForceLayout ();
				ban = null;
			}
		}

		public void SetupRootTabPage(RootTabPage _root)
		{
			root = _root;

			this.flowListCategories.FlowItemsSource = root.skillsCategories.GetCategoriesWithActions ();

		}

		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null;
		}

		async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var selected = (SkillCategory)e.Item;
			var page = new TopActions (selected, root);

			await Navigation.PushAsync (page);
		}
	}
}
