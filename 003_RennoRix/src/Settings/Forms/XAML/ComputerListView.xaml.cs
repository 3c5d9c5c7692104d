/*
 * Shows a computer list on a Xamarin.Forms page bound to a view model that receives the page's
 * navigation. Data reloads each time the page appears, and failures go to the console and an
 * alert. The view model handles the back button.
 */
using RennoRix.Settings.Forms.CS;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Settings.Forms.XAML
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComputerListView : ContentPage
    {
        ComputerListViewModel _ComputerListViewModel;
        public ComputerListView ()
		{
			InitializeComponent ();
            _ComputerListViewModel = new ComputerListViewModel(Navigation);
            this.BindingContext = _ComputerListViewModel;

        }

        protected override void OnAppearing()
        {            
            base.OnAppearing();
            try
            {
                _ComputerListViewModel.LoadData();
            }
            catch (Exception x)
            {
                Console.WriteLine(x.Message);
                // The alert task is discarded because the void OnAppearing cannot await it.
                _ = DisplayAlert("Zoznam počítačov", $"Zoznam sa nepodarilo načítať. {x.Message}", "Ok");
            }
        }

        /// <summary>
        /// Poçúva event keď je zariadenie push-te tlačítko späť na Anroid zariadeniach
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                Device.BeginInvokeOnMainThread(async () =>
                     await _ComputerListViewModel.GoBack());
            }
            // Returning true cancels default back navigation on every platform, so outside Android
            // the button does nothing.
            return true;
        }
    }
}
