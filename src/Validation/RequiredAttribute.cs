/*
 * Validation attribute for properties, allowed several times on one property. It records whether a
 * value is required, plus optional decimal Min and Max bounds and a regex pattern.
 */
using System;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace NormeTor.API.Validation
{
    [DataContract]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class RequiredAttribute : Attribute
    {
        public RequiredAttribute() : this(true) { }
        public RequiredAttribute(bool required)
        {
            Required = required;
        }

        /// <summary>
        /// Sets a single bound: when max is true it sets Max, otherwise Min. For example, (16f,
        /// true) gives Max 16 and leaves Min null.
        /// </summary>
        public RequiredAttribute(float val, bool max, bool required = true)
        {
            if (max)
            {
                Max = (decimal)val;
            } else
            {
                Min = (decimal)val;
            }
            Required = required;
        }

        /// <summary>
        /// The float arguments are cast to decimal, so Address's (min: 2, max: 2) on CountryCode
        /// gives Min 2 and Max 2.
        /// </summary>
        public RequiredAttribute(float min, float max, bool required = true)
        {
            Min = (decimal)min;
            Max = (decimal)max;
            Required = required;
        }

        /// <summary>
        /// The pattern is compiled into a Regex here, so an invalid pattern throws when the
        /// attribute instance is created.
        /// </summary>
        public RequiredAttribute(float min, float max, string pattern, bool required = true)
        {
            Min = (decimal)min;
            Max = (decimal)max;
            Pattern = new Regex(pattern, RegexOptions.Compiled);
            Required = required;
        }

        [DataMember]
        public decimal? Min { get; set; }
        [DataMember]
        public decimal? Max { get; set; }
        [DataMember]
        public Regex Pattern { get; set; }
        /// <summary>
        /// Unlike the bounds and pattern, Required has no DataMember, so it is left out of the data
        /// contract.
        /// </summary>
        public bool Required { get; set; }
        [DataMember]
        public bool ElementRequirement { get; set; }
    }
}
