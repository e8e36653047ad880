/*
 * Serializable parcel with optional measurements, descriptive strings and dangerous-goods entries.
 * ValidSize checks that the key measurements are positive.
 */
using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    [DataContract]
    public class Package : EntityBase
    {
        [DataMember]
        public decimal? Weight { get; set; }

        [DataMember]
        public decimal? Width { get; set; }
        [DataMember]
        public decimal? Height { get; set; }
        [DataMember]
        public decimal? Length { get; set; }
        [DataMember]
        public decimal? Quantity { get; set; }
        [DataMember]
        public string? Reference { get; set; }
        [DataMember]
        public string? Type { get; set; }
        /// <summary>
        /// Parcel content
        /// </summary>
        [DataMember]
        public string? Content { get; set; }
        /// <summary>
        /// Parcel barcode
        /// </summary>
        [DataMember]
        public string? BarCode { get; set; }

        [DataMember]
        public DangerousGoods?[]? DangerousGoods { get; set; }

        /// <summary>
        /// Null values count as 0, so a missing or non-positive Weight, Height or Length fails.
        /// Width is not checked: Weight 2, Height 10, Length 30 and Width null returns true.
        /// </summary>
        public bool ValidSize()
        {
            return Weight.GetValueOrDefault() > 0 && Height.GetValueOrDefault() > 0 && Length.GetValueOrDefault() > 0;
        }
    }
}
