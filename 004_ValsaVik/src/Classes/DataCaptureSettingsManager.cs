using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Whether the guests' details are captured, and where they may be kept.
    /// </summary>
    public class DataCaptureSettingsManager : RegistrySettings
    {
        protected override string Prefix { get { return "DataCapture."; } }

        public bool dataCapturingEnabled { get; set; }
        public bool ForceUserPrivacy { get; set; }
        public bool NoCloudStorage { get; set; }
        public bool LocalDataCapture { get; set; }

        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", dataCapturingEnabled),
                new JProperty("force_user_privacy", ForceUserPrivacy)).ToString();
        }
    }
}
