/*
 * Declares one call that returns Wi-Fi information as a string.
 */
namespace RennoRix.Network {

    public interface IWifi {
        string Get_WifiInfo();
    }

}
