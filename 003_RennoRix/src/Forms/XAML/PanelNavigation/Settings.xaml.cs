/*
 * Shows a settings page bound to a view model that holds the page's Navigation, and sends Android
 * back presses to that view model.
 */
using System;
using RennoRix.Forms.CS.PanelNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Forms.XAML.PanelNavigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Settings : ContentPage
    {

        private SettingsViewModel _SettingsViewModel;


        public Settings()
        {
            InitializeComponent();

            _SettingsViewModel = new SettingsViewModel(Navigation);

            BindingContext = _SettingsViewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _SettingsViewModel.GoBack();
                });
            }

            // Returning true always blocks the default back navigation, so on Android leaving the
            // page depends on GoBack.
            return true;
        }
    }
}
