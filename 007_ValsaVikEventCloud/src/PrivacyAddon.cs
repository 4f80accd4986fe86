/*
 * Holds privacy add-on settings from JSON: two opt-ins, each with an on switch, a default state
 * and a prompt text, plus flags for saving locally and for skipping cloud storage.
 */
using Newtonsoft.Json;
using System;

namespace ValsaVik.EventCloud
{
    public class PrivacyAddon
    {
        [JsonProperty("id")]
        public Int32 Id { get; set; }

        [JsonProperty("enabled")]
        public Boolean Enabled { get; set; }

        /// <summary>
        /// None of these properties carries a DefaultValue, so absent booleans read as false and
        /// absent prompts as null.
        /// </summary>
        [JsonProperty("opt_in_1")]
        public Boolean OptIn1 { get; set; }

        [JsonProperty("opt_in_1_default")]
        public Boolean OptIn1Default { get; set; }

        [JsonProperty("opt_in_1_prompt")]
        public String OptIn1Prompt { get; set; }

        [JsonProperty("opt_in_2")]
        public Boolean OptIn2 { get; set; }

        [JsonProperty("opt_in_2_default")]
        public Boolean OptIn2Default { get; set; }

        [JsonProperty("opt_in_2_prompt")]
        public String OptIn2Prompt { get; set; }

        [JsonProperty("save_locally")]
        public Boolean SaveLocally { get; set; }

        [JsonProperty("no_cloud_storage")]
        public Boolean NoCloudStorage { get; set; }

    }
}
