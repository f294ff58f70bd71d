/*
 * Loads a list of actions from a JSON resource embedded in the assembly, groups them by category
 * and tracks which ones the user has marked as favourites. TopAction is one list row: it carries
 * the JSON fields plus view-only values marked JsonIgnore, such as the alternating row colours.
 * TopActions builds everything in its constructor, in a fixed order: it reads TopList, works out
 * which categories have actions, flags favourites from the stored comma string, copies them into
 * TopFavList and fills in category names. Favourite changes update both the stored string and
 * TopFavList, then renumber FavRowID so the shading keeps alternating.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Xamarin.Forms;
using GoogleHomeActions.Helpers;

namespace GoogleHomeActions.Data
{
	/// <summary>
	/// A row of the actions list; only Title, RowID and FavRowID (through NotifyFavRowID) raise
	/// PropertyChanged, so changes to the other fields are not announced to bound views.
	/// </summary>
	public class TopAction : INotifyPropertyChanged
    {
        public int ID { get; set; }
        public int TopOrder { get; set; }
        public string CategoryID { get; set; }
        [JsonIgnore]
        public string CategoryName { get; set; }

        public string Title { get { return _Title; } set { _Title = value; NotifyPropertyChanged("Title"); } }
        [JsonIgnore]
        private string _Title { get; set; }
        public string ImageLink { get; set; }
        public string Curation { get; set; }
        public string InvocationName { get; set; }
        public string DetailsLink { get; set; }
        [JsonIgnore]
        public int RowID { get { return _RowID; } set { _RowID = value; NotifyPropertyChanged("RowID");  } }
        [JsonIgnore]
        private int _RowID { get; set; }
        [JsonIgnore]
        public Color Background
        {
            get
            {
                // Even rows get the lighter colour: RowID 0 or 2 gives #eeeeee, and RowID 1 or 3
                // gives #dddddd.
                if (RowID % 2 == 0)
                    return row1;
                return row2;
            }
        }
        [JsonIgnore]
        public int FavRowID { get; set; }
        [JsonIgnore]
        public Color FavBackground
        {
            get
            {
                if (FavRowID % 2 == 0)
                    return row1;
                return row2;
            }
        }
        public bool Fav { get; set; }
        [JsonIgnore]
        public string InvocationActual
        {
            get
            {
                // The spoken name falls back to Title when no invocation name is set, whether it
                // is null or empty.
                if (InvocationName == null || InvocationName.Length == 0)
                    return Title;
                return InvocationName;
            }
        }

        protected static Color row1 = Color.FromHex("#eeeeee");
        protected static Color row2 = Color.FromHex("#dddddd");

        /// <summary>
        /// FavRowID has a plain setter, so this method is how favourites are renumbered while still
        /// raising a change notice for FavRowID.
        /// </summary>
        public void NotifyFavRowID(int favRow)
        {
            FavRowID = favRow;
            NotifyPropertyChanged("FavRowID");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class TopActions
    {
        public List<SkillCategory> TopCategoryList;
        public List<TopAction> TopList;
        public TrulyObservableCollection<TopAction> TopFavList; 

        public TopActions(SkillCategories cat)
        {
            // Order matters: every later step reads TopList, favourites must be flagged before
            // PopulateFavActions filters on Fav, and category names are looked up in the full
            // category list before it is replaced with only the categories that have actions.
            PopulateTop10Lists();
            BuildCategoryListWithSkills(cat);
            SetupFavorites(TopList);
            PopulateFavActions();
            PopulateCategoryNames(TopList, cat);
            cat.CategoryList = TopCategoryList;
        }

        public void PopulateTop10Lists()
        {
            string s = "";

            try
            {
                // Reads the whole embedded resource as text; any failure, such as a missing
                // resource or bad JSON, is swallowed, and an empty resource is skipped, in both
                // cases leaving TopList unassigned.
                using (System.IO.StreamReader sr = new System.IO.StreamReader(typeof(RootTabPage).GetTypeInfo().Assembly.GetManifestResourceStream(GlobalSettings.DataFilePathTopActions)))
                    s = sr.ReadToEnd();

                if (s.Length > 0)
                    TopList = JsonConvert.DeserializeObject<List<TopAction>>(s);
            }
            catch (Exception)
            {
                // move on regardless
            }
        }

        public void BuildCategoryListWithSkills(SkillCategories allCategories)
        {
            int rowID = 0;
      

            TopCategoryList = new List<SkillCategory>();
            
            // This first pass resets ActionCount before counting, so calling the method again does
            // not double the counts.
            foreach (SkillCategory c in allCategories.CategoryList)
            {
                c.ActionCount = 0;
                foreach(TopAction t in TopList)
                {
                    if (t.CategoryID == c.ID)
                        c.ActionCount += 1;
                }
            }

            foreach (SkillCategory cat in allCategories.CategoryList)
            {
                // A category is added at its first matching action and the loop then breaks, so
                // each kept category appears once.
                foreach (TopAction actions in TopList)
                {
                    if (actions.CategoryID == cat.ID)
                    {
                        TopCategoryList.Add(cat);
                        break;
                    }
                }

            }

            // RowIDs are given out after sorting by title, so the shading alternates down the
            // sorted list.
            TopCategoryList.Sort((x, y) => x.Title.CompareTo(y.Title));
            // Numbering starts at 0, so the first category by title gets the lighter shade.
            foreach (SkillCategory cat in TopCategoryList)
                cat.RowID = rowID++;
        }

        public void PopulateCategoryNames(List<TopAction> list, SkillCategories Categories)
        {
            foreach (TopAction l in list)
            {
                // Names already set are kept, and an action whose CategoryID matches no category
                // keeps a null name.
                if (l.CategoryName == null)
                {
                    foreach (SkillCategory cat in Categories.CategoryList)
                    {
                        if (l.CategoryID == cat.ID)
                        {
                            l.CategoryName = cat.Title;
                            break;
                        }
                    }
                }
            }
        }

        public List<TopAction> GetTopActionsForCategory(SkillCategory cat)
        {
            int rowid = 1;
            List<TopAction> categoryToReturnList = new List<TopAction>();

            // RowIDs are handed out from 1 in TopList order before the sort by TopOrder, so they
            // follow the loaded order rather than the returned order.
            foreach (TopAction topAction in TopList)
            {
                if (topAction.CategoryID == cat.ID)
                {
                    categoryToReturnList.Add(topAction);
                    topAction.RowID = rowid++;
                }
            }

            categoryToReturnList.Sort((x, y) => x.TopOrder.CompareTo(y.TopOrder));

            return categoryToReturnList;
        }

        protected void SetupFavorites(List<TopAction> list)
        {
            string favs = Settings.FavTopActions;

            foreach (TopAction l in list)
            {
                // IDs are stored wrapped in commas, e.g. ",3,12,", and searched with a comma on
                // both sides, so ID 1 does not match inside 12.
                l.Fav = favs.IndexOf("," + l.ID.ToString() + ",") >= 0;
            }
        }

        public bool IsFavourite(string s)
        {
            return (Settings.FavTopActions.IndexOf("," + s + ",") >= 0);
        }

        public void AddToFavourites(TopAction s)
        {
            string favs = Settings.FavTopActions;

            // An empty store starts as ",7," for ID 7; otherwise the ID and one comma are
            // appended, so ",3," becomes ",3,7,", keeping a comma on both sides of every ID.
            if (favs.Length <= 0)
                favs = "," + s.ID + ",";
            else
                favs = favs + s.ID + ",";

            Settings.FavTopActions = favs;

            s.Fav = true;

            TopFavList.Add(s);

            int rowid = 0;

            // Renumbers every favourite from 0, so the new item at the end gets its shade and the
            // rest keep alternating.
            foreach (TopAction t in TopFavList)
            {
                t.NotifyFavRowID(rowid++);    
            }

        }

        public void RemoveFromFavourites(TopAction s)
        {
            string favs = Settings.FavTopActions;
            int index = favs.IndexOf("," + s.ID.ToString() + ",");
            if (index >= 0)
            {
                // Cuts the leading comma and the ID but keeps the trailing comma as the next
                // entry's leading one: removing 5 from ",3,5," gives ",3" + "," = ",3,", and
                // removing 3 from ",3," leaves ",", which is two characters or fewer and so
                // becomes empty.
                favs = favs.Substring(0, index) + favs.Substring(index + 1 + s.ID.ToString().Length);
                if (favs.Length <= 2)
                    favs = "";
                Settings.FavTopActions = favs;
            }

            // The object's Fav flag and TopFavList are updated even when the ID was not in the
            // stored string.
            s.Fav = false;
            TopFavList.Remove(s);

            int rowid = 0;

            foreach (TopAction t in TopFavList)
            {
                t.NotifyFavRowID(rowid++);
            }
        }

        public void PopulateFavActions()
        {
            List<TopAction> list = new List<TopAction>();

            foreach(TopAction t in TopList)
            {
                if (t.Fav)
                    list.Add(t);
            }

            // Favourites are shown in TopOrder, not in the order they were marked; items added
            // later through AddToFavourites go to the end until this list is built again.
            list.Sort((x, y) => x.TopOrder.CompareTo(y.TopOrder));

            TopFavList = new TrulyObservableCollection<TopAction>(list);

            int rowid = 0;

            foreach (TopAction t in TopFavList)
            {
                t.NotifyFavRowID(rowid++);
            }
        }

        public TopAction GetRandomAction()
        {
            Random rnd = new Random();

            if (TopList.Count == 0)
                return null;

            // Next's upper bound is exclusive, so the index runs from 0 to Count - 1; an empty
            // list returns null before this point.
            int rndNum = rnd.Next(0, TopList.Count);

            return TopList[rndNum];
        }

    }
}
