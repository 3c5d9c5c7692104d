using Xamarin.Essentials;

namespace RennoRix.GlobalSettings
{
    /// <summary>
    /// Používateľské nastavenia, uchované v Preferences medzi spusteniami.
    /// </summary>
    public static class UserSettings
    {
        /// <summary>
        /// Bloček odoslať ihneď po zosnímaní.
        /// </summary>
        public static bool SendAfterScan
        {
            get => Preferences.Get("SendAfterScan", false);
            set => Preferences.Set("SendAfterScan", value);
        }
    }
}
