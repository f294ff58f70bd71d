using System.Linq;
using GoogleHomeActions.Data;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace GoogleHomeActions.Tests
{
	public class FeatureTests : AppTest
	{
		[Fact]
		public void StartShowsFiveTabsWithTheBundledData()
		{
			Assert.Equal(new[] { "Today", "Categories", "Favourites", "My Actions", "More" }, Root.Children.Select(p => p.Title));
			Assert.IsType<ActionDetails>(Root.Children[0]);
			// Shown is read as the page on top of a tab, since later tests see it change after
			// rows are tapped and Back is pressed.
			Assert.IsType<TopCategories>(Shown(1));
			Assert.IsType<FavActions>(Shown(2));
			Assert.IsType<MyActions>(Shown(3));
			Assert.IsType<More>(Root.Children[4]);
			Assert.Equal(12, Root.topActions.TopList.Count);
			Assert.Equal(5, Root.skillsCategories.CategoryList.Count);
			// Phone.Enable prints the title of each page it shows, so this proves the Today tab
			// was shown on start.
			Assert.Contains("Page: Today", Printed);
		}

		[Fact]
		public void TodayShowsARandomActionAndShuffleShowsAnother()
		{
			var today = Root.PageTodayAction;
			var action = Root.topActions.TopList.Single(a => a.Title == Named<Label>(today, "lblTitle").Text);
			Assert.Equal(action.CategoryName, Named<Label>(today, "lblCategory").Text);
			Assert.Equal(action.TopOrder.ToString(), Named<Label>(today, "lblPosition").Text);
			var html = ((HtmlWebViewSource)Named<WebView>(today, "webCuration").Source).Html;
			Assert.Contains(action.Curation + "<p>Invocation Name: <b>" + action.InvocationActual + "</b>", html);
			// Shuffle is random, so up to 100 taps are tried. The test passes as soon as one shows
			// a different title.
			Assert.Contains(Enumerable.Range(0, 100), i =>
			{
				Tap(today, "Shuffle");
				return Named<Label>(today, "lblTitle").Text != action.Title;
			});
		}

		[Fact]
		public void FirstStartOverlayStaysHiddenOnceClosed()
		{
			var today = Root.PageTodayAction;
			// The overlay shows on a first start. Closing it must hide it and the advert image now
			// and after a restart.
			Assert.True(Named<BoxView>(today, "boxFull").IsVisible);
			Named<Button>(today, "btnAdvert").SendClicked();
			Assert.False(Named<BoxView>(today, "boxFull").IsVisible);
			Assert.False(Named<Image>(today, "imgAdvert").IsVisible);
			Assert.False(Named<BoxView>(Restart().PageTodayAction, "boxFull").IsVisible);
		}

		[Fact]
		public void CategoriesWithActionsOpenTheirActionsByRank()
		{
			var list = Named<ListView>(Tab(1), "flowListCategories");
			Assert.Equal(new[] { "Food and Drink", "Games and Fun", "Home Control", "Music", "News" }, Rows<SkillCategory>(list).Select(c => c.Title));
			TapRow<SkillCategory>(list, c => c.Title == "Food and Drink");
			var page = (TopActions)Shown(1);
			Assert.Equal("Food and Drink", Named<Label>(page, "lblCatTitle").Text);
			Assert.Equal(Color.FromHex("#81c784"), Named<Grid>(page, "gridHeader").BackgroundColor);
			// Rows come in rank order within the category, so Recipe Reader is first.
			Assert.Equal(new[] { "Recipe Reader", "Tea Timer", "Wine Pairing" }, Rows<TopAction>(Named<ListView>(page, "tblTop10")).Select(a => a.Title));
			Tap(page, "Back");
			Assert.IsType<TopCategories>(Shown(1));
		}

		[Fact]
		public void ActionDetailsShowTheTappedAction()
		{
			var details = OpenAction("Recipe Reader");
			Assert.Equal("Recipe Reader", Named<Label>(details, "lblTitle").Text);
			Assert.Equal("Food and Drink", Named<Label>(details, "lblCategory").Text);
			// The position label shows the action's rank, and Recipe Reader ranks first in Food
			// and Drink.
			Assert.Equal("1", Named<Label>(details, "lblPosition").Text);
			Assert.Contains("Invocation Name: <b>ask Recipe Reader for a soup</b>", ((HtmlWebViewSource)Named<WebView>(details, "webCuration").Source).Html);
			Assert.True(Named<Button>(details, "btnDetails").IsEnabled);
			Tap(details, "Back");
			// OpenAction goes through the Categories tab, so Back lands on that category's ranked
			// list.
			Assert.IsType<TopActions>(Shown(1));
		}

		[Fact]
		public void SayItShowsTheWakeWordAndInvocationOrTitle()
		{
			Tap(OpenAction("Recipe Reader"), "Say it");
			Tap(Shown(1), "Back");
			TapRow<TopAction>(Named<ListView>(Shown(1), "tblTop10"), a => a.Title == "Tea Timer");
			Tap(Shown(1), "Say it");
			// Tea Timer has no invocation name, so its title is spoken instead: "OK Google, Tea
			// Timer" against "OK Google, ask Recipe Reader for a soup".
			Assert.Equal(new[] { "OK Google, ask Recipe Reader for a soup", "OK Google, Tea Timer" }, Alerts.Select(a => a.Message));
			Assert.All(Alerts, a => Assert.Equal("Say out loud", a.Title));
		}

		[Fact]
		public void ChosenWakeWordIsSavedAndUsed()
		{
			var picker = Named<Picker>(Tab(4), "pickCommand");
			Assert.Equal("OK Google", picker.SelectedItem);
			// Setting the index fires Handle_SelectedIndexChanged, which saves the wake word.
			// After Restart, the new More page presets the picker from it.
			picker.SelectedIndex = picker.Items.IndexOf("Hey Google");
			Restart();
			Assert.Equal("Hey Google", Named<Picker>(Root.PageMore, "pickCommand").SelectedItem);
			Tap(Root.PageTodayAction, "Say it");
			Assert.StartsWith("Hey Google, ", Alerts.Single().Message);
		}

		[Fact]
		public void FavouritesAreListedShadedOpenedAndKept()
		{
			var favs = Tab(2);
			Assert.True(Named<Label>(favs, "lblNoFavTop").IsVisible);
			var details = OpenAction("Song Quiz");
			Tap(details, "Favourite");
			Tap(details, "Back");
			TapRow<TopAction>(Named<ListView>(Shown(1), "tblTop10"), a => a.Title == "Sleep Sounds");
			Tap(Shown(1), "Favourite");
			Tab(2);
			// Adding a favourite must hide the empty-list label when the tab is shown again.
			Assert.False(Named<Label>(favs, "lblNoFavTop").IsVisible);
			var rows = Rows<TopAction>(Named<ListView>(favs, "tblFavTop"));
			Assert.Equal(new[] { "Song Quiz", "Sleep Sounds" }, rows.Select(a => a.Title));
			// Neighbouring favourite rows get different shading.
			Assert.NotEqual(rows[0].FavBackground, rows[1].FavBackground);

			// After a restart, the favourites list is rebuilt from the saved settings in the order
			// they were added.
			favs = Restart().PageFavActions;
			Tab(2);
			var list = Named<ListView>(favs, "tblFavTop");
			Assert.Equal(new[] { "Song Quiz", "Sleep Sounds" }, Rows<TopAction>(list).Select(a => a.Title));
			TapRow<TopAction>(list, a => a.Title == "Song Quiz");
			Assert.Equal("Song Quiz", Named<Label>(Shown(2), "lblTitle").Text);
			Tap(Shown(2), "Favourite");
			Tap(Shown(2), "Back");
			// Unfavouriting from the details page removes the row by the time the list shows
			// again.
			Assert.Equal(new[] { "Sleep Sounds" }, Rows<TopAction>(list).Select(a => a.Title));
		}

		[Fact]
		public void ShareHandsTheActionToTheShareSheet()
		{
			var action = Root.topActions.TopList.Single(a => a.Title == Named<Label>(Root.PageTodayAction, "lblTitle").Text);
			Tap(Root.PageTodayAction, "Share");
			// The share text joins its lines with \r\n and puts the invocation name after the wake
			// word.
			Assert.Contains("Share: " + GlobalSettings.ShareAppTitle + "\nTry out this cool OK Google Google Home Action.\r\nOK Google, "
				+ action.InvocationActual + "\r\n" + GlobalSettings.ShareAppLink, Printed);
		}

		[Fact]
		public void MyActionsAreAddedEditedAndDeleted()
		{
			var page = (MyActions)Tab(3);
			Assert.True(Named<Label>(page, "lblNoActions").IsVisible);

			Tap(page, "Add");
			var edit = (EditAction)Shown(3);
			Named<Entry>(edit, "entryTitle").Text = "Kettle";
			Named<Entry>(edit, "entryInvocationName").Text = "ask Kettle to boil";
			Named<Editor>(edit, "editorDescription").Text = "Boils the water.";
			Tap(edit, "Save");
			// A successful save pops back to the My Actions list.
			Assert.Same(page, Shown(3));
			Assert.False(Named<Label>(page, "lblNoActions").IsVisible);

			TapRow<TopAction>(Named<ListView>(page, "tblActions"), a => a.Title == "Kettle");
			var details = (ActionDetails)Shown(3);
			Assert.True(Named<Grid>(details, "gridEdit").IsVisible);
			// Own actions have no category ID, and the lookup gives them the "My Action" category,
			// as RuleTests checks.
			Assert.Equal("My Action", Named<Label>(details, "lblCategory").Text);
			Tap(details, "Edit");
			Named<Entry>((EditAction)Shown(3), "entryTitle").Text = "Big Kettle";
			Tap(Shown(3), "Save");
			// Saving an edit updates the details page that is still open beneath it.
			Assert.Equal("Big Kettle", Named<Label>(details, "lblTitle").Text);

			page = (MyActions)Restart().PageMyActions;
			Tab(3);
			Assert.Equal(new[] { "Big Kettle" }, Rows<TopAction>(Named<ListView>(page, "tblActions")).Select(a => a.Title));
			TapRow<TopAction>(Named<ListView>(page, "tblActions"), a => true);
			Tap(Shown(3), "Edit");
			// Answers yes to the delete confirmation that the next tap raises.
			AlertAnswer = true;
			Tap(Shown(3), "Delete");
			Assert.Equal("Are you sure you want to Delete?", Alerts.Last().Message);
			Assert.Same(page, Shown(3));
			Assert.True(Named<Label>(page, "lblNoActions").IsVisible);
			// Deletion is saved, so a fresh start has no own actions.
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
			// PlatformServices.OpenUriAction prints each opened link.
			Assert.Contains("Open link: https://actions.example/lamp-helper", Printed);
			Tap(details, "Back");
			TapRow<TopAction>(Named<ListView>(Shown(1), "tblTop10"), a => a.Title == "Plant Waterer");
			// An action with no details link gets a disabled Details button.
			Assert.False(Named<Button>(Shown(1), "btnDetails").IsEnabled);
		}

		[Fact]
		public void MoreLinksOpenTheAppsAndConfigurePages()
		{
			var list = Named<ListView>(Tab(4), "navigationDrawerList");
			// On Android there is no Facebook row, and "See all our Apps" opens AllAppsLinkAndroid
			// through RTASocialFollow.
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
			// The stub store answers unpaid by default, so AdvertsRemoved stays false and the
			// adverts stay.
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
			// Returning to the action list has not yet reached a counted fifth appearance. The
			// switch back to Today does, and that shows the full-screen advert.
			Assert.DoesNotContain("Full-screen advert", Printed);
			Tap(Shown(1), "Back");
			Tab(0);
			Assert.Contains("Full-screen advert", Printed);
		}
	}
}
