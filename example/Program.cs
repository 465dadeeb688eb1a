/*
 * Runs each merchant call once from the command line: args[0] names a JSON settings file, then
 * come the phone number, the amount and the merchant transaction id. It creates the invoice and
 * prints the pay link. It then looks up the status by the same transaction id and passes that
 * status's payment id to fiscalization and reversal, which get null when no status came back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Clients.Click.Clients;
using Clients.Click.Models;
using Newtonsoft.Json;
using Plugin.Extension;
using Serilog;

// Does the host's part: the global logger goes through IikoSink, the settings come from a JSON file.
Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.IikoSink().CreateLogger();

var config = JsonConvert.DeserializeObject<ClickConfig>(File.ReadAllText(args[0]));
var client = new MerchantClient(config, Log.Logger);
var (phoneNumber, amount, merchantTransId) = (args[1], decimal.Parse(args[2], CultureInfo.InvariantCulture), args[3]);

Console.WriteLine($"Invoice created: {client.CreateInvoice(phoneNumber, amount, merchantTransId)}");
Console.WriteLine($"Pay link: {client.GetPayLink(amount, merchantTransId)}");

var status = client.GetPaymentStatus(merchantTransId);
Console.WriteLine(status == null
    ? "Status: null"
    : $"Status: error {status.ErrorCode} {status.ErrorNote}, payment {status.PaymentId}, {status.PaymentStatus}");

// Price is in hundredths of the amount, so 1500.50 becomes 150050, and the cast drops any smaller
// fraction.
var item = new FiscalItem { Name = $"Order {merchantTransId}", Amount = 1, Price = (ulong)(amount * 100) };
var fiscalRequest = new FiscalRequest { PaymentId = status?.PaymentId, Items = new List<FiscalItem> { item } };
Console.WriteLine($"Fiscalized: {client.PaymentFiscalization(fiscalRequest)}");
Console.WriteLine($"Reversed: {client.PaymentReversal(status?.PaymentId)}");
