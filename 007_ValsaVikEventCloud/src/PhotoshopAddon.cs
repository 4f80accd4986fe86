/*
 * Holds the Photoshop add-on's id and enabled flag as read from JSON.
 */
using System;
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class PhotoshopAddon
    {
        [JsonProperty("id")]
        public Int32 Id { get; set; }

        [JsonProperty("enabled")]
        public Boolean Enabled { get; set; }

    }
    
    
}
