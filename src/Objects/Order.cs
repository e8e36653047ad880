using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Order sent to the shipment and advice calls; it carries the shipment data as it is.
    /// </summary>
    [DataContract]
    public class Order : Shipment
    {
    }
}
