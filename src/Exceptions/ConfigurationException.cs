/*
 * Defines an ApiException subtype that passes its code and message unchanged to the base
 * constructor.
 */
namespace NormeTor.API.Exceptions
{
    /// <summary>
    /// Configuration exception.
    /// </summary>
    public class ConfigurationException : ApiException
    {
        public ConfigurationException(ExceptionCode code, string message) : base(code, message)
        {
            
        }
    }
}
