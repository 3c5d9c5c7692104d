/*
 * Builds one instance of each of five feature objects and exposes them as settable properties. All
 * five are given the client passed to the constructor, which in turn creates this object for
 * itself. Errors during construction are written to the console and swallowed, so the object is
 * still returned and some feature properties may be null.
 */
using System;
using Solletia.ELMELIA.TelemetryClient.Features;

namespace Solletia.ELMELIA.TelemetryClient
{
    /// <summary>
    /// Groups the feature objects (User, Info, Telemetry, CrashAnalytics, DashboardData), all
    /// sharing one ELMELIATelemetryAPIClient, so they share its HttpClient and JWTToken.
    /// </summary>
    public class API
    {

        private User prp_User;
        private Info prp_Info;
        private Telemetry prp_Telemetry;
        private CrashAnalytics prp_CrashAnalytics;
        private DashboardData prp_DashboardData;

        private ELMELIATelemetryAPIClient _ELMELIATelemetryAPIClient = null;

        /// <summary>
        /// The client is stored before InitFeatures runs because every feature constructor reads it
        /// from that field.
        /// </summary>
        public API(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient)
        {
            try
            {
                _ELMELIATelemetryAPIClient = u_ELMELIATelemetryAPIClient;
                InitFeatures();
            }
            catch (Exception ex)
            {
                Console.WriteLine("APIFeatures error: " + ex.Message);
            }
        }

        public User User { get => prp_User; set => prp_User = value; }
        public Info Info { get => prp_Info; set => prp_Info = value; }
        public Telemetry Telemetry { get => prp_Telemetry; set => prp_Telemetry = value; }
        public CrashAnalytics CrashAnalytics { get => prp_CrashAnalytics; set => prp_CrashAnalytics = value; }
        public DashboardData DashboardData { get => prp_DashboardData; set => prp_DashboardData = value; }

        /// <summary>
        /// Features are created in the listed order, so if one constructor throws, that feature and
        /// all later ones stay null while the earlier ones remain set.
        /// </summary>
        private void InitFeatures()
        {
            try
            {
                prp_User = new User(_ELMELIATelemetryAPIClient);
                prp_Info = new Info(_ELMELIATelemetryAPIClient);
                prp_Telemetry = new Telemetry(_ELMELIATelemetryAPIClient);
                prp_CrashAnalytics = new CrashAnalytics(_ELMELIATelemetryAPIClient);
                prp_DashboardData = new DashboardData(_ELMELIATelemetryAPIClient);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
