/*
 * Parameter is a name and value node whose optional child Parameters form a tree, and
 * PluginConfiguration holds a list of top-level nodes of the same kind. Both are shaped for XML
 * serialization, where Name and Value become attributes and children become repeated Parameter
 * elements.
 */
using System;
using System.Collections.Generic;
using NormeTor.API.Objects;

namespace NormeTor.API.Configuration
{
    [Serializable]
    public class Parameter
    {
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create instances before it
        /// fills the properties.
        /// </summary>
        public Parameter()
        {
        }

        public Parameter(string name, string value = null, List<Parameter> parameters = null)
        {
            Name = name;
            Value = value;
            Parameters = parameters;
        }

        /// <summary>
        /// Only pd.Name is copied from the description, so a null pd throws NullReferenceException.
        /// </summary>
        public Parameter(ParameterDescription pd, string value = null, List<Parameter> parameters = null)
        {
            Name = pd.Name;
            Value = value;
            Parameters = parameters;
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Value { get; set; }

        /// <summary>
        /// With XmlElement on the list, each child is written inline as its own Parameter element,
        /// with no wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Parameter")]
        public List<Parameter> Parameters { get; set; }
    }

    [Serializable]
    public class PluginConfiguration
    {
        [System.Xml.Serialization.XmlElement("Parameter")]
        public List<Parameter> Parameters { get; set; }
    }
}
