/*
 * Lists the user's own actions from root.userActions and refreshes the list and the empty-list
 * label on every appearance. SetupRootTabPage must be called before the page appears, or the list
 * stays unset. Tapping a row opens ActionDetails in edit mode, the delete menu removes a row, and
 * add opens EditAction.
 */
using System;

using Xamarin.Forms;
using GoogleHomeActions.Data;

using Newtonsoft.Json;

namespace GoogleHomeActions
{
	public partial class MyActions : ContentPage
	{
		RootTabPage root;
		public MyActions()
		{
			InitializeComponent();

			NavigationPage.SetHasNavigationBar(this, false);
			Appearing += Handle_Appearing;
	
		}

		public void SetupRootTabPage(RootTabPage _root)
		{
			root = _root;

		}
		void Handle_Appearing (object sender, EventArgs e)
		{
			if (root != null)
			{
				// ItemsSource is reassigned on each appearance so that the list shows changes.
				tblActions.ItemsSource = root.userActions.UserActionsList;
				lblNoActions.IsVisible = root.userActions.UserActionsList.Count == 0;
			}
			
		}
		void Handle_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			((ListView)sender).SelectedItem = null; //de-select
		}

		async void Handle_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			ActionDetails ad = new ActionDetails((TopAction)e.Item, root, true);
			await Navigation.PushAsync(ad);
		}

		async void Handle_DeleteClicked (object sender, EventArgs e) 
		{
			// Each row's menu item carries its TopAction as CommandParameter.
			TopAction item = (TopAction)((MenuItem)sender).CommandParameter;
			root.userActions.RemoveUserAction(item);
		}	
		async void Handle_AddClicked (object sender, EventArgs e)
		{
			EditAction eaPage = new EditAction(root);
			await Navigation.PushAsync(eaPage);
		}
	}


}
