using Xamarin.Forms;

namespace GoogleHomeActions
{
	public class GlobalSettings
	{
		public GlobalSettings () { }

		#region BASIC APP SETTINGS
		public static string AppTitleFull = "Actions for Google Home";

		public static string DefaultWakeWord = "OK Google";

		public static string ShareDevicePrompt = "OK Google";
		public static string ShareDeviceWakeWord = "OK Google";


		#endregion
		// -------------------------------------------------------------

		#region IAP / ADMOB SETTINGS

		public static string RemoveAdvertsIAPProductIDiOS = "YOUR_IOS_REMOVE_ADVERTS_PRODUCT_ID";
		public static string RemoveAdvertsIAPProductIDAndroid = "YOUR_ANDROID_REMOVE_ADVERTS_PRODUCT_ID";

		/// <summary>
		/// Number of ad-counting page appearances skipped before a full-screen advert is tried; see
		/// ShowAdvert.
		/// </summary>
		public static int AdvertFrequency = 4;

		public static string AdMobAndroidAppKey = "YOUR_ADMOB_ANDROID_APP_ID"; // replace with real id
		public static string AdMobAndroidInterstitial = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID"; // replace with real id
		public static string AdMobAndroidBanner = "YOUR_ADMOB_ANDROID_BANNER_ID"; // replace with real id

		public static string AdMobiOSAppKey = "YOUR_ADMOB_IOS_APP_ID"; // replace with real id
		public static string AdMobiOSInterstitial = "YOUR_ADMOB_IOS_INTERSTITIAL_ID"; // replace with real id
		public static string AdMobiOSBanner = "YOUR_ADMOB_IOS_BANNER_ID"; // replace with real id

		#endregion
		// -------------------------------------------------------------

		#region RESOURCE SETTINGS
		// Full path to image resources in /GoogleHomeActions/Images
		public static string ResourceImagePrefix = "GoogleHomeActions.Images.";

		// Full path to the Categories data csv file (in shared project folder: GoogleHomeActions/Data)
		public static string DataFilePathCategory = "GoogleHomeActions.Data.Categories.csv";

		// Full path to the Actions metadata json file (in shared project folder: GoogleHomeActions/Data)
		public static string DataFilePathTopActions = "GoogleHomeActions.Data.TopActions.json";
		#endregion
		// -------------------------------------------------------------

		#region APP SHARE SETTINGS

		public static string AllAppsLinkAndroid = "https://play.google.com/store/apps/developer?id=Example+Developer";

		/// <summary>
		/// Link and title passed to the share feature when the app is shared.
		/// </summary>
		public static string ShareAppLink = "http://www.appmaker.example/GoogleHomeActions.html";
		public static string ShareAppTitle = "Actions for Google Home";

		#endregion
		// -------------------------------------------------------------

		#region CONFIG MODULE SETTINGS

		public static string AppConfigTitle = "Configure Google Home";

		// App Config Settings is the Google Home App

		public static string ConfigLinkiOS = "https://appsto.re/us/-WhLO.i";
		/// <summary>
		/// Store page opened from the config module for the speaker's companion app.
		/// </summary>
		public static string ConfigLinkAndroid = "https://play.google.com/store/apps/details?id=com.google.android.apps.chromecast.app";

		#endregion
		// -------------------------------------------------------------
	}
}
