/*
 * Backs the settings page. Its commands push the computer list or the About page onto the
 * navigation stack, pop back, or kill the process. The SendAfterScan toggle reads and writes the
 * global user settings and raises PropertyChanged. The INavigation given to the constructor is the
 * one stack used by every navigation method. The constructor creates the commands, so they exist
 * before a view binds to them. Navigation and notification errors are written to the console and
 * not rethrown, so running a command does not throw to the caller.
 */
using RennoRix.Forms.XAML.PanelNavigation;
using RennoRix.GlobalSettings;
using RennoRix.Network.Client;
using RennoRix.Settings.Forms.XAML;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RennoRix.Forms.CS.PanelNavigation
{
    public class SettingsViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        INavigation _Navigation;
        #region Commands
        public ICommand BackCommand { get; private set; }
        public ICommand OpenComputerSettingsCommand { get; private set; }
        public ICommand OpenAboutCommand { get; private set; }
        /// <summary>
        /// Each read builds a new Command; running it kills the current process at once, without
        /// popping pages or saving anything first.
        /// </summary>
        public ICommand ExitApplicationCommand
        {
            get
            {
                return new Command(() =>
                {
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                });
            }
        }
        #endregion
        public SettingsViewModel(INavigation u_Navigation)
        {
            _Navigation = u_Navigation;
            InitializeCommands(); // Inicializácia navigačných príkazov.
        }

        /// <summary>
        /// There is no backing field: the value lives in UserSettings.SendAfterScan, so a read
        /// always reflects the global setting, and the setter notifies under the literal name.
        /// </summary>
        public bool SendAfterScan
        {
            get
            {
                return RennoRix.GlobalSettings.UserSettings.SendAfterScan;
            }
            set
            {
                RennoRix.GlobalSettings.UserSettings.SendAfterScan = value;
                OnPropertyChanged("SendAfterScan");
            }
        }
        /// <summary>
        /// iOS and Android take the same path, asking DependencyService for the platform IWifi
        /// service and returning its Get_WifiInfo text; any other platform gets a fixed message.
        /// </summary>
        public string GetIPAddress
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return DependencyService.Get<Network.IWifi>().Get_WifiInfo();
                }
                else
                if (Device.RuntimePlatform == Device.Android)
                {
                    return DependencyService.Get<Network.IWifi>().Get_WifiInfo();
                }
                return "Nepodporované.";
            }
        }
        /// <summary>
        /// Metóda inicializuje commandy navigácie.
        /// </summary>
        private void InitializeCommands()
        {
            // Tlačidlo "Späť"
            BackCommand = new Command(async () => 
            {
                try
                {
                    await GoBack();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
            });
            // This try only guards creating the Command; errors raised when the command runs are
            // caught inside OpenComputerSettings itself.
            try
            {
                OpenComputerSettingsCommand = new Command(async () => await OpenComputerSettings());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            // Tlačidlo "Detaily o aplikácii"
            try
            {
                OpenAboutCommand = new Command(async () => await OpenAbout());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Metóda otvori zoznam počítačov.
        /// </summary>
        public async Task OpenComputerSettings()
        {
            try
            {
                // Each call pushes a fresh ComputerListView instance onto the constructor's
                // navigation stack.
                await _Navigation.PushAsync(new ComputerListView());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Metóda otvori stránku "O aplikácii".
        /// </summary>
        public async Task OpenAbout()
        {
            try
            {
                await _Navigation.PushAsync(new About());
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Metóda presmeruje o stránku späť.
        /// </summary>
        public async Task GoBack()
        {
            try
            {
                // Pops the top page of the stack passed to the constructor; a failure, such as
                // nothing to pop, is only logged.
                await _Navigation.PopAsync();
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        #region INotifyPropertyChanged
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name)
        {
            try
            {
                // Copying the delegate to a local keeps the null check and the Invoke on the same
                // value, even if a handler unsubscribes between them.
                var changed = PropertyChanged;
                if (changed == null)
                    return;

                changed.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Returns true only when the new value differed and was stored. For example, with the
        /// field at 5, passing 5 returns false and raises nothing, while passing 6 stores 6, raises
        /// PropertyChanged for the caller's name and returns true. Any exception is swallowed and
        /// yields false.
        /// </summary>
        public bool SetProperty<T>(ref T urf_Property, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = "")
        {
            // Parameter urf_Property predstavuje premennú alebo každú vlastnosť daného typu.
            // Parmeter value je hodnota premennej alebo každej vlastnosti daného typu.
            // Parameter propertyName predstavuje už konkrétne meno vlastnosti, priradené cez CallerMemberName.
            try
            {
                if (!EqualityComparer<T>.Default.Equals(urf_Property, value))
                {
                    urf_Property = value;
                    // The name comes from CallerMemberName unless passed explicitly; a blank name
                    // skips notification, but the value is still stored and true returned.
                    if (!String.IsNullOrWhiteSpace(propertyName))
                        OnPropertyChanged(propertyName);
                    
                    return true;
                }
            }
            catch(Exception)
            {
            }
            return false;
        }
        #endregion
    }
}
