/*
 * One line of a fiscal receipt. Properties without JsonProperty serialize under their C# names,
 * and Labels is left out when null. The money and count fields are unsigned, so negative values
 * cannot be expressed.
 */
namespace Clients.Click.Models;

using Newtonsoft.Json;

public sealed class FiscalItem
{
    public string Name { get; set; }
    public string CategoryName { get; set; }
    public string Barcode { get; set; }

    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
    public string[] Labels { get; set; }

    [JsonProperty("SPIC")]
    public string SPIC { get; set; }
    public ulong Units { get; set; }
    public string PackageCode { get; set; }
    public ulong GoodPrice { get; set; }
    public ulong Price { get; set; }
    public ulong Amount { get; set; }

    [JsonProperty("VAT")]
    public decimal VAT { get; set; }

    [JsonProperty("VATPercent")]
    public int VATPercent { get; set; }
    public ulong Discount { get; set; }
    public ulong Other { get; set; }
    public CommissionInfo CommissionInfo { get; set; }
}
