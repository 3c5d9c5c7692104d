// Stand-in for the maker's base library Solletia.Basic, which can't be had: only the members that
// the project calls.
using System;

namespace Solletia.Basic.Exceptions
{
    /// <summary>
    /// The outcome of a call: Result tells success, Message the failure.
    /// </summary>
    public class ExaException : Exception
    {
        public ExaException(string u_Message = null, Exception u_Inner = null) : base(u_Message, u_Inner) { }

        /// <summary>
        /// A result not yet successful; the caller sets Result = true on success.
        /// </summary>
        public bool Result { get; set; }

        public static ExaException GetDefault() => new ExaException();

        public static ExaException Get(string u_Message) => new ExaException(u_Message);

        public static ExaException Get(string u_Message, Exception u_Inner) => new ExaException(u_Message, u_Inner);
    }
}
