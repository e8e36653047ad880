using System.Runtime.Serialization;

namespace NormeTor.API.Objects
{
    /// <summary>
    /// Carries the Id and error fields of any result, plus the concrete type name it came from.
    /// </summary>
    [DataContract]
    public class ErrorResult : BaseResult
    {
        public ErrorResult() { }
        public ErrorResult(BaseResult br)
        {
            Id = br.Id;
            ErrorCode = br.ErrorCode;
            ErrorMessage = br.ErrorMessage;
            TransactionId = br.TransactionId;
            // Full type name without assembly, e.g. NormeTor.API.Objects.ShipmentResult.
            ResultType = br.GetType().FullName;
        }

        [DataMember]
        public string? ResultType { get; set; }
    }
}
