/*
 * Names a permission and its limit; Limit is a string here, while PlanPermission.Limit is an int.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class Permission
    {
        [JsonProperty("limit")]
        public string Limit { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
