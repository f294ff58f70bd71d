/*
 * Builds the tab shell: it loads category, top-action and user-action data once and passes itself
 * to each child page so they share that data. Tabs are found by fixed position, so the XAML order
 * must match the casts: today's action, three navigation pages holding categories, favourites and
 * my actions, then More. Interstitials are cached unless adverts were removed.
 */
using Xamarin.Forms;

using GoogleHomeActions.Data;

namespace GoogleHomeActions
{
	public partial class RootTabPage : TabbedPage
	{
		public SkillCategories skillsCategories;
		public Data.TopActions topActions;
		public Data.UserActions userActions;

		public ActionDetails PageTodayAction;
		public TopCategories PageTopSkills;
		public FavActions PageFavActions;
		public MyActions PageMyActions;
		public More PageMore;

		public IAdMobDisplay adverts;
		private int adCount;

		public RootTabPage ()
		{
			InitializeComponent ();

			// initialise the skill categories
			skillsCategories = new SkillCategories (GlobalSettings.ResourceImagePrefix);

			// initialiase the top actions
			topActions = new Data.TopActions(skillsCategories);

			// initialse the user actions
			userActions = new Data.UserActions ();

			this.BarBackgroundColor = Color.FromHex("#eeeeee");
			this.BarTextColor = Color.FromHex("#444444");

			PageTodayAction = (ActionDetails)Children [0];
			if(PageTodayAction != null){
				PageTodayAction.SetupAsToday (this);
			}

			NavigationPage nav = (NavigationPage)Children [1];
			PageTopSkills = (TopCategories)nav.CurrentPage;
			if (PageTopSkills != null) {
				PageTopSkills.SetupRootTabPage (this);
			}
				
			nav = (NavigationPage)Children [2];
			PageFavActions = (FavActions)nav.CurrentPage;
			if (PageFavActions != null) {
				PageFavActions.SetupRootTabPage (this);
			}

			nav = (NavigationPage)Children [3];
			PageMyActions = (MyActions)nav.CurrentPage;
			if (PageMyActions != null) {
				PageMyActions.SetupRootTabPage (this);
			}

			PageMore = (More)Children [4];
			if (PageMore != null) {
				PageMore.SetUpRoot (this);
			}

			// ADMOB
			if (!Helpers.Settings.AdvertsRemoved) {
				adverts = DependencyService.Get<IAdMobDisplay>();

				if (adverts != null) {
					adverts.CacheInterstitial ();
				}
			}

		}
			
		/// <summary>
		/// Counts calls and tries an interstitial once the count reaches AdvertFrequency; the count
		/// resets only when one is actually shown, so a failed show is retried next call. With
		/// frequency 4, calls one to four raise the count to 4 and the fifth tries to show.
		/// </summary>
		public void ShowAdvert()
		{
			if (adCount >= GlobalSettings.AdvertFrequency) {
				if (adverts != null && adverts.ShowInterstitial ()) {
					adCount = 0;
				}
			} else {
				adCount++;
			}
		}

		/// <summary>
		/// Clearing adverts makes ShowAdvert stop showing interstitials.
		/// </summary>
		public void StopAdvert()
		{
			adverts = null;
			if (PageTopSkills != null) {
				// remove the banner
				PageTopSkills.RemoveBanner();
			}
		}
	}
}
