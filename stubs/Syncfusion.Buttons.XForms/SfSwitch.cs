// Stand-in for Syncfusion's SfSwitch (Syncfusion.Buttons.XForms), which no registry serves: only the
// members that RennoRix's XAML uses. The switch goes to its visual state On, Off or Indeterminate
// when IsOn changes, so the XAML's states set its SwitchSettings.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum VisualType
    {
        Default
    }

    /// <summary>
    /// The state that a DefaultSwitchSettings styles.
    /// </summary>
    public class OnState
    {
    }

    public class SwitchSettings : BindableObject
    {
    }

    public class DefaultSwitchSettings<T> : SwitchSettings
    {
        public Color ThumbBorderColor { get; set; }

        public Color ThumbColor { get; set; }

        public Color TrackBorderColor { get; set; }

        public Color TrackColor { get; set; }

        public Color BusyIndicatorColor { get; set; }
    }

    public class SfSwitch : View
    {
        public static readonly BindableProperty IsOnProperty = BindableProperty.Create(nameof(IsOn), typeof(bool?), typeof(SfSwitch), false, BindingMode.TwoWay,
            propertyChanged: (u_Bindable, u_Old, u_New) => ((SfSwitch)u_Bindable).ChangeVisualState());

        public static readonly BindableProperty SwitchSettingsProperty = BindableProperty.Create(nameof(SwitchSettings), typeof(SwitchSettings), typeof(SfSwitch));

        public bool? IsOn
        {
            get => (bool?)GetValue(IsOnProperty);
            set => SetValue(IsOnProperty, value);
        }

        public SwitchSettings SwitchSettings
        {
            get => (SwitchSettings)GetValue(SwitchSettingsProperty);
            set => SetValue(SwitchSettingsProperty, value);
        }

        public VisualType VisualType { get; set; }

        protected override void ChangeVisualState()
        {
            VisualStateManager.GoToState(this, IsOn == null ? "Indeterminate" : IsOn.Value ? "On" : "Off");
        }
    }
}
