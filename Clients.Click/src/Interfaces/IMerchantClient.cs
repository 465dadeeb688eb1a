/*
 * Contract implemented by MerchantClient. All five methods are synchronous, and its success flags
 * are true only for a reply with error code 0.
 */
using Clients.Click.Models;

namespace Clients.Click.Interfaces;

public interface IMerchantClient
{
    bool CreateInvoice(string phoneNumber, decimal amount, string merchantTransId);
    string GetPayLink(decimal amount, string merchantTransId);
    GetPaymentStatusResponse GetPaymentStatus(string merchantTransId);
    bool PaymentReversal(string paymentId);
    bool PaymentFiscalization(FiscalRequest fiscalRequest);
}
