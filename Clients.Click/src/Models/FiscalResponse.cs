/*
 * Fiscal reply, not derived from BaseResponse. Its non-nullable ErrorCode reads 0 when error_code
 * is absent.
 */
using Newtonsoft.Json;

namespace Clients.Click.Models;

public sealed class FiscalResponse
{
    [JsonProperty("error_code")]
    public int ErrorCode { get; set; }

    [JsonProperty("error_note")]
    public string ErrorMessage { get; set; }
}
