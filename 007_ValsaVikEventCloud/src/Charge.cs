/*
 * Json.NET model for the result of a charge request, which ApiClient.PostCharge accepts on 200 or
 * 201. Every scalar is nullable, so a key missing from the response reads as null rather than 0 or
 * a default date. The nested balance object deserializes into Balance.
 */
using Newtonsoft.Json;
using System;

namespace ValsaVik.EventCloud
{
    public class Charge
    {
        /// <summary> <c>amount</c></summary>
        [JsonProperty("amount")]
        public int? Amount { get; set; }

        /// <summary> <c>balance</c></summary>
        [JsonProperty("balance")]
        public Balance Balance { get; set; }

        /// <summary> <c>created_at</c></summary>
        [JsonProperty("created_at")]
        public DateTime? CreatedAt { get; set; }

        /// <summary> <c>description</c></summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary> <c>price</c></summary>
        [JsonProperty("price")]
        public double? Price { get; set; }

        /// <summary> <c>total</c></summary>
        [JsonProperty("total")]
        public double? Total { get; set; }

        /// <summary> <c>text_credits_count</c> </summary>
        [JsonProperty("text_credits_count")]
        public int? TextCreditsCount { get; set; }
    }
}
