/*
 * Base for the computer view models. It holds the navigation, repository, validator and the
 * Computer being edited, and exposes that entity's fields as bindable properties. Derived classes
 * assign these fields in their constructors. ComputerName, IPAddress, Port and Selected read
 * _computer directly, so _computer must be set before they are read. Their setters write into the
 * entity without raising PropertyChanged, so validation and saving see exactly what was typed.
 */
using RennoRix.SQLite_Database;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RennoRix.Settings.Forms.CS
{
    /// <summary>
    /// Spoločný základ view modelov počítačov: ComputerName, IPAddress, Port a Selected upravujú
    /// _computer, ktorý viaže ComputerView.
    /// </summary>
    public class BaseComputerView : INotifyPropertyChanged
    {
        #region Premenne
        protected INavigation _navigation;
        protected Computer _computer;
        protected ComputerValidation _computerValidation;
        protected IComputer _computerRepository;
        private ObservableCollection<Computer> prp_ComputerList;
        #endregion

        #region Vlastnosti
        public ObservableCollection<Computer> ComputerList
        {
            get => prp_ComputerList;
            set { prp_ComputerList = value; OnPropertyChanged(); }
        }

        public string ComputerName
        {
            get => _computer.ComputerName;
            set => _computer.ComputerName = value;
        }

        public string IPAddress
        {
            get => _computer.IPAddress;
            set => _computer.IPAddress = value;
        }

        /// <summary>
        /// Port ako text z poľa; text, ktorý nie je číslo, dáva 0, ktorú validácia odmietne.
        /// </summary>
        public string Port
        {
            // A port of 0 shows as an empty field rather than 0.
            get => _computer.Port == 0 ? string.Empty : _computer.Port.ToString(CultureInfo.InvariantCulture);
            // 8080 gives 8080. Empty text, -1 (signs are not allowed), abc, or a number too large
            // for int gives 0. 70000 is stored as typed and left for validation to reject.
            set => _computer.Port = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out int rlc_Port) ? rlc_Port : 0;
        }

        public bool Selected
        {
            get => _computer.Selected;
            set => _computer.Selected = value;
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string u_PropertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(u_PropertyName));
        }
        #endregion
    }
}
