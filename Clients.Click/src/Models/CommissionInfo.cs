/*
 * Commission details nested in each FiscalItem, serialized under the property names TIN and PINFL.
 */
using Newtonsoft.Json;

namespace Clients.Click.Models;

public sealed class CommissionInfo
{
    [JsonProperty("TIN")]
    public string TIN { get; set; }

    [JsonProperty("PINFL")]
    public string PINFL { get; set; }
}
