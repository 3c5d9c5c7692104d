namespace Solletia.ELMELIA.TelemetryClient.Features
{
    /// <summary>
    /// Feature na prácu s telemetriou
    /// </summary>
    public class Telemetry : BaseFeatures
    {
        public Telemetry(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient) : base(u_ELMELIATelemetryAPIClient)
        {
        }
    }
}
