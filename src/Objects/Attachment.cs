using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// A document attached to a shipment.
    /// </summary>
    [DataContract]
    public class Attachment : EntityBase
    {
    }
}
