/*
 * Shows the favourite actions kept by the root tab page's TopActions data and opens a detail page
 * for a tapped one; SetupRootTabPage must run first, as binding happens on Appearing.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using GoogleHomeActions.Data;

namespace GoogleHomeActions
{
	public partial class FavActions : ContentPage
	{
		RootTabPage root;

		public FavActions ()
		{
			InitializeComponent ();

			NavigationPage.SetHasNavigationBar (this, false);

			this.Appearing += Handle_Appearing;
		}

		public void SetupRootTabPage(RootTabPage _root)
		{
			root = _root;
		}

		void Handle_Appearing(object sender, EventArgs e)
		{
			// Without a root the list stays unbound and the empty label keeps its XAML state.
			if (root != null) {
				this.tblFavTop.ItemsSource = root.topActions.TopFavList;
				this.lblNoFavTop.IsVisible = root.topActions.TopFavList.Count() == 0;
			}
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
	}
}
