/*
 * A content page whose only code builds its XAML layout.
 */
using Xamarin.Forms;

namespace GoogleHomeActions
{
	public partial class GoogleHomeActionsPage : ContentPage
	{
		public GoogleHomeActionsPage ()
		{
			InitializeComponent ();
		}
	}
}
