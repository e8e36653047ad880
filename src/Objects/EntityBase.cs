/*
 * Base for serializable entities: an Id plus optional custom attributes.
 */
using System;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    public class EntityBase
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public CustomAttribute[]? CustomAttributes { get; set; }

        /// <summary>
        /// Empty only when Id is Guid.Empty and CustomAttributes is null or has no items.
        /// Subclasses extend this check with their own fields.
        /// </summary>
        public virtual bool IsEmpty => Id == Guid.Empty &&
                                       (CustomAttributes == null || CustomAttributes.Length == 0);
    }
}
