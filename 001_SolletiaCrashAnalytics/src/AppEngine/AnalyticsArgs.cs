using System;

namespace Solletia.CrashAnalytics.AppEngine
{
    /// <summary>
    /// App, company and device context copied into every saved record. CompanyDBGUID must be GUID
    /// text, or the company bytes are left empty.
    /// </summary>
    public class AnalyticsArgs
    {
        /// <summary>
        /// Identifikátor firemnej databázy prevedený na string z tabuľky Ksy_Companies.GUID.
        /// </summary>
        public string CompanyDBGUID { get; set; }

        /// <summary>
        /// IČO firmy.
        /// </summary>
        public string IdentificationNumber { get; set; }

        /// <summary>
        /// Názov firmy.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Mesto firmy.
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// Názov pobočky, na ktorej je firemná databáza prihlásená.
        /// </summary>
        public string BranchName { get; set; }

        /// <summary>
        /// Názov aplikácie (malé písmená) pre ktorú sú získavané analytické dáta.
        /// </summary>
        public string AppName { get; set; }

        /// <summary>
        /// Verzia aplikácie pre ktorú sú získavané analytické dáta.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Verzia API, s ktorou pracuje aplikácia, ktorej analytika je sledovaná.
        /// </summary>
        public string APIVersion { get; set; }

        /// <summary>
        /// Unikátny identifikátor zariadenia.
        /// </summary>
        public string DeviceID { get; set; }

        /// <summary>
        /// Popis zariadenia.
        /// </summary>
        public string DeviceInfo { get; set; }

        /// <summary>
        /// Popis OS, na ktorom je prevádzkovaná aplikácia.
        /// </summary>
        public string DeviceOS
        {
            // Worked out on every read and never stored. There is no setter, so the OS cannot be
            // overridden.
            get
            {
                try
                {
                    // On newer runtimes, macOS reports the Unix platform, so the MacOSX branch may
                    // never be reached.
                    OperatingSystem osInfo = Environment.OSVersion;
                    string id;
                    switch (osInfo.Platform)
                    {
                        case PlatformID.Win32NT:
                            id = "Windows";
                            break;
                        case PlatformID.Unix:
                            id = "Unix";
                            break;
                        case PlatformID.MacOSX:
                            id = "Mac OS X";
                            break;
                        default:
                            id = "Unknown";
                            break;
                    }

                    // Example: "Windows 10.0.19045.0", the platform name followed by the version
                    // number.
                    return $"{id} {osInfo.Version}";
                }
                catch
                {
                    // The getter never throws, so saving a record does not fail because of OS
                    // detection.
                    return $"Not provided";
                }
            }
        }
    }
}
