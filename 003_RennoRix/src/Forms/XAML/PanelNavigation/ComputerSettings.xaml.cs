/*
 * Xamarin.Forms settings page that binds a new SettingsListViewModel, given its navigation, each
 * time it appears.
 */
using RennoRix.Forms.CS.PanelNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Forms.XAML.PanelNavigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComputerSettings : ContentPage
    {
        public ComputerSettings()
        {
            InitializeComponent();
        }


        protected override void OnAppearing()
        {
            // Runs on every appearance, so any earlier view model state is discarded.
            BindingContext = new SettingsListViewModel(Navigation);
        }
    }
}
