using System;
using System.Runtime.Serialization;
using NormeTor.API.Validation;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Receiver-side and party address; length bounds apply to the string length, and Phone and
    /// Email are optional.
    /// </summary>
    [DataContract]
    public class Address : EntityBase
    {
        [DataMember]
        public string? Company { get; set; }
        /// <summary>
        /// Firstname and Lastname
        /// </summary>
        [Required(min: 2, max: 1024)]
        [DataMember]
        public string? Name { get; set; }
        /// <summary>
        /// Post number or Zipcode
        /// </summary>
        [Required(min: 2, max: 16)]
        [DataMember]
        public string? Post { get; set; }
        /// <summary>
        /// City and Street need at least one character; Name and Post need two.
        /// </summary>
        [Required(min: 1, max: 1024)]
        [DataMember]
        public string? City { get; set; }
        [Required(min: 1, max: 1024)]
        [DataMember]
        public string? Street { get; set; }
        /// <summary>
        /// 2 letter identifier in format ISO
        /// </summary>
        [Required(min: 2, max: 2)]
        [DataMember]
        public string? CountryCode { get; set; }
        /// <summary>
        /// Local phone number,
        /// to get international phone number concatenate with country code phone code
        /// </summary>
        [Required(min: 9, max: 16, required: false)]
        [DataMember]
        public string? Phone { get; set; }
        /// <summary>
        /// TIN number
        /// </summary>
        [DataMember]
        public string? TaxNumber { get; set; }
        /// <summary>
        /// Reference
        /// </summary>
        [DataMember]
        public string? Reference { get; set; }
        /// <summary>
        /// E-mail
        /// </summary>
        [Required(min: 5, max: 1024, pattern: @"^[\w!#$%&'*+\-/=?\^_`{|}~]+(\.[\w!#$%&'*+\-/=?\^_`{|}~]+)*@((([\-\w]+\.)+[a-zA-Z]{2,16})|(([0-9]{1,3}\.){3}[0-9]{1,3}))$", required: false)]
        [DataMember]
        public string? Email { get; set; }

        /// <summary>
        /// Empty only when the base is empty and all five required fields are null or empty;
        /// Company, Phone, Email and the other optional fields are ignored.
        /// </summary>
        public override bool IsEmpty => base.IsEmpty &&
                                        String.IsNullOrEmpty(Name) && String.IsNullOrEmpty(Post) &&
                                        String.IsNullOrEmpty(City) && String.IsNullOrEmpty(Street) &&
                                        String.IsNullOrEmpty(CountryCode);
    }
}
