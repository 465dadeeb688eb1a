using System;
using System.Threading;
using RestSharp;
using Serilog;

namespace Clients.General.Extensions;

/// <summary>
/// Sync request helpers that log unsuccessful answers and retry requests that got no answer.
/// </summary>
public static class RestClientExtensions
{
    /// <summary>
    /// Sends the request once. An unsuccessful answer is logged as an error and returned as it is.
    /// </summary>
    public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger)
    {
        var response = RestClientSyncExtensions.Execute<T>(client, request);
        if (!response.IsSuccessful)
        {
            logger?.Error(response.ErrorException, "Запрос {Resource} не выполнен: {StatusCode} {ErrorMessage}",
                request.Resource, response.StatusCode, response.ErrorMessage);
        }

        return response;
    }

    /// <summary>
    /// While no answer came or the server answered 5xx, tries again at most retryCount more times,
    /// retryDelaySeconds apart. A 2xx or 4xx answer is returned at once. Returns the last response.
    /// </summary>
    public static RestResponse<T> SafeExecute<T>(this RestClient client, RestRequest request, ILogger logger,
        int retryCount, int retryDelaySeconds)
    {
        var response = client.Execute<T>(request, logger);
        for (var attempt = 1; attempt <= retryCount && NeedsRetry(response); attempt++)
        {
            logger?.Warning("Повтор {Attempt} из {RetryCount} запроса {Resource}", attempt, retryCount, request.Resource);
            Thread.Sleep(TimeSpan.FromSeconds(retryDelaySeconds));
            response = client.Execute<T>(request, logger);
        }

        return response;
    }

    private static bool NeedsRetry(RestResponse response) =>
        response.ResponseStatus != ResponseStatus.Completed || (int)response.StatusCode >= 500;
}
