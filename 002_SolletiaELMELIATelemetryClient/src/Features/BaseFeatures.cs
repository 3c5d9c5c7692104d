/*
 * Holds the telemetry API client that feature classes share; derived features call
 * _TelemetryClient to post their requests, and the constructor stores whatever client it is given,
 * including null.
 */
using System;

namespace Solletia.ELMELIA.TelemetryClient.Features
{
    /// <summary>
    /// Základná trieda pre features
    /// </summary>
    public abstract class BaseFeatures
    {
        protected ELMELIATelemetryAPIClient _TelemetryClient = null;

        /// <summary>
        /// Konštruktor základnej triedy
        /// </summary>
        public BaseFeatures(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient)
        {
            try
            {
                _TelemetryClient = u_ELMELIATelemetryAPIClient;
            }
            catch (Exception ex)
            {
                Console.WriteLine("BaseFeatures error: " + ex.Message);
            }
        }
    }
}
