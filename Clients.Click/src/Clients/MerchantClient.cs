/*
 * Calls the merchant API through the signed RestClient from BaseClient: invoice creation, pay-link
 * building, status lookup, reversal and fiscal data submission. Exceptions inside the try blocks
 * become a logged false, an empty string or a synthetic status object. The fiscal call serializes
 * its request before its try block, so errors there still reach the caller. Success means a parsed
 * reply whose error code is 0.
 */
using System;
using Clients.Click.Base;
using Clients.Click.Enums;
using Clients.Click.Interfaces;
using Clients.Click.Models;
using LazyCache;
using Newtonsoft.Json;
using RestSharp;
using Serilog;
using Clients.General.Extensions;
using Method = RestSharp.Method;

namespace Clients.Click.Clients;

public class MerchantClient : BaseClient, IMerchantClient
{
    private const string CreatePath = "/v2/merchant/invoice/create";
    private const string PayLink = "{0}/services/pay?service_id={1}&merchant_id={2}&amount={3}&transaction_param={4}";
    private const string PaymentStatusPath = "/v2/merchant/payment/status_by_mti/{0}/{1}/{2}";
    private const string PaymentReversalPath = "/v2/merchant/payment/reversal/{0}/{1}";
    private const string FiscalizationPath = "/v2/merchant/payment/ofd_data/submit_items";

    public MerchantClient(IClickConfig clickConfig, ILogger logger, IAppCache? appCache = null) 
        : base(clickConfig, logger, appCache)
    {
    }

    /// <summary>
    /// Returns true only when the reply parsed and its error_code is 0. A null Data or a missing
    /// code gives false. Logs through the static Serilog Log, not the injected Logger.
    /// </summary>
    public bool CreateInvoice(string phoneNumber, decimal amount, string merchantTransId)
    {
        try
        {
            var request = new RestRequest(CreatePath, Method.Post)
                .AddJsonBody(new CreateInvoiceBody
                {
                    ServiceId = ClickConfig.ServiceId,
                    PhoneNumber = phoneNumber,
                    Amount = amount,
                    MerchantTransId = merchantTransId
                }, "application/json")
                .AddHeader("Content-Type", "application/json")
                .AddHeader("Accept", "application/json");

            var response = RestClient.SafeExecute<CreateInvoiceResponse>(request, Log.Logger, 2, 0);
            return response.Data?.ErrorCode == 0;
        }
        catch (Exception e)
        {
            Log.Error(e, "Не удалось создать инвойс: {ErrorMessage}", e.Message);
            return false;
        }
    }

    /// <summary>
    /// Builds the link locally and sends no request. Example: amount 1500.5 formats as "1500.50";
    /// the comma replacement keeps a dot in cultures that would write "1500,50".
    /// </summary>
    public string GetPayLink(decimal amount, string merchantTransId)
    {
        try
        {
            return string.Format(PayLink, ClickConfig.PayUrl, ClickConfig.ServiceId, ClickConfig.MerchantId,
                amount.ToString("f2").Replace(",", "."), merchantTransId);
        }
        catch (Exception e)
        {
            Log.Error(e, "Не удалось создать платежную ссылку: {ErrorMessage}", e.Message);
            return string.Empty;
        }
    }

    /// <summary>
    /// Sends a GET for the service and merchant transaction id, dated with today's local date as
    /// yyyy-MM-dd. The parsed Data is returned as is and can be null.
    /// </summary>
    public GetPaymentStatusResponse GetPaymentStatus(string merchantTransId)
    {
        try
        {
            var request = new RestRequest(
                    string.Format(PaymentStatusPath, ClickConfig.ServiceId, merchantTransId, DateTime.Now.ToString("yyyy-MM-dd")))
                .AddHeader("Accept", "application/json");

            return RestClient.Execute<GetPaymentStatusResponse>(request, Log.Logger).Data;
        }
        catch (Exception e)
        {
            Log.Error(e, "Не удалось получить статус: {ErrorMessage}", e.Message);

            // The exception's HResult becomes ErrorCode, its Source becomes the note, and
            // PaymentId is "0". Because None equals Created, the status alone cannot tell this
            // result from a created payment.
            return new GetPaymentStatusResponse
            {
                ErrorCode = e.HResult,
                ErrorNote = e.Source,
                PaymentId = "0",
                PaymentStatus = PaymentStatus.None
            };
        }
    }

    /// <summary>
    /// Sends a DELETE for the service and payment id. A reply with no Data throws when ErrorCode is
    /// read and is caught as false.
    /// </summary>
    public bool PaymentReversal(string paymentId)
    {
        try
        {
            var request = new RestRequest(string.Format(PaymentReversalPath, ClickConfig.ServiceId, paymentId),
                    Method.Delete)
                .AddHeader("Accept", "application/json");

            var response = RestClient.SafeExecute<PaymentReversalResponse>(request, Log.Logger, 2, 0);

            return response.Data.ErrorCode == 0;
        }
        catch (Exception e)
        {
            Log.Error(e, "Не удалось отменить платеж: {ErrorMessage}", e.Message);
            return false;
        }
    }

    /// <summary>
    /// Overwrites the caller's ServiceId, then serializes and logs the full JSON before the try
    /// block, so errors from those steps reach the caller.
    /// </summary>
    public bool PaymentFiscalization(FiscalRequest fiscalRequest)
    {
        fiscalRequest.ServiceId = ClickConfig.ServiceId;
        var json = JsonConvert.SerializeObject(fiscalRequest);
        Logger.Information("Данные для фискализации: {Json}", json);

        try
        {
            var request = new RestRequest(FiscalizationPath, Method.Post)
                .AddStringBody(json, DataFormat.Json)
                .AddHeader("Accept", "application/json");

            // FiscalResponse.ErrorCode is a plain int, so a reply without error_code reads as 0
            // and counts as success. A null Data throws and lands in a catch.
            var response = RestClient.SafeExecute<FiscalResponse>(request, Logger, 25, 25);
            return response?.Data.ErrorCode == 0;
        }
        catch (JsonReaderException e)
        {
            // Failures to parse the reply body are logged separately from other send failures.
            Logger.Error(e, "Не удалось десериализовать ответ: " + e.Message);
            return false;
        }
        catch (Exception e)
        {
            Logger.Error(e, "Не удалось отправить данные для фискализации: {ErrorMessage}", e.Message);
            return false;
        }
    }
}
