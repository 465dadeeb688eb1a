/*
 * Invoice reply. CreateInvoice reads only the inherited ErrorCode, not InvoiceId.
 */
using Clients.Click.Base;
using Newtonsoft.Json;

namespace Clients.Click.Models;

public sealed class CreateInvoiceResponse : BaseResponse
{
    [JsonProperty("invoice_id")]
    public string InvoiceId { get; set; }
}
