/*
 * Shared setup for API clients. It builds one RestClient for the configured server with a
 * five-second timeout, at most two redirects, the Newtonsoft serializer and the signing
 * Authenticator. It also supplies a cache that defaults to a new CachingService.
 */
using Clients.Click.Interfaces;
using LazyCache;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;
using System.Net;
using RestSharp.Authenticators;

namespace Clients.Click.Base;

public abstract class BaseClient
{
    public IClickConfig ClickConfig { get; }
    public RestClient RestClient { get; set; }
    public IAppCache AppCache { get; }
    public ILogger Logger { get; }

    protected BaseClient(IClickConfig clickConfig, ILogger logger = null, IAppCache? appCache = null)
    {
        ClickConfig = clickConfig;
        Logger = logger;

        // This is a process-wide static setting, and every client constructor sets it again.
        ServicePointManager.UseNagleAlgorithm = false;
        // new Uri throws here if Server is null or not an absolute URI. Because deserialization
        // errors do not throw, a bad reply leaves response Data unset.
        var options = new RestClientOptions
        {
            BaseUrl = new Uri(ClickConfig.Server),
            MaxTimeout = (int)TimeSpan.FromSeconds(5).TotalMilliseconds,
            FollowRedirects = true,
            MaxRedirects = 2,
            ThrowOnDeserializationError = false,
            Expect100Continue = true
        };

        RestClient = new RestClient(options) { Authenticator = new Authenticator(ClickConfig, Logger) };
        RestClient.UseNewtonsoftJson();
        AppCache = appCache ?? new CachingService();
    }
}
