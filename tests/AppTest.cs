using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleHomeActions;
using Plugin.Settings;
using PhoneStandIn;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GoogleHomeActions.Tests
{
	/// <summary>
	/// Starts the app on the phone stand-in from empty settings, as the example does, and acts as
	/// the user: taps, tab changes and answers to alerts and action sheets.
	/// </summary>
	public abstract class AppTest : IDisposable
	{
		readonly StringWriter output = new StringWriter();
		readonly TextWriter console = Console.Out;
		protected readonly List<AlertArguments> Alerts = new List<AlertArguments>();
		protected bool AlertAnswer;
		protected string SheetAnswer;
		protected RootTabPage Root;

		protected AppTest()
		{
			Phone.Init();
			// Cleared on every test, so a wake word or advert flag saved by an earlier test does
			// not carry over.
			CrossSettings.Current.Clear();
			Console.SetOut(output);
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) =>
			{
				Alerts.Add(alert);
				// Each alert is answered as soon as it is raised, so set AlertAnswer before the
				// tap that opens the alert.
				alert.SetResult(AlertAnswer);
			});
			// SheetAnswer is returned as the chosen button text; if it is left null, no option
			// matches and nothing is bought or restored.
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => sheet.SetResult(SheetAnswer));
			Root = Restart();
		}

		public void Dispose()
		{
			MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
			MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
			Console.SetOut(console);
		}

		protected string Printed => output.ToString();

		protected RootTabPage Restart()
		{
			var app = new App();
			Phone.LoadApplication(app);
			return Root = (RootTabPage)app.MainPage;
		}

		/// <summary>
		/// Switches to tab i and returns the page that it shows.
		/// </summary>
		protected Page Tab(int i)
		{
			Root.CurrentPage = Root.Children[i];
			return Shown(i);
		}

		protected Page Shown(int i)
		{
			return Root.Children[i] is NavigationPage nav ? nav.CurrentPage : Root.Children[i];
		}

		protected static T Named<T>(Page page, string name) where T : Element
		{
			return page.FindByName<T>(name);
		}

		protected static void Tap(Page page, string buttonText)
		{
			Views<Button>(page).Single(b => b.Text == buttonText).SendClicked();
		}

		protected static IEnumerable<T> Views<T>(Element element)
		{
			foreach (Element child in ((IElementController)element).LogicalChildren)
			{
				if (child is T view)
					yield return view;
				foreach (T inner in Views<T>(child))
					yield return inner;
			}
		}

		protected static List<T> Rows<T>(ListView list)
		{
			return list.ItemsSource.Cast<T>().ToList();
		}

		protected static void TapRow<T>(ListView list, Func<T, bool> match)
		{
			list.NotifyRowTapped(Rows<T>(list).FindIndex(row => match(row)));
		}

		/// <summary>
		/// Opens an action through the Categories tab and returns its details page.
		/// </summary>
		protected ActionDetails OpenAction(string title)
		{
			var action = Root.topActions.TopList.Single(a => a.Title == title);
			var categories = Tab(1);
			TapRow<SkillCategory>(Named<ListView>(categories, "flowListCategories"), c => c.ID == action.CategoryID);
			// Shown(1) is read again after each tap because each tap changes which page tab 1
			// shows.
			TapRow<Data.TopAction>(Named<ListView>(Shown(1), "tblTop10"), a => a == action);
			return (ActionDetails)Shown(1);
		}
	}
}
