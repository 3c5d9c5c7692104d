namespace Solletia.ELMELIA.TelemetryClient.Features
{
    /// <summary>
    /// Feature na informácie o službe
    /// </summary>
    public class Info : BaseFeatures
    {
        public Info(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient) : base(u_ELMELIATelemetryAPIClient)
        {
        }
    }
}
