/*
 * Data item for one category, adding values the list views bind to; ImageResource builds a new
 * image source on every read.
 */
using Xamarin.Forms;

namespace GoogleHomeActions
{
	public class SkillCategory
	{
		public string ID { get; set; }
		public string Title { get; set; }
		public Color BackgroundColor { get; set; }
		public string ImageName { get; set; }
		public ImageSource ImageResource { get { return ImageSource.FromResource (GlobalSettings.ResourceImagePrefix + ImageName); } }

		public int RowID { get; set; }
		static private Color row1 = Color.FromHex ("#efefef");
		static private Color row2 = Color.FromHex ("#e4e4e4");
		/// <summary>
		/// Even RowID gives the lighter shade and odd the darker, alternating the rows.
		/// </summary>
		public Color Background { get{ if (RowID % 2 == 0) { return row1; } return row2; } }

		public int ActionCount { get; set; }

		public SkillCategory () { }

		public SkillCategory (string _id, string _title, string _image)
		{
			ID = _id;
			Title = _title;
			ImageName = _image;
		}
	}
}
