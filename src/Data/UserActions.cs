/*
 * Keeps the user's own actions as TopAction objects in an observable collection, loaded from and
 * saved back to a JSON string in Settings.UserActions. Each add or remove stores the whole list
 * again, and RowID is renumbered from 1 for row shading; RowID is JsonIgnore, so it is never saved
 * and is rebuilt on every load.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using GoogleHomeActions.Helpers;

namespace GoogleHomeActions.Data
{
    public class UserActions
    {
        public TrulyObservableCollection<TopAction> UserActionsList;

        public UserActions()
        {
            PopulateUserActions();
        }

        public void PopulateUserActions()
        {
            string s = "";

            try
            {
                s = Settings.UserActions;

                // An empty stored string, or any exception while parsing, gives an empty
                // collection instead of a loaded one.
                if (s.Length > 0)
                {
                    List<TopAction> list = JsonConvert.DeserializeObject<List<TopAction>>(s);
                    UserActionsList = new TrulyObservableCollection<TopAction>(list);
                }
                else
                {
                    UserActionsList = new TrulyObservableCollection<TopAction>();
                }

            }
            catch (Exception)
            {
                UserActionsList = new TrulyObservableCollection<TopAction>();
            }

            PopulateRowID();
        }

        public int GetNewID()
        {
            int count = 0;

            // A new ID is one more than the largest in use, so an empty list gives 1 and IDs 2 and
            // 5 give 6.
            foreach (TopAction a in UserActionsList)
            {
                if (a.ID > count)
                    count = a.ID;
            }

            return count + 1;
        }

        public void PopulateRowID()
        {
            int rowid = 1;

            foreach (TopAction a in UserActionsList)
                a.RowID = rowid++;
        }

        public void AddUserAction(string title, string invocation, string description)
        {
            TopAction topAction = new TopAction();
            topAction.Title = title;
            topAction.InvocationName = invocation;
            topAction.Curation = description;
            topAction.ID = GetNewID();
            UserActionsList.Add(topAction);

            PopulateRowID();

            Settings.UserActions = JsonConvert.SerializeObject(UserActionsList);
        }

        public void RemoveUserAction(TopAction t)
        {
            UserActionsList.Remove(t);

            Settings.UserActions = JsonConvert.SerializeObject(UserActionsList);

            PopulateRowID();
        }
    }
}
