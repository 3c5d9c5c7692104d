/*
 * A page showing one computer's details: it binds to a view model built from its navigation and
 * the given ID, keeps the button grid square, and on Android passes the hardware back button to
 * the view model.
 */
using RennoRix.Settings.Forms.CS;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Settings.Forms.XAML
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComputerDetailsView : ContentPage
    {
        #region Premenne
        DetailsViewModel _DetailsViewModel;
        #endregion

        #region Konstruktor
        public ComputerDetailsView(int computerID)
        {
            InitializeComponent();

            // Each size change sets the height to the current width, so the grid stays square as
            // the page resizes.
            GridButtons.SizeChanged += (s, e) =>
            {
                GridButtons.HeightRequest = GridButtons.Width;
            };
            _DetailsViewModel = new DetailsViewModel(Navigation, computerID);
            BindingContext = _DetailsViewModel;
        }

        #endregion

        #region Override metody

        /// <summary>
        /// On Android and Windows Phone the hardware back button has been tapped.
        /// </summary>
        /// <returns>If true the button press is handled.</returns>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                // The awaited GoBack runs later on the main thread, so the override can return
                // without waiting for it.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await _DetailsViewModel.GoBack();
                });
            }
            // True marks the press as handled on every platform, so the default back navigation
            // never runs here; only Android reaches GoBack.
            return true;
        }

        #endregion
    }
}
