using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Print settings: the printers in use, how many prints a guest may ask for and whether the
    /// kiosk captures the guest's details before printing.
    /// </summary>
    public class PrintManager : RegistrySettings
    {
        protected override string Prefix { get { return "Print."; } }

        public bool printEnabled { get; set; }
        public bool singlePrintOnly { get; set; }
        public int MaxPrints { get; set; } = 1;
        public bool DataCaptureEnabled { get; set; }
        public Print.DataCaptureModes DataCaptureMode { get; set; }
        public List<PrinterSettings> Printers { get; set; } = new List<PrinterSettings>();

        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", printEnabled),
                new JProperty("single_print_only", singlePrintOnly),
                new JProperty("data_capture_enabled", DataCaptureEnabled),
                new JProperty("data_capture_mode", DataCaptureMode.ToString()),
                new JProperty("max_prints", MaxPrints)).ToString();
        }
    }
}
