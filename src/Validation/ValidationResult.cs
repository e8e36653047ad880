/*
 * Immutable record of one validation outcome: the parent name, property, requirement, value
 * checked, result and optional extra text. ToString formats these for messages.
 */
using System;
using System.Reflection;

namespace NormeTor.API.Validation
{
    public class ValidationResult
    {
        public ValidationResult(string parentName, PropertyInfo pi, RequiredAttribute ra, object val, ValidateResult vr, string additionalData = null)
        {
            ParenName = parentName;
            PropertyInfo = pi;
            Requirement = ra;
            Value = val;
            Result = vr;
            AdditionalData = additionalData;
        }

        public string ParenName { get; }
        public PropertyInfo PropertyInfo { get; }
        public RequiredAttribute Requirement { get; }
        public object Value { get; }
        public ValidateResult Result { get; }
        public string AdditionalData { get; }

        /// <summary>
        /// The parent prefix is omitted when ParenName is null, and null parts print as empty. For
        /// example, parent "Shipment" on Address.City gives Shipment -
        /// `NormeTor.API.Objects.Address.City` - 'result' (extra).
        /// </summary>
        public override string ToString()
        {
            var parent = ParenName != null ? ParenName + " - " : String.Empty;
            return $"{parent}`{PropertyInfo?.DeclaringType?.FullName}.{PropertyInfo?.Name}` - '{Result}' ({AdditionalData})";
        }
    }
}
