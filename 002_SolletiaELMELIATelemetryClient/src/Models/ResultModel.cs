/*
 * Pairs a typed data payload with the ExaException describing the outcome.
 */
using Solletia.Basic.Exceptions;

namespace Solletia.ELMELIA.TelemetryClient.Models
{
    public class ResultModel<T>
    {
        public ExaException ExaException { get; set; }
        public T data { get; set; }
    }
}
