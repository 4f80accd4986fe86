using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ValsaVik.Common.Logging;

namespace ValsaVik.PCKiosk.Model
{
    /// <summary>
    /// The WebBrowser control renders in IE7 mode unless the program is listed under
    /// FEATURE_BROWSER_EMULATION, so the sign-in pages of the sharing services would not work.
    /// </summary>
    public static class WebBrowserHelper
    {
        private const string BrowserEmulationKey = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// IE11 edge mode, whatever DOCTYPE the page declares.
        /// </summary>
        private const int Ie11Edge = 11001;

        /// <summary>
        /// Lists this program's executable name under the current user's key. A failure is only
        /// logged: the browser then keeps its default mode.
        /// </summary>
        public static void FixBrowserVersion()
        {
            try
            {
                string exeName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                using (var key = Registry.CurrentUser.CreateSubKey(BrowserEmulationKey))
                {
                    if (key != null)
                        key.SetValue(exeName, Ie11Edge, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Setting the browser emulation mode has failed.");
            }
        }
    }
}
