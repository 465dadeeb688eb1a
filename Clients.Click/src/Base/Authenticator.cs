/*
 * Signs outgoing requests with an Auth header of the form "merchantUserId:sign:timestamp". The
 * sign is the lowercase SHA-1 hex digest of the current Unix seconds joined directly with the
 * secret key. BaseClient attaches this to its RestClient, so RestSharp calls Authenticate before
 * each send. Any failure is logged and the request is still sent, just without the header.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Clients.Click.Interfaces;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;

namespace Clients.Click.Base;

public class Authenticator : IAuthenticator
{
    private const string AuthHeaderName = "Auth";
    private readonly IClickConfig _clickConfig;
    private readonly ILogger _logger;

    public Authenticator(IClickConfig clickConfig, ILogger logger)
    {
        _clickConfig = clickConfig;
        _logger = logger;
    }

    /// <summary>
    /// Completes synchronously and recomputes the header on every call, so each request carries a
    /// timestamp taken at its own send time.
    /// </summary>
    public ValueTask Authenticate(RestClient client, RestRequest request)
    {
        if (client == null)
            return default;

        if (request == null)
            return default;

        try
        {
            request.AddOrUpdateHeader(AuthHeaderName, GetAuthValue());
            return default;
        }
        catch (Exception e)
        {
            _logger?.Error(e, "Ошибка авторизации: {ErrorMessage}", e.Message);
            return default;
        }
    }

    /// <summary>
    /// Example: MerchantUserId 42 at time T gives "42:&lt;40 hex chars&gt;:T", because SHA-1 yields
    /// 20 bytes and each byte becomes two hex digits.
    /// </summary>
    private string GetAuthValue()
    {
        var timestamp = DateTimeOffset.Now.ToUnixTimeSeconds();
        var sign = Hash($"{timestamp}{_clickConfig.SecretKey}");
        return $"{_clickConfig.MerchantUserId}:{sign}:{timestamp}";
    }

    private string Hash(string input)
    {
        using var cryptoProvider = new SHA1Managed();
        var bytes = cryptoProvider.ComputeHash(Encoding.UTF8.GetBytes(input));
        var builder = new StringBuilder(bytes.Length * 2);
        foreach (var partByte in bytes)
        {
            builder.Append(partByte.ToString("x2"));
        }

        return builder.ToString();
    }
}
