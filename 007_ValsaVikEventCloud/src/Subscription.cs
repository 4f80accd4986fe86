/*
 * Describes a subscription: id, plan, status text, whether it cancels at period end, and when the
 * current period ends.
 */
using System;
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class Subscription
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("cancel_at_period_end")]
        public bool CancelAtPeriodEnd { get; set; }

        /// <summary>
        /// Nullable, so a missing or null date is accepted and reads as null instead of failing.
        /// </summary>
        [JsonProperty("current_period_end")]
        public DateTime? CurrentPeriodEnd { get; set; }

        [JsonProperty("plan")]
        public Plan Plan { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }
}
