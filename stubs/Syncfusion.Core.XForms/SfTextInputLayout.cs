// Stand-in for Syncfusion's SfTextInputLayout (Syncfusion.Core.XForms), which no registry serves: a
// ContentView holding its input view as Content, with only the members that RennoRix's XAML sets.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType
    {
        Outlined
    }

    public class SfTextInputLayout : ContentView
    {
        /// <summary>
        /// The text that names the input view.
        /// </summary>
        public string Hint { get; set; }

        public Color FocusedColor { get; set; }

        public Color UnfocusedColor { get; set; }

        public Color ContainerBackgroundColor { get; set; }

        public ContainerType ContainerType { get; set; }
    }
}
