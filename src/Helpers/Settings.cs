/*
 * Gives the app typed, static access to values kept in the platform settings store through the
 * Plugin.Settings CrossSettings.Current instance. Each property pairs a fixed key with a default:
 * reading returns the stored value, or the default when nothing is stored, and writing adds or
 * replaces the value under that key. Values persist between runs, and nothing is cached here, so
 * each get goes to the store.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace GoogleHomeActions.Helpers
{
    public static class Settings
    {
        private const string CurrentActionsKey = "CurrentActions";
        private static readonly string CurrentActionsDefault = string.Empty;

        private const string AdvertsRemovedKey = "AdvertsRemoved";
        private static readonly bool AdvertsRemovedDefault = false;

        /// <summary>
        /// The stored key is TopFavActions, not the property name; changing any key constant would
        /// leave values already saved under the old key unread.
        /// </summary>
        private const string FavTopActionsKey = "TopFavActions";
        private static readonly string FavTopActionsDefault = string.Empty;

        private const string AdvertShownKey = "AdvertShown";
        private static readonly bool AdvertShownDefault = false;

        private const string WakeWordKey = "WakeWord";
        private static readonly string WakeWordDefault = "OK Google";

        private const string UserActionsKey = "UserActions";
        private static readonly string UserActionsDefault = string.Empty;


        #region Setting Constants

        private static ISettings AppSettings
        {
            get
            {
                return CrossSettings.Current;
            }
        }

        public static string CurrentActions
        {
            get
            {
                return AppSettings.GetValueOrDefault(CurrentActionsKey, CurrentActionsDefault);
            }

            set
            {
                AppSettings.AddOrUpdateValue(CurrentActionsKey, value);
            }
        }

        /// <summary>
        /// Holds the user's actions as a JSON array of TopAction, written whole on each change.
        /// </summary>
        public static string UserActions
        {
            get
            {
                return AppSettings.GetValueOrDefault(UserActionsKey, UserActionsDefault);
            }

            set
            {
                AppSettings.AddOrUpdateValue(UserActionsKey, value);
            }
        }

        public static string WakeWord
        {
            get
            {
                return AppSettings.GetValueOrDefault(WakeWordKey, WakeWordDefault);
            }

            set
            {
                AppSettings.AddOrUpdateValue(WakeWordKey, value);
            }
        }


        public static bool AdvertsRemoved
        {
            get
            {
                return AppSettings.GetValueOrDefault(AdvertsRemovedKey, AdvertsRemovedDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AdvertsRemovedKey, value);
            }
        }

        /// <summary>
        /// Holds favourite IDs as a comma-wrapped list such as ",3,12,", or an empty string when
        /// there are none; TopActions builds and parses this format.
        /// </summary>
        public static string FavTopActions
        {
            get
            {
                return AppSettings.GetValueOrDefault(FavTopActionsKey, FavTopActionsDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(FavTopActionsKey, value);
            }
        }

        public static bool AdvertShown
        {
            get
            {
                return AppSettings.GetValueOrDefault(AdvertShownKey, AdvertShownDefault);
            }
            set
            {
                AppSettings.AddOrUpdateValue(AdvertShownKey, value);
            }
        }


        #endregion
    }
}
