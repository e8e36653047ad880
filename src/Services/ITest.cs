using System;
using System.ComponentModel;
using System.ServiceModel;


namespace NormeTor.API.Services
{
    /// <summary>
    /// Test service exposing a single Echo call that returns its input, for checking a connection.
    /// </summary>
    [ServiceContract(Name = "api.test.json")]
    public interface ITest : IService
    {
        /// <summary>Test Echo Operation</summary>
        /// <param name="text">Echo text.</param>
        /// <returns>Same value as input.</returns>
        [OperationContract]
        [Description("Reply echo text.")]
        [return: Description("Same value as input.")]
        String Echo([Description("Echo text.")] String text);
    }
}
