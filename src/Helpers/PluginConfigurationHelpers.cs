/*
 * Looks up plugin configuration parameters by a slash-separated path through nested Parameter
 * lists and returns the matches as parameters, raw values, a boolean or an integer. Every reader
 * goes through GetParams, so a null config, an empty name or an unmatched path yields an empty
 * sequence, null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NormeTor.API.Configuration;

namespace NormeTor.API.Helpers
{
    public static class PluginConfigurationHelpers
    {
        public static IEnumerable<Parameter> GetParams(this PluginConfiguration config, string name)
        {
            if (config == null || string.IsNullOrEmpty(name) ||
                config.Parameters == null)
                return Array.Empty<Parameter>();

            // Escaped "\\" and "\/" are swapped for random placeholders before splitting on '/',
            // then restored, so "a/b\/c" becomes the segments "a" and "b/c".
            var backSlashGuid = $"[{Guid.NewGuid()}]";
            var slashGuid = $"[{Guid.NewGuid()}]";
            name = name.Replace("\\\\", backSlashGuid).Replace("\\/", slashGuid);
            var queryPath = new Queue<string>(name.Split('/').Select(x => x.Replace(backSlashGuid, "\\").Replace(slashGuid, "/")));

            // A synthetic root wraps the top-level list so that every segment, the first included,
            // selects among children; each step keeps all same-named matches, so one path can
            // return several parameters.
            IEnumerable<Parameter> param = new List<Parameter>() { new Parameter() { Parameters = config.Parameters } };
            while (queryPath.Any())
            {
                var nextName = queryPath.Dequeue();
                param = param.SelectMany(x => x.Parameters.Where(f => f.Name == nextName));
            }
            var nParams = param.ToList();
            return nParams.Any() ? nParams : Array.Empty<Parameter>();
        }

        public static Parameter GetParam(this PluginConfiguration config, string name)
        {
            return GetParams(config, name).FirstOrDefault();
        }

        public static IEnumerable<string> GetValues(this PluginConfiguration config, string name)
        {
            return GetParams(config, name).Select(x => x.Value);
        }

        public static string GetValue(this PluginConfiguration config, string name)
        {
            return GetValues(config, name).FirstOrDefault();
        }

        public static bool GetValueBoolean(this PluginConfiguration config, string name)
        {
            // True only when the first value starts with "t" in any case; a missing value gives
            // false.
            return GetValues(config, name).FirstOrDefault()?.ToLower().FirstOrDefault() == 't';
        }

        public static int? GetValueInt(this PluginConfiguration config, string name)
        {
            var param = config.GetParam(name);
            return param != null && int.TryParse(param.Value, out var val) ? val : default(int?);
        }
    }
}
