/*
 * Telemetry channel that hands each item to the OnSend callback instead of transmitting it; Flush
 * and Dispose do nothing.
 */
using System;
using Microsoft.ApplicationInsights.Channel;

namespace IXRANEX.Lab
{
    class StubTelemetryChannel : ITelemetryChannel, IDisposable
    {
        /// <inheritdoc />
        public Action<ITelemetry> OnSend { get; set; }

        /// <inheritdoc />
        public bool? DeveloperMode { get; set; }

        /// <inheritdoc />
        public string EndpointAddress { get; set; }

        /// <inheritdoc />
        public void Dispose()
        {
        }

        /// <inheritdoc />
        public void Flush()
        {
        }

        /// <inheritdoc />
        public void Send(ITelemetry item)
        {
            // OnSend has no default, so Send throws NullReferenceException until a callback is
            // assigned.
            OnSend(item);
        }
    }
}
