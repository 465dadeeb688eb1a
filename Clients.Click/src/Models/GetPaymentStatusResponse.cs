/*
 * Status reply. payment_status maps onto PaymentStatus, so a 0 reads as both None and Created.
 */
using Clients.Click.Base;
using Clients.Click.Enums;
using Newtonsoft.Json;

namespace Clients.Click.Models;

public sealed class GetPaymentStatusResponse : BaseResponse
{
    [JsonProperty("payment_id")]
    public string PaymentId { get; set; }

    [JsonProperty("payment_status")]
    public PaymentStatus PaymentStatus { get; set; }
}
