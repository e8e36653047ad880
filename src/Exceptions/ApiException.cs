using System;

namespace NormeTor.API.Exceptions
{
    /// <summary>
    /// A remote API Exception.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// Instantiate a new exception
        /// </summary>
        /// <param name="code">Error code</param>
        /// <param name="message">Details</param>
        public ApiException(ExceptionCode code, string message) : base(message)
        {
            // Code is fixed at construction, so handlers can branch on it as well as on the
            // exception type.
            Code = code;
        }

        /// <summary>
        /// Error code.
        /// </summary>
        public ExceptionCode Code { get; }
    }
}
