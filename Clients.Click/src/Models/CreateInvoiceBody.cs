/*
 * JSON body posted by CreateInvoice. ServiceId comes from config, and Amount is sent as a plain
 * JSON number, not formatted like the pay-link amount.
 */
namespace Clients.Click.Models;

using Newtonsoft.Json;

public sealed class CreateInvoiceBody
{
    [JsonProperty("service_id")]
    public int ServiceId { get; set; }

    [JsonProperty("phone_number")]
    public string PhoneNumber { get; set; }

    [JsonProperty("amount")]
    public decimal Amount { get; set; }

    [JsonProperty("merchant_trans_id")]
    public string MerchantTransId { get; set; }
}
