/*
 * Lists the top actions of one category under a header in its colour and icon, and opens a detail
 * page for a tapped action. The list is bound once in the constructor from the root's data, while
 * every appearance counts towards the root's interstitial advert.
 */
using System;

using Xamarin.Forms;

namespace GoogleHomeActions
{
	public partial class TopActions : ContentPage
	{
		RootTabPage root;
		SkillCategory selectedCategory;

		public TopActions (SkillCategory selectedCat, RootTabPage _root)
		{
			InitializeComponent ();

			selectedCategory = selectedCat;
			root = _root;

			NavigationPage.SetHasNavigationBar (this, false);

			this.lblCatTitle.Text = selectedCat.Title;
			this.imgCatIcon.Source = selectedCat.ImageResource;
			this.gridHeader.BackgroundColor = selectedCat.BackgroundColor;

			this.tblTop10.ItemsSource = root.topActions.GetTopActionsForCategory (selectedCat);

			Appearing += (sender, e) => {
				// show advert
				if (root != null) {
					root.ShowAdvert();
				}
			};
		}

		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null;
		}

		async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			var action = (Data.TopAction)e.Item;

			var page = new ActionDetails (action, root);
			await Navigation.PushAsync (page);
		}

		void Handle_BackClicked(object sender, EventArgs e)
		{
			// Pops with animation without awaiting the result.
			Navigation.PopAsync (true);
		}
	}
}
