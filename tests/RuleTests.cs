using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using GoogleHomeActions.Data;
using GoogleHomeActions.Helpers;
using PhoneStandIn;
using Xamarin.Forms;
using Xunit;

namespace GoogleHomeActions.Tests
{
	public class RuleTests : AppTest
	{
		[Fact]
		public void FavouritesStringKeepsEachIDBetweenCommas()
		{
			var top = Root.topActions;
			TopAction Action(int id) => top.TopList.Find(a => a.ID == id);
			top.AddToFavourites(Action(3));
			// Favourite IDs are kept with a comma on each side, as ",3,". Removing the last one
			// gives an empty string, not a lone comma.
			Assert.Equal(",3,", Settings.FavTopActions);
			top.AddToFavourites(Action(12));
			Assert.Equal(",3,12,", Settings.FavTopActions);
			Assert.True(top.IsFavourite("12"));
			Assert.False(top.IsFavourite("1"));
			top.RemoveFromFavourites(Action(3));
			Assert.Equal(",12,", Settings.FavTopActions);
			top.AddToFavourites(Action(3));
			top.RemoveFromFavourites(Action(3));
			Assert.Equal(",12,", Settings.FavTopActions);
			top.RemoveFromFavourites(Action(12));
			Assert.Equal("", Settings.FavTopActions);
			top.AddToFavourites(Action(1));
			Assert.Equal(",1,", Settings.FavTopActions);
		}

		[Fact]
		public void NewUserActionIDFollowsTheHighestLeft()
		{
			var user = Root.userActions;
			user.AddUserAction("A", "", "a");
			user.AddUserAction("B", "", "b");
			user.AddUserAction("C", "", "c");
			user.RemoveUserAction(user.UserActionsList[1]);
			// IDs 1, 2 and 3 are added. Removing ID 2 leaves 3 as the highest, giving 4. Removing
			// ID 3 leaves 1, giving 2.
			Assert.Equal(4, user.GetNewID());
			user.RemoveUserAction(user.UserActionsList[1]);
			Assert.Equal(2, user.GetNewID());
		}

		[Fact]
		public void SaveRefusesAnEmptyTitleAndAnUntouchedDescription()
		{
			Tap(Tab(3), "Add");
			var edit = Shown(3);
			Tap(edit, "Save");
			Named<Entry>(edit, "entryTitle").Text = "Kettle";
			Tap(edit, "Save");
			// An empty title is refused first. A title with the description left untouched is
			// refused next, and the page stays open with nothing added.
			Assert.Equal(new[] { "Please enter a title", "Please enter a description" }, Alerts.ConvertAll(a => a.Message));
			Assert.Same(edit, Shown(3));
			Assert.Empty(Root.userActions.UserActionsList);
		}

		[Fact]
		public void AdvertCountWaitsForAnAdvertThatCouldNotBeShown()
		{
			var adverts = new Adverts();
			Root.adverts = adverts;
			for (int i = 0; i < 4; i++)
				Root.ShowAdvert();
			// The first four calls find no cached interstitial. The count must not restart on
			// them, so the fifth call shows an advert. The stub re-caches after showing, so the
			// sixth call's silence proves the count restarted.
			adverts.CacheInterstitial();
			Root.ShowAdvert();
			Root.ShowAdvert();
			Assert.Single(Regex.Matches(Printed, "Full-screen advert"));
		}

		[Fact]
		public void CollectionRefreshesOnItsItemsChangesOnly()
		{
			var first = new TopAction();
			var list = new TrulyObservableCollection<TopAction>(new List<TopAction> { first });
			int resets = 0;
			// A change to an item's property raises Reset, but only for items still in the
			// collection. Removing an item stops its changes from raising Reset.
			list.CollectionChanged += (sender, e) => resets += e.Action == NotifyCollectionChangedAction.Reset ? 1 : 0;
			first.Title = "changed";
			Assert.Equal(1, resets);
			var added = new TopAction();
			list.Add(added);
			added.Title = "changed";
			Assert.Equal(2, resets);
			list.Remove(first);
			first.Title = "removed";
			Assert.Equal(2, resets);
		}

		[Fact]
		public void CategoryLookupGivesOwnCategoryForNullAndNothingForUnknown()
		{
			// A null ID gives the own-action category "-1", an unknown ID gives null, and "4"
			// gives News.
			var own = Root.skillsCategories.GetCategory(null);
			Assert.Equal("-1", own.ID);
			Assert.Equal("My Action", own.Title);
			Assert.Null(Root.skillsCategories.GetCategory("99"));
			Assert.Equal("News", Root.skillsCategories.GetCategory("4").Title);
		}
	}
}
