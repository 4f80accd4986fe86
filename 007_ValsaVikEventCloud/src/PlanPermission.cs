/*
 * Pairs a Permission with a numeric limit, read from the "limit" and "permission" keys.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class PlanPermission
    {
        [JsonProperty("limit")]
        public int Limit { get; set; }

        [JsonProperty("permission")]
        public Permission Permission { get; set; }
    }
}
