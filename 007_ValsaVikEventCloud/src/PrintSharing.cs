/*
 * Holds print sharing settings: an enabled switch, whether data is captured, what kind of data is
 * captured, and a print cap.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class PrintSharing
    {
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }


        [DefaultValue(false)]
        [JsonProperty("data_capture")]
        public bool DataCapture { get; set; }


        [DefaultValue("email")]
        [JsonProperty("data_capture_kind")]
        public string DataCaptureKind { get; set; }


        /// <summary>
        /// MaxPrints defaults to 0, which is also the int's own default.
        /// </summary>
        [DefaultValue(0)]
        [JsonProperty("max_prints")]
        public int MaxPrints { get; set; }

    }
}
