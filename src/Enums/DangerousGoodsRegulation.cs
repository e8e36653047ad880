using System.Runtime.Serialization;

namespace NormeTor.API.Enums;

/// <summary>
/// A configuration which has predefined acceptance criteria for transport of different dangerous goods and is unique per mode of transport.
/// </summary>
[DataContract]
public enum DangerousGoodsRegulation
{
    /// <summary>
    /// Road Transport
    /// </summary>
    [EnumMember]
    ADR = 10,
    
    /// <summary>
    /// Air Transport - Cargo Flights
    /// </summary>
    [EnumMember]
    IATA = 20,
    
    /// <summary>
    /// Sea Transport
    /// </summary>
    [EnumMember]
    IMDG = 30,
    
    /// <summary>
    /// Air Transport - Passenger Flights
    /// </summary>
    [EnumMember]
    DOT = 40,
    
    /// <summary>
    /// No preselected configuration
    /// </summary>
    [EnumMember]
    Other = 999
}
