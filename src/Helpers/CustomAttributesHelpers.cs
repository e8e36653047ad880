/*
 * Reads named entries from an entity's CustomAttributes collection and converts their values to
 * strings, enums, numbers, booleans or dates. It returns the caller's default when the collection
 * is null, the name is absent or conversion fails, and when several attributes share a name the
 * first one wins. The string lookup is the base for the int, float, decimal, boolean and date
 * readers, so they share its null and missing-name handling, while the enum reader repeats the
 * lookup itself.
 */
using System;
using System.Globalization;
using System.Linq;
using NormeTor.API.Objects;

namespace NormeTor.API.Helpers
{
    public static class CustomAttributesHelpers
    {
        public static bool HasCustomAttributeString(this EntityBase entity, string name)
        {
            return entity.CustomAttributes?.Any(x => x.Name == name) ?? false;
        }

        public static string GetCustomAttributeString(this EntityBase entity, string name, string def = null)
        {
            return entity.CustomAttributes?.FirstOrDefault(x => x.Name == name)?
                  .Value?.ToString() ?? def;
        }

        public static T GetCustomAttributeEnum<T>(this EntityBase entity, string name, T def = default(T)) where T : struct
        {
            // Enum.TryParse here is case-sensitive and also accepts numeric text, so "2" parses to
            // the value 2; a null value makes it fail and yields def.
            return Enum.TryParse<T>(entity.CustomAttributes?.FirstOrDefault(x => x.Name == name)?
                .Value?.ToString(), out var outEnum) ? outEnum : def;
        }

        public static int? GetCustomAttributeInt(this EntityBase entity, string name, int? def = default(int?))
        {
            var valStr = entity.GetCustomAttributeString(name);
            return valStr != null && int.TryParse(valStr, out var valInt) ? valInt : def;
        }

        public static float? GetCustomAttributeFloat(this EntityBase entity, string name, float? def = default(float?))
        {
            var floatVal = StringToFloat(entity.GetCustomAttributeString(name));
            return floatVal.HasValue ? floatVal.Value : def;
        }

        private static float? StringToFloat(string strValue)
        {
            if (string.IsNullOrWhiteSpace(strValue))
                return null;
            // The separator decides the format: text with only dots parses with "." as the decimal
            // point, and text with only commas uses ",", so "1,5" gives 1.5 whatever the current
            // culture. Text with both separators or neither falls back to the current culture, so
            // "1,234.5" or "42" depend on the thread culture.
            if (strValue.Contains(".") && !strValue.Contains(","))
            {
                if (float.TryParse(strValue, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalSeparator = "." }, out float floatResult))
                    return floatResult;
            }
            else if (!strValue.Contains(".") && strValue.Contains(","))
            {
                if (float.TryParse(strValue, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalSeparator = "," }, out float floatResult))
                    return floatResult;
            }
            else if (float.TryParse(strValue, out float floatResult))
                return floatResult;

            return null;
        }

        public static decimal? GetCustomAttributeDecimal(this EntityBase entity, string name, decimal? def = default(decimal?))
        {
            var decimalVal = StringToDecimal(entity.GetCustomAttributeString(name));
            return decimalVal.HasValue ? decimalVal.Value : def;
        }

        private static decimal? StringToDecimal(string strValue)
        {
            if (string.IsNullOrWhiteSpace(strValue))
                return null;
            // Same separator rules as StringToFloat, applied to decimal.
            if (strValue.Contains(".") && !strValue.Contains(","))
            {
                if (decimal.TryParse(strValue, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalSeparator = "." }, out decimal result))
                    return result;
            }
            else if (!strValue.Contains(".") && strValue.Contains(","))
            {
                if (decimal.TryParse(strValue, NumberStyles.Any, new NumberFormatInfo() { NumberDecimalSeparator = "," }, out decimal result))
                    return result;
            }
            else if (decimal.TryParse(strValue, out decimal result))
                return result;

            return null;
        }

        public static bool? GetCustomAttributeBoolean(this EntityBase entity, string name, bool? def = default(bool?))
        {
            var valStr = entity.GetCustomAttributeString(name);
            if (valStr == null)
                return def;
            // Any value starting with "t" in any case, or exactly "1", is true; every other
            // present value, such as "yes", gives false rather than def.
            return valStr.ToLower().StartsWith("t") || valStr == "1";
        }

        public static DateTime? GetCustomAttributeDateTime(this EntityBase entity, string name, DateTime? def = null)
        {
            var valStr = entity.GetCustomAttributeString(name);
            // Parses with the current culture, so the same text can give different dates on
            // machines with different culture settings.
            return valStr != null && DateTime.TryParse(valStr, out var valDT) ? valDT : def;
        }
    }
}
