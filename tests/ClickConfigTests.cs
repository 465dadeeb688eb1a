/*
 * Checks that one settings type binds every field from JSON with snake_case names and from XML
 * with element names matching the properties, so both formats give the same six values.
 */
using System.IO;
using System.Xml.Serialization;
using Clients.Click.Models;
using Newtonsoft.Json;
using Xunit;

namespace Clients.Tests;

public class ClickConfigTests
{
    [Theory]
    [InlineData("json", @"{""server"":""http://s"",""pay_url"":""http://p"",""service_id"":1,""merchant_id"":2,""secret_key"":""k"",""merchant_user_id"":3}")]
    [InlineData("xml", "<ClickConfig><Server>http://s</Server><PayUrl>http://p</PayUrl><ServiceId>1</ServiceId><MerchantId>2</MerchantId><SecretKey>k</SecretKey><MerchantUserId>3</MerchantUserId></ClickConfig>")]
    public void Binds_every_field(string format, string document)
    {
        // XmlSerializer expects the root element to carry the type's name by default, which is why
        // the XML case starts with ClickConfig.
        var config = format == "json"
            ? JsonConvert.DeserializeObject<ClickConfig>(document)
            : (ClickConfig)new XmlSerializer(typeof(ClickConfig)).Deserialize(new StringReader(document))!;

        Assert.Equal(("http://s", "http://p", 1, 2, "k", 3),
            (config!.Server, config.PayUrl, config.ServiceId, config.MerchantId, config.SecretKey, config.MerchantUserId));
    }
}
