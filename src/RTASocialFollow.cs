using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(GoogleHomeActions.RTASocialFollow))]

namespace GoogleHomeActions
{
	/// <summary>
	/// Opens the app's links on the phone. Facebook and Twitter have no link here and are not
	/// offered on Android.
	/// </summary>
	public class RTASocialFollow : IRTASocialFollow
	{
		public void ShowAllDRALADEXApps()
		{
			LaunchOtherApp(GlobalSettings.AllAppsLinkAndroid);
		}

		public void LaunchOtherApp(string url)
		{
			Device.OpenUri(new Uri(url));
		}

		public void ShowFacebookPage()
		{
			throw new NotSupportedException();
		}

		public void ShowTwitterPage()
		{
			throw new NotSupportedException();
		}
	}
}
