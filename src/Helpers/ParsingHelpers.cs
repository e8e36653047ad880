using System.Text.RegularExpressions;

namespace NormeTor.API.Helpers
{
    public class ParsingHelpers
    {
        /// <summary> Removes namespace prefixes from XML tag names </summary>
        public static string StripXmlFromNamespaces(string xml)
        {

            // Matches "<" or "</" followed by a word prefix and a colon. For example,
            // "<soap:Body>" becomes "<Body>" and "</soap:Body>" becomes "</Body>". Prefixes on
            // attributes such as xmlns:soap are left as they are.
            string xmlPattern = @"\<(?<e>\/?)(?<ns>\w+:)";

            // The xml argument must not be null, because Regex.Replace throws on null input.
            return Regex.Replace(xml, xmlPattern, m =>
            {
                return m.Groups["e"].Length > 0 ? "</" : "<";
            });
        }
    }
}
