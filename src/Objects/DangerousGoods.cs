using System.Runtime.Serialization;
using NormeTor.API.Enums;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Dangerous goods declaration for a shipment or parcel. All fields are optional and nullable;
    /// which ones a carrier needs depends on the regulation and regime.
    /// </summary>
    [DataContract]
    public class DangerousGoods : EntityBase
    {
        /// <summary>
        /// Regulation
        /// </summary>
        [DataMember]
        public DangerousGoodsRegulation? Regulation { get; set; }

        /// <summary>
        /// UN number
        /// </summary>
        [DataMember]
        public string? UNNumber { get; set; }

        /// <summary>
        /// The name of the substance ex: PETROL
        /// </summary>
        [DataMember]
        public string? ShippingName { get; set; }

        /// <summary>
        /// Technical name ex: PETROLEUM PRODUCT, AIRCRAFT
        /// </summary>
        [DataMember]
        public string? TechnicalName { get; set; }

        /// <summary>
        /// free text ex. TOXIC, FLAMMABLE
        /// </summary>
        [DataMember]
        public string? Description { get; set; }

        /// <summary>
        /// Hazard Class code ex: 3
        /// </summary>
        [DataMember]
        public string? HazardClass { get; set; }

        /// <summary>
        /// ADR specific. Classification code ex: F1
        /// </summary>
        [DataMember]
        public string? ClassificationCode { get; set; }
        /// <summary>
        /// A comma delimited set of labels ex: 3,6.1,8
        /// </summary>
        [DataMember]
        public string? Labels { get; set; }

        /// <summary>
        /// Packing group code ex: II
        /// </summary>
        [DataMember]
        public string? PackingGroup { get; set; }

        /// <summary>
        /// ADR specific. Restriction tunnel code ex: (D/E)
        /// </summary>
        [DataMember]
        public string? TunnelRestrictionCode { get; set; }

        /// <summary>
        /// Transport category. (0-4)
        /// </summary>
        [DataMember]
        public string? TransportCategory { get; set; }

        /// <summary>
        /// EMS specific. Package type code ex: P
        /// </summary>
        [DataMember]
        public string? PackageType { get; set; }

        /// <summary>
        /// EMS specific. Number of packages ex: 1
        /// </summary>
        [DataMember]
        public int? PackageCount { get; set; }

        /// <summary>
        /// EMS specific. Quantity of goods in package ex: 2
        /// </summary>
        [DataMember]
        public decimal? Quantity { get; set; }

        /// <summary>
        /// EMS specific. Measurement unit of Quantity ex: L
        /// </summary>
        [DataMember]
        public string? QuantityUnit { get; set; }
        /// <summary>
        /// Gross includes packaging, net is the goods alone; no unit field is given for either.
        /// </summary>
        [DataMember]
        public decimal? GrossWeight { get; set; }
        [DataMember]
        public decimal? NetWeight { get; set; }
        /// <summary>
        /// EMS specific. Volume of the goods
        /// </summary>
        [DataMember]
        public decimal? Volume { get; set; }

        /// <summary>
        /// EMS specific. Measurement unit of Volume ex: M3
        /// </summary>
        [DataMember]
        public string? VolumeUnit { get; set; }

        /// <summary>
        /// Net explosive mass
        /// </summary>
        [DataMember]
        public decimal? NetExplosiveMass { get; set; }

        /// <summary>
        /// Exception regime (LQ7, LQ10, LQ28, EQ), otherwise expect ADR regime
        /// </summary>
        [DataMember]
        public DangerousGoodsQuantityRegime? QuantityRegime { get; set; }

        /// <summary>
        /// Exemption basis (e.g. 2.2.1.1.7) if QuantityRegime is set to null/None.
        /// <a href="https://www.pacsystems.com/learning-center/knowledge-base/dangerous-goods-exceptions/">See more</a>
        /// </summary>
        [DataMember]
        public string? ExemptionBasis { get; set; }

        /// <summary>
        /// EMS specific. Environmental hazard flag
        /// </summary>
        [DataMember]
        public bool? EnvironmentallyHazardous { get; set; }

        /// <summary>
        /// EMS specific. Waste flag
        /// </summary>
        [DataMember]
        public bool? Waste { get; set; }

        /// <summary>
        /// In case of Waste=true EMS requires additional Waste Code, otherwise leave this field blank
        /// </summary>
        [DataMember]
        public string? WasteCode { get; set; }

        /// <summary>
        /// EMS specific. Packing instruction code
        /// </summary>
        [DataMember]
        public string? PackingInstruction { get; set; }

        /// <summary>
        /// Chemical record identifier
        /// </summary>
        [DataMember]
        public string? ChemicalRecordIdentifier { get; set; }

        /// <summary>
        /// ADR specific. Transport document card number
        /// </summary>
        [DataMember]
        public string? Tremcard { get; set; }
    }
}
