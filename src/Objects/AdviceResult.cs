/*
 * Result type that adds an advice number string to the Id and other members inherited from
 * BaseResult.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}: {Number}")]
    public class AdviceResult : BaseResult
    {
        /// <summary>
        /// Advice number
        /// </summary>
        [DataMember]
        public string? Number { get; set; }
    }
}
