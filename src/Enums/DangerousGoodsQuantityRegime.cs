using System.Runtime.Serialization;

namespace NormeTor.API.Enums;

/// <summary>
/// The regime to be applied for processing
/// </summary>
[DataContract]
public enum DangerousGoodsQuantityRegime
{
    /// <summary>
    /// This regime generally applies to packages with larger quantities of dangerous goods. Packages prepared under this regime must comply with all applicable regulations for the configuration being applied.
    /// </summary>
    [EnumMember]
    FullyRegulated = 0,
    
    /// <summary>
    /// This regime applies only to the following configurations: ADR road and IATA Cargo designated areas.
    /// </summary>
    [EnumMember]
    LimitedQuantity = 10,
    
    /// <summary>
    /// This regime generally applies to packages with small quantities of dangerous goods. Packages prepared under this regime must comply with the limitations specified within the applicable regulations.
    /// </summary>
    [EnumMember]
    ExceptedQuantity = 20,
    
    /// <summary>
    /// This option is enabled only for the "None" configuration.
    /// </summary>
    [EnumMember]
    OtherExemption = 999
}
