/*
 * Mutable request data for a plugin web handler: paths, method, body and query parameters.
 */
using System;
using System.Collections.Generic;

namespace NormeTor.API.Plugin
{
    public sealed class PluginWebRequest
    {
        public string BasePath { get; set; }
        public string RelativePath { get; set; }
        public string Method { get; set; }

        /// <summary>
        /// The default query map is empty and matches keys case-insensitively. A dictionary
        /// assigned in its place keeps its own comparer.
        /// </summary>
        public IReadOnlyDictionary<string, string> Query { get; set; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string Body { get; set; }
    }
}
