/*
 * Reads a plugin configuration from the XML file and an order from the JSON file named on the
 * command line, then runs SampleCarrier through a carrier service proxy over folder stores in the
 * temp directory. The plugin goes through Init, InitServices, SetUp and Start before any call, and
 * Stop runs at the end whatever happens. A failed shipment prints the transaction's errors and
 * still exits with 0.
 */
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Extensions.DependencyInjection;
using NormeTor.API.Configuration;
using NormeTor.API.DataStore;
using NormeTor.API.Enums;
using NormeTor.API.Example;
using NormeTor.API.Exceptions;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using NormeTor.API.Services;
using NormeTor.API.Stubs;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- CONFIG.xml ORDER.json");
    return 2;
}

PluginConfiguration configuration;
using (var file = File.OpenRead(args[0]))
    configuration = (PluginConfiguration)new XmlSerializer(typeof(PluginConfiguration)).Deserialize(file)!;
Order order;
using (var file = File.OpenRead(args[1]))
    order = (Order)new DataContractJsonSerializer(typeof(Order)).ReadObject(file)!;

// The folder path is fixed, so stores from earlier runs stay beside new ones; nothing here deletes
// them.
var manager = new FolderDataStoreManager(Path.Combine(Path.GetTempPath(), "NormeTor.API.Example"));
var services = new ServiceCollection();
services.AddSingleton<IDataStoreManagerProvider>(manager);

var plugin = new SampleCarrier();
plugin.Init("sample", PluginType.Carrier, configuration);
plugin.InitServices(services);
plugin.SetUp(services.BuildServiceProvider());
plugin.Start();
Console.WriteLine($"Steps: {string.Join(", ", plugin.GetPluginSteps())}");
Console.WriteLine($"Features: {string.Join(", ", plugin.GetPluginFeatures())}");

// BeginTransaction creates a store named by its second argument and returns that store's Id; every
// other call is forwarded to the plugin method with the same name and parameter types.
var api = PluginService.Create<ICarriers>(plugin, manager);
var transactionId = api.BeginTransaction(Guid.NewGuid(), "example");
try
{
    var shipment = api.CreateShipmentSync(transactionId, order, TimeSpan.FromSeconds(30));
    Console.WriteLine($"Shipment {shipment.Id} of transaction {shipment.TransactionId}: {order.Parcels!.Length} parcels");
    foreach (var label in api.CreateLabelSync(transactionId, TimeSpan.FromSeconds(30)))
        Console.WriteLine($"Label {label.Id}: {Encoding.UTF8.GetString(api.GetLabel(transactionId, label.Id))}");
}
catch (LogicException fault)
{
    Console.WriteLine($"Shipment failed: {fault.Message}");
    // Guid.Empty asks for the errors of every result in the transaction.
    foreach (var error in api.GetErrors(transactionId, Guid.Empty))
        Console.WriteLine($"Error {error.ErrorCode} in {error.ResultType} {error.Id}: {error.ErrorMessage}");
}
finally
{
    plugin.Stop();
}
return 0;
