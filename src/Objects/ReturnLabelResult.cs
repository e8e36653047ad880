using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// One return label made by a CreateReturnLabel step; its own Id is the label id that
    /// GetReturnLabel takes.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{Id}: {GenerationId}")]
    public class ReturnLabelResult : BaseResult
    {
        /// <summary>
        /// Id of the CreateReturnLabel step that made this label.
        /// </summary>
        [DataMember]
        public Guid GenerationId { get; set; }

        /// <summary>
        /// Inline label as Base64; when empty the label is read from the file stored under its Id.
        /// </summary>
        [DataMember]
        public string? Base64Label { get; set; }
    }
}
