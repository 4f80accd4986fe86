using Newtonsoft.Json;
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// The signed-in user, from the user endpoint.
    /// </summary>
    public class User
    {
        [JsonProperty("company_id")]
        public int CompanyId { get; set; }

        /// <summary>
        /// Names of what the user's plan allows, such as "unlimited_events". Empty, not null, when absent.
        /// </summary>
        [JsonProperty("permissions")]
        public List<string> Permissions { get; set; } = new List<string>();
    }
}
