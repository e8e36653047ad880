/*
 * Checks the small rules on data objects and that an Order survives a DataContractJson round trip.
 */
using System.Runtime.Serialization.Json;
using NormeTor.API.Objects;
using NormeTor.API.Validation;
using Xunit;

namespace NormeTor.API.Tests;

public class DataObjectTests
{
    [Fact]
    public void DataObjectRulesFollowTheirComments()
    {
        // Company, phone and email alone leave an address empty, while a post code alone does not.
        Assert.True(new Address { Company = "c", Phone = "123456789", Email = "a@b.cd" }.IsEmpty);
        Assert.False(new Address { Post = "10115" }.IsEmpty);
        // Length is required for a valid size and Width is not: the first package lacks Width and
        // passes, and the second lacks Length and fails.
        Assert.True(new Package { Weight = 1, Height = 1, Length = 1 }.ValidSize());
        Assert.False(new Package { Weight = 1, Width = 1, Height = 1 }.ValidSize());

        var result = new WaybillResult { Id = Guid.NewGuid(), TransactionId = Guid.NewGuid(), ErrorCode = 3, ErrorMessage = "m" };
        var error = new ErrorResult(result);
        // ErrorResult copies the id, transaction, code and message, and takes the source result's
        // full type name as ResultType.
        Assert.Equal((result.Id, result.TransactionId, 3, "m", "NormeTor.API.Objects.WaybillResult"),
            (error.Id, error.TransactionId, error.ErrorCode, error.ErrorMessage, error.ResultType));

        var field = new FieldDescriptor(typeof(Address), "Post", pv: [new PossibleValues("PL")]);
        // A PossibleValues made from one string uses it as both Name and Value.
        Assert.Equal(("NormeTor.API.Objects.Address", "PL", "PL"), (field.ClassName, field.PossibleValues![0].Name, field.PossibleValues[0].Value));

        var post = typeof(Address).GetProperty(nameof(Address.Post));
        // The text is the prefix, the property's full path in backticks, the result name in quotes
        // and the message in parentheses; a null prefix drops the leading part with its dash, and
        // no message leaves empty parentheses.
        Assert.Equal("Shipment - `NormeTor.API.Objects.Address.Post` - 'ValueTooShort' (x)",
            new ValidationResult("Shipment", post!, null!, "1", ValidateResult.ValueTooShort, "x").ToString());
        Assert.Equal("`NormeTor.API.Objects.Address.Post` - 'Valid' ()", new ValidationResult(null!, post!, null!, "1", ValidateResult.Valid).ToString());
    }

    [Fact]
    public void OrderGoesThroughDataContractJsonAndBack()
    {
        var order = new Order
        {
            Content = "Books",
            Receiver = new DeliveryPoint { Name = "Jana", CountryCode = "DE", IsDeliveryPoint = true, PointId = "P1" },
            Parcels = [new Package { Weight = 2.5m, Length = 40 }],
            CustomAttributes = [new CustomAttribute("service", "express")],
        };
        var serializer = new DataContractJsonSerializer(typeof(Order));
        using var json = new MemoryStream();
        serializer.WriteObject(json, order);
        // The stream must be rewound before reading, or ReadObject starts at its end.
        json.Position = 0;
        var back = (Order)serializer.ReadObject(json)!;

        Assert.Equal(("Books", "Jana", "P1", 2.5m), (back.Content, back.Receiver!.Name, back.Receiver.PointId, back.Parcels![0].Weight));
        Assert.Equal("express", back.CustomAttributes![0].Value);
    }
}
