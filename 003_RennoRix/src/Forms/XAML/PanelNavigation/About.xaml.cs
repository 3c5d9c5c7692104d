/*
 * Code-behind for a Xamarin.Forms page that binds to an AboutViewModel built from its Navigation,
 * and on Android hands the back button to the view model's GoBack.
 */
using RennoRix.Forms.CS.PanelNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Forms.XAML.PanelNavigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class About : ContentPage
    {
        private AboutViewModel _AboutViewModel;

        public About()
        {
            InitializeComponent();
            _AboutViewModel = new AboutViewModel(Navigation);
            BindingContext = _AboutViewModel;
        }

        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () => await _AboutViewModel.GoBack());
            }

            // Returning true marks every back press handled, so the default pop never runs; off
            // Android the press does nothing.
            return true;
        }
    }
}
