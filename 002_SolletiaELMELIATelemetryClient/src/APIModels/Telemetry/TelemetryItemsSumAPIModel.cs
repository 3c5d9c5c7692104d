/*
 * One summed telemetry group: its key, optional text and the integer total.
 */
namespace Solletia.ELMELIA.TelemetryClient.APIModels.Telemetry
{
    public class TelemetryItemsSumAPIModel
    {
        public string ValueGroupBy { get; set; }
        public string? ValueStr { get; set; }
        public int Summary { get; set; }
    }
}
