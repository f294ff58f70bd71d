// Stand-in for the phone platform, which does not run here: it gives Xamarin.Forms its platform
// services as an Android phone would, shows pages as the phone does (marking them platform-enabled
// and sending Appearing and Disappearing on start, tab change, push and pop) and prints what the
// phone would show: page titles, alerts, action sheets and opened links.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using GoogleHomeActions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneStandIn
{
	public static class Phone
	{
		static readonly PropertyInfo isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		static readonly HashSet<Page> watched = new HashSet<Page>();
		static bool started;

		/// <summary>
		/// What the platform project does before it loads the app: Forms' services and the app's
		/// advert and store services.
		/// </summary>
		public static void Init()
		{
			Device.PlatformServices = new PlatformServices();
			DependencyService.Register<ISystemResourcesProvider, SystemResources>();
			DependencyService.Register<IAdMobDisplay, Adverts>();
			DependencyService.Register<IInAppPurchases, Store>();
			if (started)
				return;
			started = true;
			MessagingCenter.Subscribe<Page, AlertArguments>(watched, Page.AlertSignalName, (page, alert) =>
				Console.WriteLine("Alert: " + alert.Title + ": " + alert.Message + " [" + alert.Accept + "|" + alert.Cancel + "]"));
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(watched, Page.ActionSheetSignalName, (page, sheet) =>
				Console.WriteLine("Action sheet: " + sheet.Title + " [" + string.Join("|", sheet.Buttons) + "|" + sheet.Cancel + "]"));
		}

		public static void LoadApplication(Application app)
		{
			Show(app.MainPage);
		}

		static void Show(Page page)
		{
			Enable(page);
			page.SendAppearing();
		}

		/// <summary>
		/// Marks the page, and the pages it shows, platform-enabled and follows their navigation.
		/// </summary>
		static void Enable(Page page)
		{
			isPlatformEnabled.SetValue(page, true);
			if (page is TabbedPage tabs && watched.Add(tabs))
			{
				tabs.PropertyChanging += (sender, e) =>
				{
					if (e.PropertyName == nameof(TabbedPage.CurrentPage))
						tabs.CurrentPage?.SendDisappearing();
				};
				tabs.CurrentPageChanged += (sender, e) => Show(tabs.CurrentPage);
			}
			if (page is NavigationPage nav && watched.Add(nav))
			{
				nav.Pushed += (sender, e) =>
				{
					var stack = nav.Navigation.NavigationStack;
					stack[stack.Count - 2].SendDisappearing();
					Show(e.Page);
				};
				nav.Popped += (sender, e) =>
				{
					e.Page.SendDisappearing();
					Show(nav.CurrentPage);
				};
				nav.PoppedToRoot += (sender, e) =>
				{
					foreach (Page popped in ((PoppedToRootEventArgs)e).PoppedPages)
						popped.SendDisappearing();
					Show(nav.CurrentPage);
				};
			}
			if (page is IPageContainer<Page> container)
				Enable(container.CurrentPage);
			else
				Console.WriteLine("Page: " + (string.IsNullOrEmpty(page.Title) ? page.GetType().Name : page.Title));
		}
	}

	class SystemResources : ISystemResourcesProvider
	{
		public IResourceDictionary GetSystemResources()
		{
			return new ResourceDictionary();
		}
	}

	class PlatformServices : IPlatformServices
	{
		public bool IsInvokeRequired => false;

		public string RuntimePlatform => Device.Android;

		public OSAppTheme RequestedTheme => OSAppTheme.Light;

		public void BeginInvokeOnMainThread(Action action)
		{
			action();
		}

		public void OpenUriAction(Uri uri)
		{
			Console.WriteLine("Open link: " + uri);
		}

		public Assembly[] GetAssemblies()
		{
			return AppDomain.CurrentDomain.GetAssemblies();
		}

		public string GetHash(string input)
		{
			throw new NotSupportedException("no image cache on the stand-in");
		}

		public string GetMD5Hash(string input)
		{
			throw new NotSupportedException("no image cache on the stand-in");
		}

		public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
		{
			return 14;
		}

		public Color GetNamedColor(string name)
		{
			return Color.Default;
		}

		public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
		{
			return new SizeRequest();
		}

		public Ticker CreateTicker()
		{
			throw new NotSupportedException("no animations on the stand-in");
		}

		public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
		{
			throw new NotSupportedException("no network on the stand-in");
		}

		public IIsolatedStorageFile GetUserStoreForApplication()
		{
			throw new NotSupportedException("no isolated storage on the stand-in");
		}

		public void StartTimer(TimeSpan interval, Func<bool> callback)
		{
			throw new NotSupportedException("no timers on the stand-in");
		}

		public void QuitApplication()
		{
		}
	}
}
