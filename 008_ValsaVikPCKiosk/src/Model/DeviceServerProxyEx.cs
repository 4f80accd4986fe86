/*
 * Extends the device-server proxy so the kiosk's shared static state in ServiceProvider gets
 * refreshed after a successful login and whenever ReloadCustomFiles is called. A reload first
 * copies the proxy's settings into ServiceProvider. It then fetches four custom screen images and
 * turns each into a frozen ImageBrush, or clears that brush when no usable image came back. It
 * also decodes the disclaimer as UTF-8 text and, in kiosk mode, records the ID of the last event
 * file. Image downloads that fail are logged and treated as absent rather than thrown.
 */
using System;
using System.Linq;

using ValsaVik.Client;
using ValsaVik.Client.Data;
using System.Windows.Media.Imaging;
using ValsaVik.Common;
using System.Windows;
using ValsaVik.Common.Logging;
using System.Windows.Media;
using ValsaVik.Common.Imaging;
using System.Text;

namespace ValsaVik.PCKiosk.Model
{
    internal class DeviceServerProxyEx : DeviceServerProxy
    {
        public DeviceServerProxyEx(string workingDirectory) : base(workingDirectory, true)
        { }

        /// <summary>
        /// Runs after the base proxy logs in; settings are published before the images so the
        /// colour bindings update first.
        /// </summary>
        protected override void LoginSuccessful()
        {
            ServiceProvider.Settings = Settings;
            ReloadCustomFiles();
        }

        internal void ReloadCustomFiles()
        {
            // Repeated here so callers other than LoginSuccessful (such as the NewSettings
            // handler) also push the current settings, which raises the colour change
            // notifications.
            ServiceProvider.Settings = Settings;

            // Goes through the static ServiceProvider.DeviceServer instance rather than this, and
            // gets null on any load failure.
            var idleScreenImage = ServiceProvider.DeviceServer.GetCustomFileAsImage(EventFileType.IdleScreen);
            if (idleScreenImage != null)
            {
                ServiceProvider.IdleScreen = new ImageBrush(idleScreenImage);
                // Freezing makes the brush read-only, so views can share it across threads and
                // cannot change it.
                ServiceProvider.IdleScreen.Freeze();
            }
            else
            {
                // Clearing means an image removed on the server stops being shown after the next
                // reload.
                ServiceProvider.IdleScreen = null;
            }

            var thankYouScreenImage = ServiceProvider.DeviceServer.GetCustomFileAsImage(EventFileType.ThankYouScreen);
            if (thankYouScreenImage != null)
            {
                ServiceProvider.ThankYouImage = new ImageBrush(thankYouScreenImage);
                ServiceProvider.ThankYouImage.Freeze();
            }
            else
            {
                ServiceProvider.ThankYouImage = null;
            }

            var backgroundImage = ServiceProvider.DeviceServer.GetCustomFileAsImage(EventFileType.Background);
            if (backgroundImage != null)
            {
                ServiceProvider.CustomBackground = new ImageBrush(backgroundImage);
                ServiceProvider.CustomBackground.Freeze();
            }
            else
            {
                ServiceProvider.CustomBackground = null;
            }

            var SharingScreenBackgroundImage = ServiceProvider.DeviceServer.GetCustomFileAsImage(EventFileType.SharingScreenBackground);
            if (SharingScreenBackgroundImage != null)
            {
                ServiceProvider.SharingScreenBackground = new ImageBrush(SharingScreenBackgroundImage);
                ServiceProvider.SharingScreenBackground.Freeze();
            }
            else
            {
                ServiceProvider.SharingScreenBackground = null;
            }

            // A null file becomes an empty array and decodes to an empty string, so nothing is
            // assigned and the previous disclaimer stays (unlike the images, which are cleared).
            var disclaimer = Encoding.UTF8.GetString(ServiceProvider.DeviceServer.GetCustomFile(EventFileType.Disclaimer)??new byte[0]);
            if (!string.IsNullOrEmpty(disclaimer))
                ServiceProvider.Disclaimer = disclaimer;

            if (ServiceProvider.KioskMode)//This must be called so to interact with cigarette pack event because after receiving cigarette
                //pack event, kiosk will request files with LastFileId and we don't keep LastFileId on PCKiosk. on the other hand it cannot
                //filter files when GetEventFiles request is received from PCKiosk because they are different in device.
            {
                // If no event files come back, lastFileId keeps its earlier value.
                var files = GetEventFiles(null);
                if (files.Any())
                    lastFileId = files.Last().ID;
            }
        }

        /// <summary>
        /// Downloads the raw bytes through the base class and converts them with ImagingTools; any
        /// exception, from the download or the decoding, is logged and reported as null.
        /// </summary>
        private BitmapImage GetCustomFileAsImage(EventFileType fileType)
        {
            BitmapImage image = null;
            try
            {
                var fileData = base.GetCustomFile(fileType);
                image = ImagingTools.GetBimapImage(fileData);
            }
            catch (Exception e)
            {
                Logger.Error(e, "GetCustomFileAsImage call has failed.");
                image = null;
            }

            return image;
        }

    }
}
