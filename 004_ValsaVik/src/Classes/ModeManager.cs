namespace ValsaVik.Classes
{
    /// <summary>
    /// How the clients present the event: kiosk or PC booth mode, the sharing buttons they show
    /// and their background images.
    /// </summary>
    public class ModeManager : RegistrySettings
    {
        protected override string Prefix { get { return "Mode."; } }

        public bool KioskMode { get; set; } = true;
        public bool PCMode { get; set; }
        public bool EnableEmail { get; set; } = true;
        public bool EnableFaceBook { get; set; } = true;
        public bool EnablePrint { get; set; } = true;
        public bool EnableTwitter { get; set; } = true;
        public string BackgroundImage { get; set; } = string.Empty;
        public string IpadBackgroundImage { get; set; } = string.Empty;
        public string IpadBackgroundImagePortrait { get; set; } = string.Empty;
        public string SharingScreenBackground { get; set; } = string.Empty;
    }
}
