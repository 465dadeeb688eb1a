/*
 * Reversal reply. PaymentReversal checks only the inherited ErrorCode.
 */
using Clients.Click.Base;
using Newtonsoft.Json;

namespace Clients.Click.Models;

public sealed class PaymentReversalResponse : BaseResponse
{
    [JsonProperty("payment_id")]
    public string PaymentId { get; set; }
}
