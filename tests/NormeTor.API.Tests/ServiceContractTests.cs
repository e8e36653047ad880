/*
 * Loads the service contract descriptions of ICarriers, IAdvice and ITest and checks their
 * contract names, the operations that both ICarriers and IAdvice carry, that no operation name
 * repeats, and one operation of each.
 */
using System.ServiceModel.Description;
using NormeTor.API.Services;
using Xunit;

namespace NormeTor.API.Tests;

public class ServiceContractTests
{
    [Fact]
    public void ContractsLoadWithTheirNamesAndCommonOperations()
    {
        var carriers = ContractDescription.GetContract(typeof(ICarriers));
        var advice = ContractDescription.GetContract(typeof(IAdvice));
        var test = ContractDescription.GetContract(typeof(ITest));

        // Contract names differ from the interface names.
        Assert.Equal("carriers.json", carriers.Name);
        Assert.Equal("advice.json", advice.Name);
        Assert.Equal("api.test.json", test.Name);
        Assert.Contains(test.Operations, o => o.Name == "Echo");

        foreach (var contract in new[] { carriers, advice })
        {
            var names = contract.Operations.Select(o => o.Name).ToList();
            Assert.Contains("BeginTransaction", names);
            Assert.Contains("GetAdditionalFieldsInfo", names);
            Assert.Contains("GetAdditionalFieldsInfoForTransaction", names);
            Assert.Contains("CreateLabel", names);
            // Equal counts mean no operation name appears twice in a contract.
            Assert.Equal(names.Count, names.Distinct().Count());
        }
        Assert.Contains(carriers.Operations, o => o.Name == "CreateShipment");
        Assert.Contains(advice.Operations, o => o.Name == "PreAdviceOrder");
    }
}
