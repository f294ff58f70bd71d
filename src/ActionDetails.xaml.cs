/*
 * Displays one TopAction: category image and title, its curation as HTML with the invocation name
 * appended, and buttons for details, favourite, share, install and edit. Each entry point stores
 * the RootTabPage, sets the advert overlay, runs CommonConstructor (Appearing hook, hidden
 * navigation bar, placeholder icon and empty HTML) and then LoadUITopAction. The two-argument and
 * three-argument constructors show a back button, while SetupAsToday shows a shuffle button that
 * draws random actions from root.topActions. Each time the page appears, it adds a banner view
 * once and redraws the current action.
 */
using System;
using Xamarin.Forms;
using GoogleHomeActions.Data;

namespace GoogleHomeActions
{
	/// <summary>
	/// Declares no members; Handle_Appearing sizes an instance and appends it to stkMain.
	/// </summary>
	public class AdMobBannerView : ContentView
	{
		
	}

	public partial class ActionDetails : ContentPage
	{
		
		/// <summary>
		/// The current action; the favourite, share, install, details and edit handlers all read
		/// it, so LoadUITopAction must run first.
		/// </summary>
		TopAction topAction;
		RootTabPage root;
		/// <summary>
		/// Created at most once per page, on the first appearance where root.adverts is non-null.
		/// </summary>
		AdMobBannerView ban;
		/// <summary>
		/// LoadUITopAction uses this to show gridAction when true and gridTop when false.
		/// </summary>
		bool EditAvailable = false;
		public ActionDetails()
		{
			InitializeComponent ();
		}

		public ActionDetails(TopAction s, RootTabPage _parent, bool Edit)
		{
			InitializeComponent();

			root = _parent;
			// This constructor sets EditAvailable and shows gridEdit for the edit flow.
			EditAvailable = true;
			AdvertUI(false);

			CommonConstructor();

			LoadUITopAction(s);
			
			gridBack.IsVisible = true;

			gridShuffle.IsVisible = false;
			gridEdit.IsVisible = true;
		}
		/// <summary>
		/// Every HTML string put into webCuration is wrapped by preHTML and postHTML, including the
		/// empty placeholder.
		/// </summary>
		static string preHTML = "<html><body bgcolor=\"#4081f7\" text=\"#ffffff\"><style> body {font-family: Arial, Helvetica }</style>";
		static string postHTML = "</body></html>";

		public ActionDetails(TopAction s, RootTabPage _parent)
		{
			InitializeComponent();

			root = _parent;

			AdvertUI(false);
		
			CommonConstructor();

			LoadUITopAction(s);
			
			gridBack.IsVisible = true;

			gridShuffle.IsVisible = false;

		}

		/// <summary>
		/// Meant for an instance made with the parameterless constructor, which has already called
		/// InitializeComponent.
		/// </summary>
		public void SetupAsToday(RootTabPage _parent)
		{
			root = _parent;

			// The advert overlay shows only until Handle_AdvertClicked sets AdvertShown.
			AdvertUI(!GoogleHomeActions.Helpers.Settings.AdvertShown);

			CommonConstructor();

			LoadUITopAction(_parent.topActions.GetRandomAction());
			
			gridBack.IsVisible = false;

			gridShuffle.IsVisible = true;
	
		}

		void CommonConstructor()
		{
			Appearing += Handle_Appearing;
			NavigationPage.SetHasNavigationBar(this, false);
			imgIcon.Source = ImageSource.FromResource(GlobalSettings.ResourceImagePrefix + "EmptySkill.png");
			HtmlWebViewSource curationHTML = new HtmlWebViewSource();
			curationHTML.Html = preHTML + postHTML;
			webCuration.Source = curationHTML;
			if (GoogleHomeActions.Helpers.Settings.AdvertsRemoved)
			{
				boxBanner.IsVisible = false;
			}
	
		}
			
		void Handle_Appearing (object sender, EventArgs e)
		{
			if (root != null)
			{
				root.ShowAdvert();
			}

			if ((root.adverts != null) && (ban == null))
			{
				// The height is 50 unless the adverts object reports its own banner height.
				int i = 50;
				if (root.adverts != null)
				{
					i =   root.adverts.GetBannerAdvertHeight();
				}

				ban = new AdMobBannerView();
				ban.MinimumHeightRequest = i;
				ban.HeightRequest = i;

				ban.VerticalOptions = LayoutOptions.FillAndExpand;

				stkMain.Children.Add(ban);
			}

			if (GoogleHomeActions.Helpers.Settings.AdvertsRemoved)
			{
				boxBanner.IsVisible = false;

			}

			// Redraws the current action on every appearance, for example after returning from
			// EditAction.
			if (topAction != null)
			{
				LoadUITopAction(topAction);
			
			}
	
		}

