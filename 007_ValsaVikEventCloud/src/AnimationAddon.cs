/*
 * Json.NET model for animation add-on settings, with each property mapped to a snake_case JSON
 * key. The DefaultValue attributes record fallbacks (photos_count 3, speed 1, the rest false or
 * 0). They take effect only when the serializer's DefaultValueHandling populates defaults;
 * otherwise a missing key leaves false or 0.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class AnimationAddon
    {
        /// <summary><c>gif_only</c> </summary>
        [JsonProperty("gif_only")]
        [DefaultValue(false)]
        public bool GifOnly { get; set; }

        /// <summary><c>enabled</c> </summary>
        [JsonProperty("enabled")]
        [DefaultValue(false)]
        public bool Enabled { get; set; }

        /// <summary><c>photos_count</c> </summary>
        [JsonProperty("photos_count")]
        [DefaultValue(3)]
        public int PhotosCount { get; set; }

        /// <summary><c>reverse</c> </summary>
        [JsonProperty("reverse")]
        [DefaultValue(false)]
        public bool Reverse { get; set; }
        
        /// <summary><c>speed</c> </summary>
        [JsonProperty("speed")]
        [DefaultValue(1)]
        public int Speed { get; set; }
        
        /// <summary><c>loop_count</c> </summary>
        [JsonProperty("loop_count")]
        [DefaultValue(0)]
        public int LoopCount { get; set; }
        
        /// <summary><c>upload</c> </summary>
        [JsonProperty("upload")]
        [DefaultValue(false)]
        public bool Upload { get; set; }
    }
}
