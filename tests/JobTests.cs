using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace GoogleHomeActions.Tests
{
	public class JobTests : AppTest
	{
		[Fact]
		public void StartShowsFiveTabsWithTheBundledData()
		{
			Assert.Equal(new[] { "Today", "Categories", "Favourites", "My Actions", "More" }, Root.Children.Select(p => p.Title));
			Assert.IsType<ActionDetails>(Root.Children[0]);
			Assert.IsType<TopCategories>(Shown(1));
			Assert.IsType<FavActions>(Shown(2));
			Assert.IsType<MyActions>(Shown(3));
			Assert.IsType<More>(Root.Children[4]);
			Assert.Equal(12, Root.topActions.TopList.Count);
			Assert.Equal(5, Root.skillsCategories.CategoryList.Count);
			Assert.Contains("Page: Today", Printed);
		}
	}
}
