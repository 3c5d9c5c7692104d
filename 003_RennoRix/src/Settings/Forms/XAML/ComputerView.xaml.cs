/*
 * Code-behind for a Xamarin.Forms content view whose layout comes from XAML compiled at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RennoRix.Settings.Forms.XAML
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ComputerView : ContentView
    {
        public ComputerView()
        {
            // Builds the elements declared in XAML, so it must run before any named element is
            // used.
            InitializeComponent();
        }
    }
}
