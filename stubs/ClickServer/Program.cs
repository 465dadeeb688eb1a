// Stand-in for the payment service's merchant API, which can't be reached here. It keeps invoices in
// memory and never pays them: a status stays 0. Each request must carry a valid Auth signature.
// A refusal is HTTP 200 with a non-zero error_code and an error_note saying why.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace ClickServer;

public static class Program
{
    private sealed class Invoice
    {
        public string MerchantTransId;
        public long InvoiceId;
        public long PaymentId;
        public string Day;
        public bool Reversed;
    }

    public static void Main(string[] args) => Start(File.ReadAllText(args[0])).WaitForShutdown();

    /// <summary>
    /// Starts listening on 127.0.0.1 at the port of the settings' server address (0 takes a free one;
    /// the returned app's Urls tell which).
    /// </summary>
    public static WebApplication Start(string settingsJson)
    {
        var settings = JsonNode.Parse(settingsJson)!;
        var serviceId = (int)settings["service_id"]!;
        var merchantUserId = settings["merchant_user_id"]!.ToString();
        var secretKey = (string)settings["secret_key"]!;
        var port = new Uri((string)settings["server"]!).Port;
        var invoices = new List<Invoice>();

        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
        var app = builder.Build();

        app.Use(async (context, next) =>
        {
            var parts = context.Request.Headers["Auth"].ToString().Split(':');
            if (parts.Length == 3 && parts[0] == merchantUserId && parts[1] == Sign(parts[2] + secretKey))
                await next();
            else
                await context.Response.WriteAsJsonAsync(Refusal("bad Auth signature"));
        });

        app.MapPost("/v2/merchant/invoice/create", (JsonObject body) =>
        {
            var merchantTransId = (string)body["merchant_trans_id"];
            lock (invoices)
            {
                if ((int?)body["service_id"] != serviceId) return Refusal("unknown service_id");
                if (string.IsNullOrEmpty((string)body["phone_number"])) return Refusal("empty phone_number");
                if (!((decimal?)body["amount"] > 0)) return Refusal("amount must be above 0");
                if (string.IsNullOrEmpty(merchantTransId) || invoices.Any(i => i.MerchantTransId == merchantTransId))
                    return Refusal("empty or used merchant_trans_id");

                var invoice = new Invoice
                {
                    MerchantTransId = merchantTransId, InvoiceId = invoices.Count + 1,
                    PaymentId = 1000 + invoices.Count + 1, Day = DateTime.Now.ToString("yyyy-MM-dd")
                };
                invoices.Add(invoice);
                return new JsonObject { ["error_code"] = 0, ["invoice_id"] = invoice.InvoiceId };
            }
        });

        app.MapGet("/v2/merchant/payment/status_by_mti/{service}/{merchantTransId}/{day}",
            (int service, string merchantTransId, string day) =>
            {
                lock (invoices)
                {
                    var invoice = invoices.FirstOrDefault(i => service == serviceId
                        && i.MerchantTransId == merchantTransId && i.Day == day);
                    return invoice == null
                        ? Refusal("payment not found")
                        : new JsonObject { ["error_code"] = 0, ["payment_id"] = invoice.PaymentId, ["payment_status"] = 0 };
                }
            });

        app.MapDelete("/v2/merchant/payment/reversal/{service}/{paymentId}", (int service, long paymentId) =>
        {
            lock (invoices)
            {
                var invoice = invoices.FirstOrDefault(i => service == serviceId && i.PaymentId == paymentId);
                if (invoice == null || invoice.Reversed) return Refusal("payment not found or already reversed");
                invoice.Reversed = true;
                return new JsonObject { ["error_code"] = 0, ["payment_id"] = paymentId };
            }
        });

        app.MapPost("/v2/merchant/payment/ofd_data/submit_items", (JsonObject body) =>
        {
            lock (invoices)
            {
                if ((int?)body["service_id"] != serviceId) return Refusal("unknown service_id");
                if (!invoices.Any(i => i.PaymentId.ToString() == body["payment_id"]?.ToString()))
                    return Refusal("payment not found");
                if (body["items"] is not JsonArray { Count: > 0 }) return Refusal("no items");
                return new JsonObject { ["error_code"] = 0 };
            }
        });

        app.Start();
        return app;
    }

    private static JsonObject Refusal(string note) => new() { ["error_code"] = -1, ["error_note"] = note };

    private static string Sign(string input) =>
        Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
}
