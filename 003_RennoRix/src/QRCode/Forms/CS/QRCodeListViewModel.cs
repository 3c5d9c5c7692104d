/*
 * Drives the home page: it lists the scanned codes from the QRCode table, opens the scanner, and
 * sends codes to the computer flagged Selected. A scan is saved first and sent only when
 * SendAfterScan is on, while tapping a listed code sends it on demand. Both paths go through
 * SendQRCode. It marks a code as sent only after ComputerClient reports success, then reloads the
 * list so the template selector can redraw it. The constructor loads nothing; LoadData fills the
 * list and refreshes the computer name.
 */
using RennoRix.GlobalSettings;
using RennoRix.Network.Client;
using RennoRix.Settings;
using RennoRix.Settings.Forms.XAML;
using Solletia.Basic.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace RennoRix.QRCode.Forms.CS
{
    /// <summary>
    /// Home: zosnímané kódy, ich odoslanie na predvolený počítač a navigácia.
    /// </summary>
    public class QRCodeListViewModel : INotifyPropertyChanged
    {
        #region Premenne
        private INavigation _navigation;
        private IQRCode _qrCodeRepository;
        private IComputer _computerRepository;
        private List<SQLite_Database.QRCode> prp_QRCodeList;
        private SQLite_Database.QRCode prp_SelectedQRCodeItem;
        private bool prp_IsRunning;
        #endregion

        #region Commands
        public ICommand AddCommand { get; private set; }
        public ICommand DeleteAllQRCodeCommand { get; private set; }
        public ICommand OpenSettingsCommand { get; private set; }
        public ICommand OpenComputerListCommand { get; private set; }
        #endregion

        public QRCodeListViewModel(INavigation u_Navigation)
        {
            _navigation = u_Navigation;
            _qrCodeRepository = new QRCode_DataSource();
            _computerRepository = new Computer_DataSource();

            AddCommand = new Command(async () => await Scan());
            DeleteAllQRCodeCommand = new Command(() =>
            {
                // Deletes every stored code, sent or not, then reloads so the bound list becomes
                // empty.
                _qrCodeRepository._DeleteALL();
                LoadData();
            });
            OpenSettingsCommand = new Command(async () => await _navigation.PushAsync(new RennoRix.Forms.XAML.PanelNavigation.Settings()));
            OpenComputerListCommand = new Command(async () => await _navigation.PushAsync(new ComputerListView()));
        }

        #region Vlastnosti
        public List<SQLite_Database.QRCode> QRCodeList
        {
            get => prp_QRCodeList;
            set { prp_QRCodeList = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Meno predvoleného počítača, na ktorý sa kódy odosielajú.
        /// </summary>
        public string Get_ComputerName => _computerRepository._Get_SelectedComputer()?.ComputerName ?? "Vyberte počítač";

        public bool IsRunning
        {
            get => prp_IsRunning;
            set { prp_IsRunning = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Ťuknutý kód sa odošle na predvolený počítač; výber sa hneď zruší.
        /// </summary>
        public SQLite_Database.QRCode SelectedQRCodeItem
        {
            get => prp_SelectedQRCodeItem;
            set
            {
                // Null does nothing, including the value that may come back once the selection is
                // cleared below.
                if (value == null)
                    return;

                // Clearing the selection lets the same code be tapped again to resend it.
                prp_SelectedQRCodeItem = null;
                OnPropertyChanged();
                // The send task is discarded, so the setter returns at once and any alert appears
                // when the send ends.
                _ = SendQRCode(value);
            }
        }
        #endregion

        public void LoadData()
        {
            // Each call replaces the list with a fresh query result, so changes made through the
            // repository show up.
            QRCodeList = _qrCodeRepository._Load();
            // The selected computer can change on the settings pages, so its name is announced
            // again on every reload.
            OnPropertyChanged(nameof(Get_ComputerName));
        }

        /// <summary>
        /// Otvorí skener; zosnímaný text uloží s časom a pri zapnutom SendAfterScan ho hneď odošle.
        /// </summary>
        private async Task Scan()
        {
            ZXingScannerPage rlc_ScannerPage = new ZXingScannerPage();
            rlc_ScannerPage.OnScanResult += (rlc_ScanResult) =>
            {
                // Stops further scan results once a code has been read.
                rlc_ScannerPage.IsScanning = false;
                // Saving, navigation and alerts are moved onto the main thread, where
                // Xamarin.Forms page work runs.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    SQLite_Database.QRCode rlc_QRCode = new SQLite_Database.QRCode { UId = rlc_ScanResult.Text, ScanTime = DateTime.Now };
                    // Saved before any send, so the code is kept even when sending fails. Insert
                    // also fills in the autoincrement Id that _Update later uses to find the row.
                    _qrCodeRepository._Save(rlc_QRCode);
                    // Pops the scanner page pushed at the end of Scan before any send is
                    // attempted.
                    await _navigation.PopAsync();
                    if (UserSettings.SendAfterScan)
                        await SendQRCode(rlc_QRCode);
                });
            };
            await _navigation.PushAsync(rlc_ScannerPage);
        }

        /// <summary>
        /// Odošle kód na predvolený počítač a po úspechu ho označí ako odoslaný; inak oznámi chybu
        /// a kód ostane neodoslaný.
        /// </summary>
        private async Task SendQRCode(SQLite_Database.QRCode u_QRCode)
        {
            // With no selected computer the code stays unsent and can be sent later by tapping it.
            SQLite_Database.Computer rlc_Computer = _computerRepository._Get_SelectedComputer();
            if (rlc_Computer == null)
            {
                await Application.Current.MainPage.DisplayAlert("Odoslanie", "Nie je vybraný predvolený počítač.", "Ok");
                return;
            }

            // IsRunning brackets only the network call. Send returns its failures as a result
            // instead of throwing, so the flag is reset after it.
            IsRunning = true;
            ExaException rlc_Result = await ComputerClient.Send(rlc_Computer, u_QRCode.UId);
            IsRunning = false;

            // A failed send leaves Sended false and the row unchanged.
            if (!rlc_Result.Result)
            {
                await Application.Current.MainPage.DisplayAlert("Odoslanie", $"Kód sa nepodarilo odoslať. {rlc_Result.Message}", "Ok");
                return;
            }

            // Updates the row by its Id, then reloads so QRCodeTemplateSelector redraws the code
            // with its sent template.
            u_QRCode.Sended = true;
            _qrCodeRepository._Update(u_QRCode);
            LoadData();
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string u_PropertyName = "")
        {
            // CallerMemberName lets each property setter raise the change for itself without
            // naming it.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(u_PropertyName));
        }
        #endregion
    }
}
