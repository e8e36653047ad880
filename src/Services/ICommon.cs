/*
 * WCF base contract shared by the advice and carriers services; because it sets no Name, it takes
 * the default contract name derived from the interface. Operations that take a key and a plugin
 * name describe a plugin without needing a transaction. Operations that take t or transactionId
 * act inside a transaction identified by a Guid of the kind BeginTransaction returns.
 */
using System;
using System.ServiceModel;
using NormeTor.API.Enums;
using NormeTor.API.Objects;


namespace NormeTor.API.Services
{
    [ServiceContract]
    public interface ICommon : IService
    {
        #region Transaction operations

        /// <summary>
        /// Returns the Guid that the transaction-scoped operations below take as t or
        /// transactionId.
        /// </summary>
        [OperationContract]
        Guid BeginTransaction(Guid key, string name);

        #endregion

        #region Information operations

        [OperationContract]
        string[] GetAvailableProviders(Guid key);

        [OperationContract]
        FieldDescriptor[] GetAdditionalFieldsInfo(Guid key, string name);

        /// <summary>
        /// WCF needs a unique operation name within a contract, so this overload of
        /// GetAdditionalFieldsInfo is exposed as GetAdditionalFieldsInfoForTransaction.
        /// </summary>
        [OperationContract(Name = "GetAdditionalFieldsInfoForTransaction")]
        FieldDescriptor[] GetAdditionalFieldsInfo(Guid t);

        [OperationContract]
        ParameterDescription[] GetConfigurationOptions(Guid key, string name);

        [OperationContract]
        Step[] GetPluginSteps(Guid key, string name);

        [OperationContract]
        Step[] GetTransactionSteps(Guid t);

        [OperationContract]
        Feature[] GetPluginFeatures(Guid key, string name);

        [OperationContract]
        Feature[] GetTransactionFeatures(Guid t);

        #endregion

        [OperationContract]
        void CloseTransaction(Guid t);

        [OperationContract]
        ErrorResult[] GetErrors(Guid t, Guid id);

        [OperationContract]
        string[] GetDictionaryTypes(Guid transactionId);

        [OperationContract]
        DictionaryDescription GetDictionaryValues(Guid transactionId, string type);


        #region Label operations

        [OperationContract]
        Guid CreateLabel(Guid transactionId);

        [OperationContract]
        StepStatus GetLabelStatus(Guid transactionId, Guid id);

        [OperationContract]
        LabelResult[] GetLabelResult(Guid transactionId, Guid id);

        [OperationContract]
        Byte[] GetLabel(Guid transactionId, Guid labelId);

        #endregion
    }
}
