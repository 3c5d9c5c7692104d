using Xamarin.Forms;
using Xamarin.Essentials;
using System;
using static Solletia.CrashAnalytics.AppEngine.LogEngine;

namespace RennoRix.AppEngine
{
    public class ThisDevice : IDisposable
    {
        private const string CONST_ClassName = "ThisDevice";

        private string prp_PhoneNumber;
        public string PhoneNumber
        {
            get
            {
                return prp_PhoneNumber;
            }
            set
            {
                prp_PhoneNumber = value;
            }
        }

        /// <summary>
        /// Starts empty, unlike PhoneNumber, which starts null. An empty value makes
        /// DeviceIdentifier fall back to SerialNumberSoftware.
        /// </summary>
        private string prp_SerialNumberHardware = string.Empty;
        public string SerialNumberHardware
        {
            get
            {
                return prp_SerialNumberHardware;
            }
            set
            {
                prp_SerialNumberHardware = value;
            }
        }

        public string SerialNumberSoftware
        {
            get
            {
                string wvar_SerialNumberSoftware = string.Empty;
                // The first successful read creates a GUID and stores it under
                // "SoftDeviceIdentifier", so later launches return the same 36-character value.
                // Renaming the key would give the device a new identity. If Preferences throws,
                // the value read so far, possibly empty, is returned.
                try
                {
                    // Zastújim za persistentný identifikátor.
                    wvar_SerialNumberSoftware = Preferences.Get("SoftDeviceIdentifier", "");

                    // Ak identifikátor nie je nastavený, tak vytvorím nový.
                    if (string.IsNullOrWhiteSpace(wvar_SerialNumberSoftware))
                    {
                        wvar_SerialNumberSoftware = Guid.NewGuid().ToString();
                        Preferences.Set("SoftDeviceIdentifier", wvar_SerialNumberSoftware);
                    }
                }
                catch (Exception ex)
                {
                    AnalyticsEngine.LogAnalytics(ex, $"{CONST_ClassName} - SerialNumberSoftware error: {ex.Message}.", enm_LogTraceEventNumber.Error);
                }
                return wvar_SerialNumberSoftware;
            }
        }

        public string DeviceIdentifier
        {
            get
            {
                string wvar_DeviceIdentifier = string.Empty;
                try
                {
                    wvar_DeviceIdentifier = SerialNumberHardware;
                    // A hardware serial of only whitespace counts as unset. If both sources fail,
                    // the result is empty.
                    if (string.IsNullOrWhiteSpace(wvar_DeviceIdentifier))
                        wvar_DeviceIdentifier = SerialNumberSoftware;
                }
                catch (Exception ex)
                {
                    AnalyticsEngine.LogAnalytics(ex, $"{CONST_ClassName} - DeviceIdentifier error: {ex.Message}.", enm_LogTraceEventNumber.Error);
                }
                return wvar_DeviceIdentifier;
            }
        }

        public string DeviceName
        {
            get
            {
                string wvar_DeviceName = string.Empty;
                try
                {
                    wvar_DeviceName = DeviceInfo.Name;
                    // Example: a name of "Scanner 1" with model "X100" gives "Scanner 1 [X100]". A
                    // name equal to the model is returned unchanged.
                    if (wvar_DeviceName != DeviceInfo.Model)
                        // Ak vráti rovnaký výsledok ako model, tak sa mrší:
                        wvar_DeviceName += $" [{DeviceInfo.Model}]";
                }
                catch (Exception ex)
                {
                    AnalyticsEngine.LogAnalytics(ex, $"{CONST_ClassName} - DeviceName error: {ex.Message}.", enm_LogTraceEventNumber.Error);
                }
                return wvar_DeviceName;
            }
        }

        #region IDisposable Destructor - Deštruktor
        // Flag - Detekcia duplikovaných volaní. V metóde som použil pre duplikované volania
        //        metódy Dispose().
        private bool disposedValue = false; 

        /// <summary>
        /// Bulík Dispose...
        /// </summary>
        /// <param name="disposing">
        /// true => Metóda pristupuje k existujúcim objektom a zaručí, že sa budú likvidovať korektne.
        /// false => Metóda nesmie nikdy nepristupovať k existujúcim objektom, lebo objekty sa nakonci programu
        ///          nemusia finalizovať v správnom poradí.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Only sets the flag and releases nothing, so calling Dispose more than once does no
            // harm.
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        /// <summary>
        /// Implementácia IDisposable pattern.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this); // Ak programátor použije vyslovene objekt Dispose(),
                                       // tak Finalize() nie je potrebné už volať.
        }
        #endregion
    }
}
