/*
 * Loads categories from an embedded CSV resource and finds them by ID. The constructor splits the
 * text on carriage returns into lines of ID, colour, title and image, dropping a leading header
 * that starts with ID. A missing or unreadable resource is swallowed, leaving the list empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace GoogleHomeActions
{
	public class SkillCategories
	{
		/// <summary>
		/// A null ID gives a fresh placeholder category with ID -1; an unknown ID gives null.
		/// </summary>
		public SkillCategory GetCategory(string CategoryID)
		{
			if (CategoryID == null)
			{
				return new SkillCategory ("-1", "My Action", "MyCategory.png");
			}

			foreach (SkillCategory c in CategoryList) 
			{
				if (c.ID == CategoryID) 
				{
					return c;
				}
			}
			return null;
		}

		public List<SkillCategory> CategoryList = new List<SkillCategory>();

		public SkillCategories (string imgResourcePrefix)
		{
			string fileContents = "";
			try {
				using (var reader = new System.IO.StreamReader (typeof(SkillCategories).GetTypeInfo ().Assembly.GetManifestResourceStream (GlobalSettings.DataFilePathCategory))) {
					fileContents = reader.ReadToEnd ();
				}
			} catch (Exception) {
			}
			
			if (fileContents.Length > 0) {
				// A trailing carriage return gives every line, the last included, a terminator for
				// the IndexOf loop below.
				if (!fileContents.EndsWith ("\r")) {
					fileContents = fileContents + "\r";
				}

				if (fileContents.StartsWith ("ID")) {
					fileContents = fileContents.Substring (fileContents.IndexOf ("\r") + 1);
				}

				int pos = fileContents.IndexOf ("\r");
				string line = fileContents.Substring (0, pos);
				// An empty line ends parsing.
				while (line.Length > 0 && pos > 0) {
					int p1 = line.IndexOf (",");
					// A line starting with a comma has an empty ID and is skipped.
					if (p1 != 0) {
						int p3 = line.IndexOf(",", p1+1);
						int p5 = line.IndexOf (",", p3+1);

						var cat = new SkillCategory ();
						cat.ID = line.Substring (0, p1);
						string bg = line.Substring (p1 + 1, p3 - p1 - 1);
						cat.BackgroundColor = Xamarin.Forms.Color.FromHex (bg);
						cat.Title = line.Substring (p3 + 1, p5 - p3 - 1);
						cat.ImageName = line.Substring (p5 + 1);
						CategoryList.Add (cat);
					}

					// pos moves past the terminator and newpos lands after the next one, so the
					// line lies between them and pos is left on that terminator; for the text a,
					// CR, b, CR, after line a pos becomes 2, newpos 4, line b, pos 3.
					pos++;
					if (pos >= fileContents.Length) {
						// just in case :)
						break;
					}
					int newpos = fileContents.IndexOf ("\r", pos) + 1;
					line = fileContents.Substring (pos, newpos - pos - 1);
					pos = newpos - 1;
				}
			}
		}
			
		public List<SkillCategory> GetCategoriesWithActions()
		{
			List<SkillCategory> cats = new List<SkillCategory> ();
			foreach (SkillCategory cat in CategoryList) {
				if (cat.ActionCount > 0) {
					cats.Add (cat);
				}
			}
			return cats;
		}
	}
}
