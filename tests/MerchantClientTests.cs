using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Clients.Click.Clients;
using Clients.Click.Enums;
using Clients.Click.Models;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using Serilog.Core;
using Xunit;

namespace Clients.Tests;

/// <summary>
/// Runs the payment-service stand-in in-process on a free loopback port.
/// </summary>
public sealed class ClickServerFixture : IDisposable
{
    private readonly WebApplication _server;

    public ClickConfig Config { get; } = new()
    {
        Server = "http://127.0.0.1:0", PayUrl = "https://pay.test", ServiceId = 11, MerchantId = 22,
        MerchantUserId = 33, SecretKey = "key"
    };

    public ClickServerFixture()
    {
        _server = ClickServer.Program.Start(JsonConvert.SerializeObject(Config));
        Config.Server = _server.Urls.First();
    }

    public void Dispose() => _server.StopAsync().Wait();
}

public class MerchantClientTests : IClassFixture<ClickServerFixture>
{
    private readonly MerchantClient _client;

    public MerchantClientTests(ClickServerFixture server) => _client = new MerchantClient(server.Config, Logger.None);

    private GetPaymentStatusResponse CreatePayment()
    {
        var merchantTransId = Guid.NewGuid().ToString();
        Assert.True(_client.CreateInvoice("998901234567", 1500.5m, merchantTransId));
        return _client.GetPaymentStatus(merchantTransId);
    }

    [Fact]
    public void CreateInvoice_is_false_when_refused_or_unreachable()
    {
        Assert.True(_client.CreateInvoice("998901234567", 10, "invoice-1"));
        // The same transaction id is refused as used, and an empty phone number is refused too.
        Assert.False(_client.CreateInvoice("998901234567", 10, "invoice-1"));
        Assert.False(_client.CreateInvoice("", 10, "invoice-2"));

        // Nothing is expected to listen on loopback port 1, so this covers a request that gets no
        // answer.
        var unreachable = new MerchantClient(new ClickConfig { Server = "http://127.0.0.1:1" }, Logger.None);
        Assert.False(unreachable.CreateInvoice("998901234567", 10, "invoice-3"));
    }

    [Fact]
    public void GetPayLink_fills_the_template_with_a_dot_decimal_under_any_culture()
    {
        var culture = CultureInfo.CurrentCulture;
        // ru-RU writes decimals with a comma, so the dot in the expected link shows the amount
        // ignores the current culture. The finally restores the culture for other tests.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Assert.Equal("https://pay.test/services/pay?service_id=11&merchant_id=22&amount=1500.50&transaction_param=order-7",
                _client.GetPayLink(1500.5m, "order-7"));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void GetPaymentStatus_reads_a_created_payment_and_refuses_an_unknown_one()
    {
        var status = CreatePayment();
        Assert.Equal(0, status.ErrorCode);
        Assert.False(string.IsNullOrEmpty(status.PaymentId));
        Assert.Equal(PaymentStatus.Created, status.PaymentStatus);

        Assert.NotEqual(0, _client.GetPaymentStatus("unknown").ErrorCode);
    }

    [Fact]
    public void PaymentReversal_is_true_once_for_a_known_payment()
    {
        var paymentId = CreatePayment().PaymentId;

        Assert.True(_client.PaymentReversal(paymentId));
        Assert.False(_client.PaymentReversal(paymentId));
        Assert.False(_client.PaymentReversal("999999"));
    }

    [Fact]
    public void PaymentFiscalization_sends_the_configured_service_id()
    {
        var items = new List<FiscalItem> { new() { Name = "Tea", Amount = 1, Price = 150050 } };

        Assert.True(_client.PaymentFiscalization(new FiscalRequest { ServiceId = 999, PaymentId = CreatePayment().PaymentId, Items = items }));
        Assert.False(_client.PaymentFiscalization(new FiscalRequest { PaymentId = "999999", Items = items }));
    }
}
