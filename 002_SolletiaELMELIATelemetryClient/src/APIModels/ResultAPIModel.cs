using Solletia.Basic.Exceptions;

namespace Solletia.ELMELIA.TelemetryClient.APIModels
{
    /// <summary>
    /// The service's answer: result, its description and the payload.
    /// </summary>
    public class ResultAPIModel<T>
    {
        public bool result { get; set; }
        public string description { get; set; }
        public T data { get; set; }

        /// <summary>
        /// Takes the outcome and message of a call that brought no answer.
        /// </summary>
        public void FromExaException(ExaException u_ExaException)
        {
            result = u_ExaException.Result;
            description = u_ExaException.Message;
        }
    }
}
