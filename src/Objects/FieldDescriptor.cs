using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using NormeTor.API.Validation;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Describes one configurable field to clients: where it lives, its allowed values, requirement
    /// and default.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("{ClassName}.{Name}")]
    public class FieldDescriptor
    {
        public FieldDescriptor() { }
        /// <summary>
        /// t must not be null because FullName is read; generic types give FullName with their type
        /// arguments.
        /// </summary>
        public FieldDescriptor(Type t, string name, string? desc=null, PossibleValues[]? pv=null, RequiredAttribute? req=null, string? def=null)
        {
            ClassName = t.FullName;
            Name = name;
            Description = desc;
            PossibleValues = pv;
            Required = req;
            DefaultValue = def;
        }
        /// <summary>
        /// Full class name - without assembly info
        /// </summary>
        [DataMember]
        public string? ClassName { get; set; }

        /// <summary>
        /// Field name - {class.name} - {field.name} will produce complete field definition
        /// </summary>
        [DataMember]
        public string? Name { get; set; }

        /// <summary>
        /// Human readable description for the field
        /// </summary>
        [DataMember]
        public string? Description { get; set; }

        /// <summary>
        /// Apllicable values in string representation which can be possible to set
        /// </summary>
        [DataMember]
        public PossibleValues[]? PossibleValues { get; set; }

        /// <summary>
        /// Optional. If null it is not required
        /// </summary>
        [DataMember]
        public RequiredAttribute? Required { get; set; }

        /// <summary>
        /// Optional. Default value in string representation for the client not to bother about the value itself
        /// </summary>
        [DataMember]
        public string? DefaultValue { get; set; }
    }
}
