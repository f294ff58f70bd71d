using System.Linq;
using GoogleHomeActions.Data;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace GoogleHomeActions.Tests
{
	public class JobTests : AppTest
	{
		[Fact]
		public void StartShowsFiveTabsWithTheBundledData()
		{
			Assert.Equal(new[] { "Today", "Categories", "Favourites", "My Actions", "More" }, Root.Children.Select(p => p.Title));
			Assert.IsType<ActionDetails>(Root.Children[0]);
			Assert.IsType<TopCategories>(Shown(1));
			Assert.IsType<FavActions>(Shown(2));
			Assert.IsType<MyActions>(Shown(3));
			Assert.IsType<More>(Root.Children[4]);
			Assert.Equal(12, Root.topActions.TopList.Count);
			Assert.Equal(5, Root.skillsCategories.CategoryList.Count);
			Assert.Contains("Page: Today", Printed);
		}

		[Fact]
		public void MyActionsAreAddedEditedAndDeleted()
		{
			var page = (MyActions)Tab(3);
			Assert.True(Named<Label>(page, "lblNoAcxtions").IsVisible);

			Tap(page, "Add");
			var edit = (EditAction)Shown(3);
			Named<Entry>(edit, "entryTitle").Text = "Kettle";
			Named<Entry>(edit, "entryInvocationName").Text = "ask Kettle to boil";
			Named<Editor>(edit, "editorDescription").Text = "Boils the water.";
			Tap(edit, "Save");
			Assert.Same(page, Shown(3));
			Assert.False(Named<Label>(page, "lblNoAcxtions").IsVisible);

			TapRow<TopAction>(Named<ListView>(page, "tblActions"), a => a.Title == "Kettle");
			var details = (ActionDetails)Shown(3);
			Assert.True(Named<Grid>(details, "gridEdit").IsVisible);
			Assert.Equal("My Action", Named<Label>(details, "lblCategory").Text);
			Tap(details, "Edit");
			Named<Entry>((EditAction)Shown(3), "entryTitle").Text = "Big Kettle";
			Tap(Shown(3), "Save");
			Assert.Equal("Big Kettle", Named<Label>(details, "lblTitle").Text);

			page = (MyActions)Restart().PageMyActions;
			Tab(3);
			Assert.Equal(new[] { "Big Kettle" }, Rows<TopAction>(Named<ListView>(page, "tblActions")).Select(a => a.Title));
			TapRow<TopAction>(Named<ListView>(page, "tblActions"), a => true);
			Tap(Shown(3), "Edit");
			AlertAnswer = true;
			Tap(Shown(3), "Delete");
			Assert.Equal("Are you sure you want to Delete?", Alerts.Last().Message);
			Assert.Same(page, Shown(3));
			Assert.True(Named<Label>(page, "lblNoAcxtions").IsVisible);
			Assert.Empty(Restart().userActions.UserActionsList);
		}

		[Fact]
		public void ContextDeleteRemovesAnOwnAction()
		{
			Root.userActions.AddUserAction("Kettle", "", "Boils the water.");
			var page = Tab(3);
			var list = (ITemplatedItemsView<Cell>)Named<ListView>(page, "tblActions");
			((IMenuItemController)list.TemplatedItems[0].ContextActions.Single(m => m.Text == "Delete")).Activate();
			Assert.Empty(Restart().userActions.UserActionsList);
		}

		[Fact]
		public void DetailsOpensTheDetailsLinkOnlyWhenThereIsOne()
		{
			var details = OpenAction("Lamp Helper");
			Tap(details, "Details");
			Assert.Contains("Open link: https://actions.example/lamp-helper", Printed);
			Tap(details, "Back");
			TapRow<TopAction>(Named<ListView>(Shown(1), "tblTop10"), a => a.Title == "Plant Waterer");
			Assert.False(Named<Button>(Shown(1), "btnDetails").IsEnabled);
		}

		[Fact]
		public void MoreLinksOpenTheAppsAndConfigurePages()
		{
			var list = Named<ListView>(Tab(4), "navigationDrawerList");
			Assert.DoesNotContain(Rows<MorePageItem>(list), i => i.Action == MoreItemAction.FB);
			TapRow<MorePageItem>(list, i => i.Title == "See all our Apps");
			Assert.Contains("Open link: " + GlobalSettings.AllAppsLinkAndroid, Printed);
			TapRow<MorePageItem>(list, i => i.Title == GlobalSettings.AppConfigTitle);
			Assert.Contains("Open link: " + GlobalSettings.ConfigLinkAndroid, Printed);
		}

		[Fact]
		public void RemoveAdvertsAnswersUnpaidOrSaysNoProduct()
		{
			var list = Named<ListView>(Tab(4), "navigationDrawerList");
			SheetAnswer = "Buy Remove Adverts";
			TapRow<MorePageItem>(list, i => i.Action == MoreItemAction.IAP);
			SheetAnswer = "Restore Previous Purchase";
			TapRow<MorePageItem>(list, i => i.Action == MoreItemAction.IAP);
			Assert.Contains("Purchase: unpaid", Printed);
			Assert.Contains("Restore: unpaid", Printed);
			Assert.False(Helpers.Settings.AdvertsRemoved);
			Assert.NotNull(Root.adverts);

			((Store)DependencyService.Get<IInAppPurchases>()).ReportNoProductForTest();
			TapRow<MorePageItem>(list, i => i.Action == MoreItemAction.IAP);
			Assert.Equal("In App Purchase", Alerts.Single().Title);
		}

		[Fact]
		public void APurchaseRemovesTheAdverts()
		{
			var categories = Tab(1);
			Assert.Single(Views<AdMobBannerView>(categories));
			((Store)DependencyService.Get<IInAppPurchases>()).CompletePurchasesForTest();
			SheetAnswer = "Buy Remove Adverts";
			TapRow<MorePageItem>(Named<ListView>(Tab(4), "navigationDrawerList"), i => i.Action == MoreItemAction.IAP);
			Assert.True(Helpers.Settings.AdvertsRemoved);
			Assert.Null(Root.adverts);
			Assert.Empty(Views<AdMobBannerView>(categories));
			Assert.Null(Restart().adverts);
		}

		[Fact]
		public void EveryFifthCountedAppearanceShowsAnAdvert()
		{
			Assert.Single(Views<AdMobBannerView>(Root.Children[0]));
			var details = OpenAction("Song Quiz");
			Assert.Single(Views<AdMobBannerView>(details));
			Tap(details, "Back");
			Assert.DoesNotContain("Full-screen advert", Printed);
			Tap(Shown(1), "Back");
			Tab(0);
			Assert.Contains("Full-screen advert", Printed);
		}
	}
}
