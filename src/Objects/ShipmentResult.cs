/*
 * Adds no members to BaseResult, and the debugger display shows only Id.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    [DebuggerDisplay("{Id}")]
    public class ShipmentResult : BaseResult
    {
    }
}
