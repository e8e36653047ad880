/*
 * Waybill line items and their link to parcels. Position holds article data with nullable amounts,
 * and PositionParcelRelation ties a position Id to a parcel Id with a quantity.
 */
using System;
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Waybill position
    /// </summary>
    [DataContract]
    public class Position : EntityBase
    {
        [DataMember]
        public string? ArticleName { get; set; }

        [DataMember]
        public string? ArticleCode { get; set; }

        [DataMember]
        public string? ArticleBarCode { get; set; }

        [DataMember]
        public decimal? Quantity { get; set; }

        [DataMember]
        public string? Comment { get; set; }

        /// <summary>
        /// Net price, gross price and tax rate are stored separately, and nothing here computes one
        /// from another.
        /// </summary>
        [DataMember]
        public decimal? ArticlePriceNetto { get; set; }

        [DataMember]
        public decimal? ArticlePriceBrutto { get; set; }

        [DataMember]
        public decimal? ArticleTaxRate { get; set; }

        [DataMember]
        public decimal? ArticleWeight { get; set; }
    }

    /// <summary>
    /// Both Ids default to Guid.Empty when unset. The inherited IsEmpty looks only at Id and
    /// CustomAttributes, not at these references or Quantity.
    /// </summary>
    [DataContract]
    public class PositionParcelRelation : EntityBase
    {
        [DataMember]
        public Guid PositionId { get; set; } // Masterdata.Posistion

        [DataMember]
        public Guid ParcelId { get; set; } // Masterdata.Parcel

        [DataMember]
        public decimal? Quantity { get; set; }
    }
}
