/*
 * Describes a billing plan: its id, amount, interval text and permissions, each a PlanPermission
 * that pairs a limit with a Permission.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    public class Plan
    {
        [JsonProperty("id")]
        public int Id { get; set; }


        [JsonProperty("amount")]
        public int Amount { get; set; }


        [JsonProperty("interval")]
        public string Interval { get; set; }

        [JsonProperty("plan_permissions")]
        public List<PlanPermission> PlanPermissions { get; set; }
    }
}
