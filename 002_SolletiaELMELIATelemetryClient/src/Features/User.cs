namespace Solletia.ELMELIA.TelemetryClient.Features
{
    /// <summary>
    /// Feature na prácu s používateľmi
    /// </summary>
    public class User : BaseFeatures
    {
        public User(ELMELIATelemetryAPIClient u_ELMELIATelemetryAPIClient) : base(u_ELMELIATelemetryAPIClient)
        {
        }
    }
}
