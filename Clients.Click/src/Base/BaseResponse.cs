/*
 * Error fields shared by API replies. A missing error_code stays null, which fails the "== 0"
 * success checks.
 */
using Newtonsoft.Json;

namespace Clients.Click.Base;

public class BaseResponse
{
    [JsonProperty("error_code")] 
    public int? ErrorCode { get; set; }
    
    [JsonProperty("error_note")]
    public string ErrorNote { get; set; }
}
