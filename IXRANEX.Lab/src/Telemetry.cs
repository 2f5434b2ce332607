/*
 * Wraps an Application Insights client as static state. Initialize builds a disk-backed server
 * channel and a client that stamps each item with a serial number and session context. The Track
 * methods then forward to that client. Until Initialize or InitializeTestDummy has run, the client
 * is null and every Track call is quietly skipped. Operations started by TrackOperation are marked
 * and enriched through the helpers that take the returned IDisposable. MetricsExtensions turns
 * sequences into indexed dictionaries to send along with events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Channel;
using Microsoft.ApplicationInsights.Extensibility.Implementation;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.ApplicationInsights.WindowsServer.TelemetryChannel;

namespace IXRANEX.Lab
{
    public static class Telemetry
    {
        /// <summary>
        /// One initializer instance, created in the static constructor, is shared by the live and
        /// test clients, so a serial number set through SetDeviceId before or after Initialize
        /// reaches every item sent afterward.
        /// </summary>
        private static readonly SerialNumberInitializer _serialNumberInitializer;

        static Telemetry()
        {
            _serialNumberInitializer = new SerialNumberInitializer();
        }

        private static ServerTelemetryChannel _channel;
        private static TelemetryClient _tc;

        public static void Initialize(string LicenseName, string version)
        {
            // Items the channel cannot send yet are kept under this folder, which is created first
            // if absent.
            string storageFolder = Path.Combine(PrivovioCommonFolders.AppFolder, "Telemetry");
            Directory.CreateDirectory(storageFolder);

            _channel = new ServerTelemetryChannel
            {
                StorageFolder = storageFolder
            };

            var config = new TelemetryConfiguration("YOUR_INSTRUMENTATION_KEY", _channel);
            config.TelemetryInitializers.Add(_serialNumberInitializer);
            config.TelemetryInitializers.Add(new OperationCorrelationTelemetryInitializer());
            _tc = new TelemetryClient(config);

            // Context values are set once per Initialize call, so each call starts a new session
            // id.
            PopulateContext(_tc.Context, LicenseName, version);
        }

        private static void PopulateContext(TelemetryContext c, string licensename, string version)
        {
            c.Component.Version = version;
            c.Device.OperatingSystem = Environment.OSVersion.ToString();
            c.Session.Id = Guid.NewGuid().ToString();
            c.User.AccountId = licensename;
            c.Cloud.RoleInstance = licensename;
            c.Properties["Language"] = CultureInfo.InstalledUICulture.EnglishName;
        }

        public static void Flush()
        {
            _channel?.Flush();

            // Blocks the caller for half a second after the flush request; when Initialize has not
            // run, only the wait happens.
            Task.Delay(500).Wait();
        }

        //allows to track how long stuff like import took
        public static IDisposable TrackOperation(string operationName)
        {
            // Returns null before initialization; disposing the holder ends the operation and
            // sends it with its duration, Success flag and any added values.
            return _tc?.StartOperation<DependencyTelemetry>(operationName);
        }

        /// <summary>
        /// Tracks application event
        /// </summary>
        /// <param name="eventName">Event name</param>
        /// <param name="properties">Any properties you want to send along</param>
        /// <param name="metrics">Any metrics you want to send along</param>
        public static void TrackEvent(
            string eventName,
            Dictionary<string, string> properties = null,
            Dictionary<string, double> metrics = null)
        {
            _tc?.TrackEvent(eventName, properties, metrics);
        }

        public static void TrackMetric(string name, double value)
        {
            _tc?.TrackMetric(name, value);
        }

        /// <summary>
        /// Track code exception
        /// </summary>
        public static void TrackException(Exception exp)
        {
            _tc?.TrackException(exp);
        }

        public static void TrackTrace(string message)
        {
            _tc?.TrackTrace(message);
        }

        public static void SetDeviceModel(string model)
        {
            // Model is set on the shared client context, so it applies to items tracked after this
            // call.
            if (_tc?.Context?.Device != null)
                _tc.Context.Device.Model = model;
        }

        public static void SetDeviceId(string Id)
        {
            _serialNumberInitializer.CurrentSerialNumber = Id;
        }

        public static void Failed(IDisposable operation)
        {
            Success(operation, false);
        }

        public static void Succeeded(IDisposable operation)
        {
            Success(operation, true);
        }

        public static void Success(IDisposable operation, bool success)
        {
            // Anything not returned by TrackOperation, including null, matches no holder and is
            // ignored.
            if (operation is IOperationHolder<DependencyTelemetry> op)
                op.Telemetry.Success = success;
        }
        
        public static void AddMetrics(IDisposable operation, IReadOnlyDictionary<string, double> metrics)
        {
            // Existing keys are overwritten; a null dictionary throws once the holder matches.
            if (operation is IOperationHolder<DependencyTelemetry> op)
                foreach (var m in metrics)
                    op.Telemetry.Metrics[m.Key] = m.Value;
        }

        public static void AddProperties(IDisposable operation, IReadOnlyDictionary<string, string> properties)
        {
            if (operation is IOperationHolder<DependencyTelemetry> op)
                foreach (var p in properties)
                    op.Telemetry.Properties[p.Key] = p.Value;
        }

        public static void TrackPageView(string name, Dictionary<string, string> properties = null, Dictionary<string, double> metrics = null)
        {
            // The page view is built even without a client; properties and metrics are copied one
            // pair at a time.
            PageViewTelemetry pvt = new PageViewTelemetry(name);
            if (properties != null)
                foreach (var p in properties)
                    pvt.Properties.Add(p);
            if (metrics != null)
                foreach (var m in metrics)
                    pvt.Metrics.Add(m);

            _tc?.TrackPageView(pvt);
        }

        /// <summary>
        /// Copies every pair into one new dictionary; a key found in two inputs, e.g. "Lane 0" in
        /// both, makes Add throw ArgumentException.
        /// </summary>
        public static Dictionary<TKey, TValue> Merge<TKey, TValue>(params IDictionary<TKey, TValue>[] inputs)
        {
            var output = new Dictionary<TKey, TValue>();

            foreach (var dictionary in inputs)
                foreach (var pair in dictionary)
                    output.Add(pair.Key, pair.Value);

            return output;
        }

        #region Tests

        /// <summary>
        /// Replaces the client with one whose stub channel appends each sent item to the returned
        /// list, so tests can inspect telemetry without a network; the disk channel field is left
        /// as it was.
        /// </summary>
        public static List<ITelemetry> InitializeTestDummy()
        {
            var conf = new TelemetryConfiguration();
            var sendItems = new List<ITelemetry>();
            conf.TelemetryChannel = new StubTelemetryChannel
            {
                OnSend = sendItems.Add,
            };
            conf.InstrumentationKey = Guid.NewGuid().ToString();
            conf.TelemetryInitializers.Add(_serialNumberInitializer);
            conf.TelemetryInitializers.Add(new OperationCorrelationTelemetryInitializer());
            _tc = new TelemetryClient(conf);
            return sendItems;
        }

        #endregion
    }

    public static class MetricsExtensions
    {
        public static Dictionary<string, double> ToMetrics(this IEnumerable<double> sequence, string name)
        {
            var output = new Dictionary<string, double>();

            int i = 0;
            foreach (var x in sequence)
            {
                // Keys pair the name with the zero-based position, so {3, 5} named "Lane" gives
                // "Lane 0" = 3 and "Lane 1" = 5, and no two values share a key.
                output.Add($"{name} {i}", x);
                i++;
            }

            return output;
        }


        public static Dictionary<string, double> ToMetrics(this IEnumerable<int> sequence, string name)
        {
            var output = new Dictionary<string, double>();

            int i = 0;
            foreach (var x in sequence)
            {
                // Same keys as the double version; each int is widened to double.
                output.Add($"{name} {i}", x);
                i++;
            }

            return output;
        }

        /// <summary>
        /// Same as Telemetry.Merge: duplicate keys across inputs throw.
        /// </summary>
        public static Dictionary<TKey, TValue> Merge<TKey, TValue>(params IDictionary<TKey, TValue>[] inputs)
        {
            var output = new Dictionary<TKey, TValue>();

            foreach (var dictionary in inputs)
                foreach (var pair in dictionary)
                    output.Add(pair.Key, pair.Value);

            return output;
        }

        //Converts any IEnumerable<T> to a Dictionary acceptable for properties, so we can easily send aggregate information along with events
        public static Dictionary<string, string> ToProperties<T>(this IEnumerable<T> seq, string name)
        {
            var output = new Dictionary<string, string>();

            int i = 0;
            foreach (var x in seq)
            {
                // Each element's ToString becomes the value, so a null element throws
                // NullReferenceException.
                output.Add($"{name} {i}", x.ToString());
                i++;
            }

            return output;
        }
    }

    //Allows us to differentiate between devices using the same server
    class SerialNumberInitializer : ITelemetryInitializer
    {
        public string CurrentSerialNumber { get; set; }

        public void Initialize(ITelemetry telemetry)
        {
            // Runs on every item sent; the property holds null until SetDeviceId is called.
            telemetry.Context.Properties["SerialNumber"] = CurrentSerialNumber;
        }
    }
}
