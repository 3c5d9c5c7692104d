using RennoRix.AppEngine;
using RennoRix.Forms.Themes;
using RennoRix.Forms.XAML.PanelNavigation;
using Solletia.CrashAnalytics.AppEngine;
using Xamarin.Forms;

namespace RennoRix
{
    /// <summary>
    /// Štart aplikácie, ktorý načíta Android head: analytika, téma a Home.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Verzia, ako ju ukazuje stránka "O aplikácii".
        /// </summary>
        private const string CONST_Version = "4.9";

        public App()
        {
            // Engine vzniká skôr, než sa číta ThisDevice, ktorý cez neho loguje svoje chyby.
            AnalyticsArgs rlc_AnalyticsArgs = new AnalyticsArgs { AppName = "rennorix", Version = CONST_Version };
            new LogEngine(rlc_AnalyticsArgs);
            using (ThisDevice rlc_ThisDevice = new ThisDevice())
            {
                rlc_AnalyticsArgs.DeviceID = rlc_ThisDevice.DeviceIdentifier;
                rlc_AnalyticsArgs.DeviceInfo = rlc_ThisDevice.DeviceName;
            }

            Resources.MergedDictionaries.Add(RequestedTheme == OSAppTheme.Dark ? new DarkTheme() : new LightTheme());

            MainPage = new NavigationPage(new Home());
        }
    }
}
