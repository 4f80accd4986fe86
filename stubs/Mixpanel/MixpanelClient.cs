// Stand-in for Mixpanel's MixpanelClient (the package is not served). Mixpanel is a tracking
// service, so this plain stand-in writes each event to the trace instead of sending it.
using System.Diagnostics;
using Newtonsoft.Json;

namespace Mixpanel
{
    /// <summary>
    /// Tracks events for one project token.
    /// </summary>
    public class MixpanelClient
    {
        private readonly string token;

        public MixpanelClient(string token)
        {
            this.token = token;
        }

        /// <summary>
        /// Writes the event with its user and properties to the trace; returns true once written.
        /// </summary>
        public bool Track(string @event, object distinctId, object properties)
        {
            Trace.WriteLine(string.Format("Mixpanel ({0}): {1} for {2}: {3}", token, @event, distinctId, JsonConvert.SerializeObject(properties)));
            return true;
        }
    }
}
