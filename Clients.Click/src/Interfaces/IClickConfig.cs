/*
 * Settings that BaseClient, Authenticator and MerchantClient read for the server, the pay link and
 * request signing.
 */
namespace Clients.Click.Interfaces;

public interface IClickConfig
{
    int MerchantId { get; set; }
    int MerchantUserId { get; set; }
    string SecretKey { get; set; }
    string Server { get; set; }
    string PayUrl { get; set; }
    int ServiceId { get; set; }
}
