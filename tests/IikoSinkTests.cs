/*
 * Checks how IikoSink hands Serilog events to the host log held in the static PluginContext.Log.
 * Each level goes to one host method with the rendered message, and an attached exception takes
 * the two-argument Error.
 */
using System;
using System.Collections.Generic;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Clients.Tests;

public class IikoSinkTests
{
    private sealed class RecordingLog : ILog
    {
        public List<string> Calls { get; } = new();
        public void Error(string message) => Calls.Add($"Error {message}");
        public void Error(string message, Exception exception) => Calls.Add($"Error {message} / {exception.Message}");
        public void Info(string message) => Calls.Add($"Info {message}");
        public void Warn(string message) => Calls.Add($"Warn {message}");
    }

    [Fact]
    public void Routes_events_by_level_to_the_host_log()
    {
        var log = new RecordingLog();
        // PluginContext.Log is static, so this replaces it for everything else running in the
        // process too.
        PluginContext.Log = log;
        // A Verbose minimum lets the Debug event through, and the expected list shows Fatal
        // landing on Error and Debug on Info.
        var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger();

        logger.Error(new InvalidOperationException("boom"), "Order {Id} failed", 5);
        logger.Error("Order {Id} lost", 6);
        logger.Information("Order {Id} paid", 7);
        logger.Warning("warning");
        logger.Fatal("fatal");
        logger.Debug("debug");

        Assert.Equal(new[]
        {
            "Error Order 5 failed / boom", "Error Order 6 lost", "Info Order 7 paid",
            "Warn warning", "Error fatal", "Info debug"
        }, log.Calls);
    }
}
