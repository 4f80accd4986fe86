/*
 * Carries user identity fields for Intercom as JSON: email, name, user id, role, a user hash and
 * one untyped value.
 */
using Newtonsoft.Json;
using System;

namespace ValsaVik.EventCloud
{
    public class Intercom
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("user_id")]
        public string UserId { get; set; }


        /// <summary>
        /// Unlike the snake_case keys around it, this key is written out as "Role" with a capital
        /// R.
        /// </summary>
        [JsonProperty("Role")]
        public string Role { get; set; }

        /// <summary>
        /// Typed as object, so any JSON value is accepted without conversion.
        /// </summary>
        [JsonProperty("LastseenCyrivik")]
        public Object LastseenCyrivik { get; set; }




        [JsonProperty("user_hash")]
        public string UserHash { get; set; }
    }
}
