using System;
using RennoRix.QRCode.Forms.CS;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace RennoRix.Forms.XAML.PanelNavigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        QRCodeListViewModel _VM;
        public Home()
        {
            InitializeComponent();

            // The view model gets this page's Navigation so its commands can open other pages.
            _VM = new QRCodeListViewModel(Navigation);
            BindingContext = _VM;

        }

        protected override void OnAppearing()
		{
            base.OnAppearing();
            try
            {
                // Runs on every appearance, including a return from another page, so the list
                // shows current codes. A failure is logged and shown, and the page stays open.
                _VM.LoadData();

            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                _ = DisplayAlert("Zoznam kódov", $"Zoznam sa nepodarilo načítať. {e.Message}", "Ok");
            }
		}

    }
}
