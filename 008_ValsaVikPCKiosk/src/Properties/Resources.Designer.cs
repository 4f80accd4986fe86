namespace ValsaVik.PCKiosk.Properties {
    /// <summary>
    /// The program's resources. Icon.ico is embedded by the project file under
    /// "ValsaVik.PCKiosk.Properties.Icon.ico".
    /// </summary>
    internal class Resources {
        
        private static global::System.Drawing.Icon icon;
        
        /// <summary>
        /// The tray icon, read from the embedded Icon.ico on first use.
        /// </summary>
        internal static global::System.Drawing.Icon Icon {
            get {
                if (icon == null) {
                    using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("ValsaVik.PCKiosk.Properties.Icon.ico")) {
                        icon = new global::System.Drawing.Icon(stream);
                    }
                }
                return icon;
            }
        }
    }
}