		void Handle_BackClicked (object sender, EventArgs e)
		{

			Navigation.PopAsync(true);

		}

		void Handle_ShuffleClicked (object sender, EventArgs e)
		{
			LoadUITopAction(root.topActions.GetRandomAction());

		}

		async void Handle_EditClicked (object sender, EventArgs e)
		{
			EditAction eaPage = new EditAction(root, topAction);
			await Navigation.PushAsync(eaPage);
		
		}

		public async void LoadUICommon(string CategoryID, string Title, string Curation, string InvocationName, string DetailsLink)
	
		{
			// The category is looked up by ID, and its image and title fill the header.
			SkillCategory cat = root.skillsCategories.GetCategory(CategoryID);

			imgCategory.Source = cat.ImageResource;
			lblCategory.Text = cat.Title;
			lblTitle.Text = Title;
			HtmlWebViewSource WVS = new HtmlWebViewSource();
			// Curation goes in as raw HTML, followed by a paragraph with the invocation name in
			// bold.
			WVS.Html = preHTML + Curation + "<p>Invocation Name: <b>" + InvocationName + "</b>" + postHTML;
			webCuration.Source = WVS;	
			
			// A null or empty link disables the details button and dims its icon to 0.5 opacity.
			if (DetailsLink == null || DetailsLink.Length == 0)
			{
				btnDetails.IsEnabled = false;
				imgDetails.Opacity = 0.5;
			}
			else
			{
				btnDetails.IsEnabled = true;
				imgDetails.Opacity = 1;

			}
		
			SetFavButton();
			
		}

		public async void LoadUITopAction(TopAction top)
		{
			// Stored before LoadUICommon because SetFavButton, called inside it, reads
			// topAction.Fav.
			topAction = top;
			LoadUICommon(top.CategoryID, top.Title, top.Curation, top.InvocationActual, top.DetailsLink);
			gridTop.IsVisible = !EditAvailable;
			gridAction.IsVisible = EditAvailable;
			// lblPosition shows TopOrder and lblMyPosition shows ID.
			lblPosition.Text = top.TopOrder.ToString();
			lblMyPosition.Text = top.ID.ToString();


		}

		public void SetFavButton()
		{
		
			if (topAction.Fav)
			{
				imgFav.Source = ImageSource.FromResource(GlobalSettings.ResourceImagePrefix + "FavsAdded.png");
			}
			else
			{
				imgFav.Source = ImageSource.FromResource(GlobalSettings.ResourceImagePrefix + "FavsAdd.png");
			}
		}

		void Handle_InstallClicked (object sender, EventArgs e)
		{
			PerformInstall();

		}

		async void PerformInstall ()
		{
			// The prompt is the configured wake word, a comma, then the invocation phrase.
			DisplayAlert("Say out loud", GoogleHomeActions.Helpers.Settings.WakeWord + ", " + topAction.InvocationActual, "Got it");

		}

		void Handle_DetailsClicked (object sender, EventArgs e)
		{
			DependencyService.Get<IRTASocialFollow>().LaunchOtherApp(topAction.DetailsLink);
		}

		void Handle_FavsClicked (object sender, EventArgs e)
		{
			// SetFavButton reads Fav after the add or remove call, so the icon follows whatever
			// state that call leaves.
			if (topAction.Fav)
			{
				root.topActions.RemoveFromFavourites(topAction);
			}
			else
			{
				root.topActions.AddToFavourites(topAction);
			}

			SetFavButton();


		}

		void Handle_ShareClicked (object sender, EventArgs e)
		{
			// Any exception from the share plugin is swallowed, so a failed share leaves the page
			// unchanged.
			try
			{
				string share = "Try out this cool " + GlobalSettings.ShareDevicePrompt + " Google Home Action.\r\n" +
				               GlobalSettings.ShareDeviceWakeWord + ", " + topAction.InvocationActual + "\r\n";

				Plugin.Share.CrossShare.Current.Share(new Plugin.Share.Abstractions.ShareMessage
			            {
				            Title = GlobalSettings.ShareAppTitle,
				            Text = share,

				            Url = GlobalSettings.ShareAppLink
			            });

			}
			catch (Exception)
			{ }

		}

		/// <summary>
		/// The overlay box, button and image are always shown or hidden together.
		/// </summary>
		void AdvertUI(bool shown)
		{
			boxFull.IsVisible = shown;
			btnAdvert.IsVisible = shown;
			imgAdvert.IsVisible = shown;

		}
		void Handle_AdvertClicked (object sender, EventArgs e)
		{
			GoogleHomeActions.Helpers.Settings.AdvertShown = true;
			AdvertUI(false);

		}
	}


}
