using Xamarin.Forms;

namespace GoogleHomeActions
{
	public partial class App : Application
	{
		public App ()
		{
			InitializeComponent ();

			// The root tab page builds all data and wires every tab in its constructor, so it is
			// created once here at start-up.
			MainPage = new RootTabPage ();
		}

		protected override void OnStart ()
		{
			// Handle when your app starts
		}

		protected override void OnSleep ()
		{
			// Handle when your app sleeps
		}

		protected override void OnResume ()
		{
			// Handle when your app resumes
		}
	}
}
