/*
 * Picks the row template for a computer: SelectedComputer when its Selected flag is true,
 * otherwise Computer, which also covers null and items of any other type.
 */
using Xamarin.Forms;

namespace RennoRix.Settings.Forms.CS
{
    /// <summary>
    /// Predvolený počítač (Selected) zobrazí šablónou SelectedComputer, ostatné šablónou Computer.
    /// </summary>
    public class ComputerTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SelectedComputer { get; set; }
        public DataTemplate Computer { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return item is SQLite_Database.Computer rlc_Computer && rlc_Computer.Selected ? SelectedComputer : Computer;
        }
    }
}
