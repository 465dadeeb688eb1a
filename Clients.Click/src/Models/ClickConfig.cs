/*
 * Serializable settings behind IClickConfig. They load from JSON with snake_case names or from XML
 * elements named after the properties.
 */
using Clients.Click.Interfaces;
using Newtonsoft.Json;
using System.Xml.Serialization;

namespace Clients.Click.Models;

public sealed class ClickConfig : IClickConfig
{
    [JsonProperty("server")]
    [XmlElement]
    public string Server { get; set; }

    [JsonProperty("pay_url")]
    [XmlElement]
    public string PayUrl { get; set; }

    [JsonProperty("service_id")]
    [XmlElement]
    public int ServiceId { get; set; }

    [JsonProperty("merchant_id")]
    [XmlElement]
    public int MerchantId { get; set; }

    [JsonProperty("secret_key")]
    [XmlElement]
    public string SecretKey { get; set; }

    [JsonProperty("merchant_user_id")]
    [XmlElement]
    public int MerchantUserId { get; set; }

    /// <summary>
    /// Builds a new instance on every access, so changing one copy leaves later Default values
    /// untouched. All ids start at zero.
    /// </summary>
    public static ClickConfig Default => new()
    {
        Server = "https://api.click.uz",
        PayUrl = "https://my.click.uz",
        ServiceId = 0,
        MerchantId = 0,
        SecretKey = "_",
        MerchantUserId = 0
    };
}
