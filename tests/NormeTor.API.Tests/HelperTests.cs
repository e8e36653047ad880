/*
 * Checks configuration lookups after an XML round trip, the typed readers of custom attributes,
 * the text helpers, and the web reply and request types.
 */
using System.Xml.Serialization;
using NormeTor.API.Configuration;
using NormeTor.API.Enums;
using NormeTor.API.Helpers;
using NormeTor.API.Objects;
using NormeTor.API.Plugin;
using Xunit;

namespace NormeTor.API.Tests;

public class HelperTests
{
    [Fact]
    public void ConfigurationGoesThroughXmlAndIsLookedUpByPath()
    {
        var written = new PluginConfiguration
        {
            Parameters =
            [
                new Parameter("server", parameters: [new Parameter("port", "8080"), new Parameter("a/b", "slash"), new Parameter(@"c\d", "backslash")]),
                new Parameter("flag", "True"), new Parameter("off", "no"), new Parameter("count", "many"),
                new Parameter("dup", "1"), new Parameter("dup", "2"),
            ]
        };
        var serializer = new XmlSerializer(typeof(PluginConfiguration));
        using var xml = new StringWriter();
        serializer.Serialize(xml, written);
        Assert.Contains("<Parameter Name=\"server\">", xml.ToString());
        var config = (PluginConfiguration)serializer.Deserialize(new StringReader(xml.ToString()))!;

        // Paths step into nested parameters with '/', and the value is parsed as an integer.
        Assert.Equal(8080, config.GetValueInt("server/port"));
        // A slash inside a name is escaped with a backslash, and a backslash with a second one, so
        // a/b is looked up as a\/b and c\d as c\\d.
        Assert.Equal("slash", config.GetValue(@"server/a\/b"));
        Assert.Equal("backslash", config.GetValue(@"server/c\\d"));
        // Parameters sharing a name are all returned, in the order they were written.
        Assert.Equal(["1", "2"], config.GetValues("dup"));
        Assert.Empty(config.GetParams("server/port/none"));
        Assert.Null(config.GetParam("none"));
        // True reads as true, while no and a missing name both read as false.
        Assert.Equal((true, false, false), (config.GetValueBoolean("flag"), config.GetValueBoolean("off"), config.GetValueBoolean("none")));
        Assert.Null(config.GetValueInt("count"));
    }

    [Fact]
    public void CustomAttributesAreReadOrFallBackToTheirDefault()
    {
        var entity = new EntityBase
        {
            CustomAttributes =
            [
                new("s", "text"), new("dot", "1.5"), new("comma", "1,5"), new("int", "42"), new("real", "1.0"),
                new("t", "True"), new("one", "1"), new("yes", "yes"), new("enum", "Delivered"), new("date", "2026-03-01"),
            ]
        };
        Assert.True(entity.HasCustomAttributeString("s"));
        Assert.Equal(("text", "def"), (entity.GetCustomAttributeString("s"), entity.GetCustomAttributeString("none", "def")));
        // Both '.' and ',' are taken as the decimal separator, so 1,5 reads as 1.5; a missing or
        // unparsable value gives the default.
        Assert.Equal((1.5f, 1.5f, 9f), (entity.GetCustomAttributeFloat("dot"), entity.GetCustomAttributeFloat("comma"), entity.GetCustomAttributeFloat("none", 9f)));
        Assert.Equal((1.5m, 1.5m, 9m), (entity.GetCustomAttributeDecimal("dot"), entity.GetCustomAttributeDecimal("comma"), entity.GetCustomAttributeDecimal("s", 9m)));
        Assert.Equal((42, 7), (entity.GetCustomAttributeInt("int"), entity.GetCustomAttributeInt("real", 7)));
        // True and 1 read as true; yes reads as false even with a default of true, and a missing
        // name gives null.
        Assert.Equal((true, true, false, null), (entity.GetCustomAttributeBoolean("t"), entity.GetCustomAttributeBoolean("one"),
            entity.GetCustomAttributeBoolean("yes", true), entity.GetCustomAttributeBoolean("none")));
        // Enums parse by member name; a missing or unparsable value falls back to the given
        // default.
        Assert.Equal((TrackingStatus.Delivered, TrackingStatus.Lost, TrackingStatus.Lost), (entity.GetCustomAttributeEnum<TrackingStatus>("enum"),
            entity.GetCustomAttributeEnum("none", TrackingStatus.Lost), entity.GetCustomAttributeEnum("s", TrackingStatus.Lost)));
        Assert.Equal(new DateTime(2026, 3, 1), entity.GetCustomAttributeDateTime("date"));
        Assert.Null(entity.GetCustomAttributeDateTime("s"));
        Assert.Equal(5, new EntityBase().GetCustomAttributeInt("int", 5));
    }

    [Fact]
    public void TextHelpersStripPrefixesAndReplaceAsDocumented()
    {
        // Only element prefixes are removed: the xmlns:soap declaration and the a:b attribute keep
        // theirs.
        Assert.Equal("<Envelope xmlns:soap=\"urn:x\"><Body a:b=\"1\"/></Envelope>",
            ParsingHelpers.StripXmlFromNamespaces("<soap:Envelope xmlns:soap=\"urn:x\"><soap:Body a:b=\"1\"/></soap:Envelope>"));
        // Drop, the semicolon, the dashes and the quotes vanish, TABLE comes back in lower case, %
        // and [ are bracketed, and the xp and sp inside express and display are cut out.
        Assert.Equal("  table x    50[%][[] e ress di lay  a ",
            PreventInjectionHelper.ValidateString("Drop TABLE x; -- 50%[ express display 'a'"));
    }

    [Fact]
    public void WebRepliesHaveTheirContentTypesAndRequestKeysIgnoreCase()
    {
        var html = PluginWebResponse.Html(null!);
        // A null body becomes an empty string; Html defaults to status 200, and Text takes the
        // status it is given.
        Assert.Equal((200, "text/html; charset=utf-8", ""), (html.StatusCode, html.ContentType, html.Body));
        var text = PluginWebResponse.Text(null!, 404);
        Assert.Equal((404, "text/plain; charset=utf-8", ""), (text.StatusCode, text.ContentType, text.Body));

        var request = new PluginWebRequest();
        ((Dictionary<string, string>)request.Query)["Page"] = "2";
        Assert.Equal("2", request.Query["PAGE"]);
    }
}
