using NormeTor.API.Objects;
using System;

namespace NormeTor.API.Exceptions
{
    /// <summary>
    /// A logic exception. In most cases this requires a manual fix.
    /// </summary>
    public class LogicException : ApiException
    {
        public LogicException(ExceptionCode code, string message) : base(code, message)
        {
            
        }
        /// <summary>
        /// Used by the Sync helpers so a caller can see the transaction, the request sent and the
        /// failing response. With the shorter constructor, these stay at Guid.Empty and null.
        /// </summary>
        public LogicException(ExceptionCode code, string message, Guid tid, EntityBase req, BaseResult resp) : this(code, message)
        {
            TransactionId = tid;
            Request = req;
            Response = resp;
        }

        /// <summary>
        /// Transaction Id.
        /// </summary>
        public Guid TransactionId { get; }

        /// <summary>
        /// Associated Request.
        /// </summary>
        public EntityBase Request { get; }

        /// <summary>
        /// Response.
        /// </summary>
        public BaseResult Response { get; }
    }
}
