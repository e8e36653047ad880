/*
 * Response a plugin web handler returns: status, content type, body and headers, defaulting to
 * 200, UTF-8 HTML and an empty body. The Html and Text factories differ only in content type and
 * leave Headers as the default empty case-insensitive map.
 */
using System;
using System.Collections.Generic;

namespace NormeTor.API.Plugin
{
    public sealed class PluginWebResponse
    {
        public int StatusCode { get; set; } = 200;
        public string ContentType { get; set; } = "text/html; charset=utf-8";
        public string Body { get; set; } = String.Empty;

        public IReadOnlyDictionary<string, string> Headers { get; set; } =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null body becomes an empty string, so Body is never null when built by these
        /// factories.
        /// </summary>
        public static PluginWebResponse Html(string body, int statusCode = 200)
        {
            return new PluginWebResponse
            {
                StatusCode  = statusCode,
                ContentType = "text/html; charset=utf-8",
                Body        = body ?? String.Empty
            };
        }

        public static PluginWebResponse Text(string body, int statusCode = 200)
        {
            return new PluginWebResponse
            {
                StatusCode  = statusCode,
                ContentType = "text/plain; charset=utf-8",
                Body        = body ?? String.Empty
            };
        }
    }
}
