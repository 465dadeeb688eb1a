/*
 * Checks the Auth header that Authenticator adds: none when the client is null, exactly one after
 * two calls, and a value made of the merchant user id, a signature and a third part joined by
 * colons.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Clients.Click.Base;
using Clients.Click.Models;
using RestSharp;
using Xunit;

namespace Clients.Tests;

public class AuthenticatorTests
{
    [Fact]
    public async Task Adds_one_signed_auth_header()
    {
        var authenticator = new Authenticator(new ClickConfig { MerchantUserId = 7, SecretKey = "secret" }, null);
        var request = new RestRequest("/");

        await authenticator.Authenticate(null, request);
        Assert.DoesNotContain(request.Parameters, p => p.Name == "Auth");

        await authenticator.Authenticate(new RestClient(), request);
        await authenticator.Authenticate(new RestClient(), request);

        var parts = Assert.Single(request.Parameters, p => p.Name == "Auth").Value!.ToString()!.Split(':');
        // The signature is the lowercase hex SHA-1 of the third part followed by the secret key,
        // and SHA-1's 20 bytes give the 40 characters checked below.
        var expectedSign = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(parts[2] + "secret"))).ToLowerInvariant();
        Assert.Equal("7", parts[0]);
        Assert.Equal(expectedSign, parts[1]);
        Assert.Equal(40, parts[1].Length);
    }
}
