/*
 * A page for creating or editing one user action, chosen by constructor: with no TopAction it adds
 * a new one, otherwise it fills the fields from the given action and changes it in place. Saving
 * validates the form first, then writes through root.userActions or straight onto the shared
 * object, and pops the page. The description editor shows grey placeholder text when empty, which
 * the focus handlers swap in and out and which validation rejects.
 */
using GoogleHomeActions.Data;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GoogleHomeActions
{
	public partial class EditAction : ContentPage
	{
        RootTabPage root;
        /// <summary>
        /// Null in add mode; that null is what makes Save add a new action rather than update one.
        /// </summary>
        TopAction oldAction;

        public const string DescPlaceHolder = "Description";

        public EditAction (RootTabPage _root)
		{
            InitializeComponent();

            root = _root;
            NavigationPage.SetHasNavigationBar(this, false);

            InitEditor();
        }

        public EditAction(RootTabPage _root, TopAction t)
        {
            InitializeComponent();

            root = _root;

            // LoadUI runs before InitEditor, so an existing description is kept and the
            // placeholder is only set when the action has none.
            lblTitle.Text = "Edit Action";
            oldAction = t;
            LoadUI();
     
            NavigationPage.SetHasNavigationBar(this, false);
            InitEditor();
        }

        public void LoadUI()
        {
            entryTitle.Text = oldAction.Title;
            entryInvocationName.Text = oldAction.InvocationName;
            editorDescription.Text = oldAction.Curation;
        }

        protected void Handle_BackClicked(Object sender, EventArgs e)
        {
            Navigation.PopAsync(true);
        }

        protected void Handle_SaveClicked(Object sender, EventArgs e)
        {
            if (!ValidateForm()) return;

            if (oldAction == null)
            {
                root.userActions.AddUserAction(entryTitle.Text, entryInvocationName.Text, editorDescription.Text);
            }
            else
            {
                // Edits go straight onto the shared object; Title raises PropertyChanged so lists
                // refresh, and the whole list is stored again.
                oldAction.Title = entryTitle.Text;
                oldAction.InvocationName = entryInvocationName.Text;
                oldAction.Curation = editorDescription.Text;
                Helpers.Settings.UserActions = Newtonsoft.Json.JsonConvert.SerializeObject(root.userActions.UserActionsList);
            }

            Navigation.PopAsync(true);
        }

        protected async void Handle_DeleteClicked(Object sender, EventArgs e)
        {
            if (await DisplayAlert("Your Action","Are you sure you want to Delete?", "Yes", "Cancel"))
            {
                root.userActions.RemoveUserAction(oldAction);

                Navigation.PopToRootAsync(true);
            }
        }

        public bool ValidateForm()
        {
            if (entryTitle.Text == null || entryTitle.Text.Length == 0)
            {
                DisplayAlert("Action", "Please enter a title", "OK");
                return false;
            }

            // The placeholder text itself counts as empty, so an untouched editor fails; the
            // invocation name may be left empty, and TopAction.InvocationActual then uses Title.
            if (editorDescription.Text == null || editorDescription.Text.Length == 0 || editorDescription.Text == DescPlaceHolder)
            {
                DisplayAlert("Action", "Please enter a description", "OK");
                return false;
            }

            return true;
        }

        public void InitEditor()
        {
            if (editorDescription.Text == null)
            {
                editorDescription.Text = DescPlaceHolder;
                editorDescription.TextColor = Color.Silver;
            }
        }
        
        void DescEditor_Focused(object sender, FocusEventArgs e)
        {
            // Clears the placeholder on focus so typing starts in an empty editor in the normal
            // colour.
            if (editorDescription.Text.Equals(DescPlaceHolder))
            {
                editorDescription.Text = "";
                editorDescription.TextColor = Color.Black;
            }
        }

        void DescEditor_Unfocused(object sender, FocusEventArgs e)
        {
            // Puts the placeholder back when the user leaves the editor empty.
            if (editorDescription.Text.Equals(""))
            {
                editorDescription.Text = DescPlaceHolder;
                editorDescription.TextColor = Color.Silver;
            }
        }

    }
}
