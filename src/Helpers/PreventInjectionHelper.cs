/*
 * Lowercases text and replaces listed SQL keywords, comment markers, quotes and semicolons with
 * spaces as plain substrings, so they also vanish from inside longer words. It wraps "[" and "%"
 * in brackets, the SQL Server LIKE escape form. A null input throws on ToLower.
 */
namespace NormeTor.API.Helpers
{
    public class PreventInjectionHelper
    {
        public static string ValidateString(string inputString)
        {
            inputString = inputString.ToLower();
            inputString = inputString.Replace("<script", " ");
            inputString = inputString.Replace("'", " ");
            inputString = inputString.Replace("'", " ");
            inputString = inputString.Replace(";", " ");
            inputString = inputString.Replace("--", " ");
            inputString = inputString.Replace("/*", " ");
            inputString = inputString.Replace("*/", " ");
            inputString = inputString.Replace("xp", " ");
            // "[" must be escaped before "%", otherwise the bracket added by "[%]" would be
            // escaped again; "50%" becomes "50[%]".
            inputString = inputString.Replace("[","[[]");
            inputString = inputString.Replace("%", "[%]");
            inputString = inputString.Replace("union", " ");
            inputString = inputString.Replace("having", " ");
            inputString = inputString.Replace("shutdown", " ");
            inputString = inputString.Replace("insert", " ");
            inputString = inputString.Replace("select", " ");
            inputString = inputString.Replace("delete", " ");
            inputString = inputString.Replace("update", " ");
            inputString = inputString.Replace("drop", " ");
            inputString = inputString.Replace("exec", " ");
            inputString = inputString.Replace("sp", " ");
            
            return inputString;
        }
    }
}
