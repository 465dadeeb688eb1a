/*
 * Fiscal body for PaymentFiscalization, which overwrites ServiceId from config before sending. The
 * received_* fields are whole ints, unlike the unsigned long amounts on each item.
 */
namespace Clients.Click.Models;

using System.Collections.Generic;
using Newtonsoft.Json;

public sealed class FiscalRequest
{
    [JsonProperty("service_id")]
    public int ServiceId { get; set; }

    [JsonProperty("payment_id")]
    public string PaymentId { get; set; }

    [JsonProperty("items")]
    public List<FiscalItem> Items { get; set; }

    [JsonProperty("received_ecash")]
    public int Ecash { get; set; }

    [JsonProperty("received_cash")]
    public int Cash { get; set; }

    [JsonProperty("received_card")]
    public int Card { get; set; }
}
