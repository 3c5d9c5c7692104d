// Stands in for the Android head's (004) platform services that RennoRix gets from DependencyService:
// ISQLiteInterface (the database file in the local application data folder) and IWifi (this
// machine's IPv4 address, as the device's Wi-Fi address).
using RennoRix.Network;
using RennoRix.SQLite_Database;
using SQLite;
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace RennoRix.Host
{
    public class SQLiteInterface : ISQLiteInterface
    {
        public SQLiteConnection GetSQLiteConnection() =>
            new SQLiteConnection(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "rennorix.db"));
    }

    public class Wifi : IWifi
    {
        /// <summary>
        /// The first IPv4 address of a working network other than loopback; "0.0.0.0" without one,
        /// as Android shows with no Wi-Fi.
        /// </summary>
        public string Get_WifiInfo() => NetworkInterface.GetAllNetworkInterfaces()
            .Where(rlc_Interface => rlc_Interface.OperationalStatus == OperationalStatus.Up && rlc_Interface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
            .SelectMany(rlc_Interface => rlc_Interface.GetIPProperties().UnicastAddresses)
            .Select(rlc_Address => rlc_Address.Address)
            .FirstOrDefault(rlc_Address => rlc_Address.AddressFamily == AddressFamily.InterNetwork)?.ToString() ?? "0.0.0.0";
    }
}
