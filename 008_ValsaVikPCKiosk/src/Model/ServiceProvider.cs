/*
 * Holds the PC kiosk's application-wide state in one static class: the single device-server proxy,
 * the current settings, custom screen brushes, the disclaimer, the selected files and a tray icon.
 * The static constructor creates the proxy and subscribes to its NewSettings event. It then seeds
 * default settings with every sharing and print option disabled and default colours, so the UI has
 * values before the server answers. When the proxy reports new settings they are copied in and the
 * custom files reloaded, and assigning Settings raises StaticPropertyChanged so bindings re-read
 * the colour brushes. Kiosk mode and its image count are read lazily from the registry and written
 * back when set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows;
using ValsaVik.Client;
using ValsaVik.Client.Data;
using ValsaVik.Common;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using ValsaVik.PCKiosk.ViewModel;
using System.Windows.Forms;
using System.Windows.Input;
namespace ValsaVik.PCKiosk.Model
{
    internal static class ServiceProvider
    {
        /// <summary>
        /// Matched as suffixes ignoring case, so the upper-case spelling also covers lower-case
        /// file names.
        /// </summary>
        private static string[] extensions = new string[]
            {
            ".BMP", ".DIB", ".RLE", ".JPG", ".JPEG", ".JPE", ".JFIF", ".GIF", ".TIF", ".TIFF", ".PNG"
            };

        private static bool hideCursor = false;
        /// <summary>
        /// Both nullable caches stay null until the registry has been read once.
        /// </summary>
        private static int? kioskModeImagesCount;
        private static bool? kioskMode;

        static ServiceProvider()
        {
            GridMode = false;
            MaxSelectionCount = 4;
            DeviceServer = new DeviceServerProxyEx("c:\\CyriVik Social PCKiosk");
            SelectedFiles = new List<SelectedFile>();
            DeviceServer.NewSettings += DeviceServer_NewSettings;
            // Assigning the field instead of the property raises no change notifications while the
            // type is still initialising.
            settings = new Settings();

            //Initially set all buttons to false.
            settings.EmailSharing.Enabled = false;
            settings.FacebookSharing.Enabled = false;
            settings.MmsSharing.Enabled = false;
            settings.Print.Enabled = false;
            settings.TwitterSharing.Enabled = false;
            settings.InstagramSharing.Enabled = false;

            // These strings are parsed by ColorConverter on every read of the colour properties
            // below, so any replacement must be a format it accepts.
            settings.Customization.PrimaryColor = "#00ABF8";
            settings.Customization.SecondaryColor = "#182830";
            settings.Customization.TertiaryColor = "#273742";
            settings.Customization.TextColor = "#FFFFFF";

            ContextMenu contextMenu = new ContextMenu();
            var exitMenuItem = new MenuItem();

            contextMenu.MenuItems.AddRange(new[] { exitMenuItem});

            exitMenuItem.Index = 0;
            // The ampersand makes x the menu item's keyboard access key.
            exitMenuItem.Text = "E&xit";
            exitMenuItem.Click += delegate
            {
                // The tray icon is hidden before the app closes so it does not linger in the
                // notification area.
                NotifyIcon.Visible = false;
                MainWindowViewModel.Instance.CloseApp();
            };

            NotifyIcon = new NotifyIcon();
            NotifyIcon.Icon = ValsaVik.PCKiosk.Properties.Resources.Icon;
            NotifyIcon.ContextMenu = contextMenu;
            NotifyIcon.Visible = false;
        }

        public static DeviceServerProxyEx DeviceServer { get; private set; }

        private static Settings settings;
        public static Settings Settings
        {
            get => settings;
            // The names raised here must match the colour property names below exactly, because
            // bindings look them up by string.
            internal set
            {
                settings = value;
                OnStaticPropertyChanged("CustomColorPrimaryValue");
                OnStaticPropertyChanged("CustomColorPrimary");
                OnStaticPropertyChanged("CustomColorSecondary");
                OnStaticPropertyChanged("CustomColorTertiary");
                OnStaticPropertyChanged("CustomTextColor");
            }
        }

        /// <summary>
        /// Show or hide grid in shuffling images.
        /// </summary>
        public static bool GridMode { get; set; }

        public static bool DebugMode { get; set; }

        /// <summary>
        /// On the first read, the value comes from the registry key KioskMode (default false) and
        /// is cached; the setter updates the cache and persists it at once.
        /// </summary>
        public static bool KioskMode
        {
            get
            {
                if (kioskMode == null)
                    kioskMode = RegistryHelper.GetFromRegistryBool("KioskMode", false);
                return kioskMode.Value;
            }
            set
            {
                kioskMode = value;
                RegistryHelper.SaveToRegistry("KioskMode", kioskMode);
            }
        }

        /// <summary>
        /// Indicates how many images should be printed in Kiosk Mode
        /// </summary>
        public static int KioskModeImagesCount
        {
            get
            {
                if (kioskModeImagesCount == null)
                    kioskModeImagesCount = RegistryHelper.GetFromRegistryInt("KioskModeImagesCount", 1);
                return kioskModeImagesCount.Value;
            }
            set
            {
                kioskModeImagesCount = value;
                RegistryHelper.SaveToRegistry("KioskModeImagesCount", kioskModeImagesCount);
            }
        }

        public static int MaxSelectionCount { get; set; }

        /// <summary>
        /// This is a custom image to use as the idle screen. This is expected to be provided from the service.
        /// </summary>
        public static ImageBrush IdleScreen { get; internal set; }
        public static ImageBrush ThankYouImage { get; internal set; }
        public static ImageBrush CustomBackground { get; internal set; }
        public static ImageBrush SharingScreenBackground { get; internal set; }
        /// <summary>
        /// Only replaced by non-empty text, so an empty download keeps the earlier value.
        /// </summary>
        public static string Disclaimer { get; internal set; }

        public static bool HideCursor
        {
            get { return hideCursor; }
            set
            {
                // Acts only on a change; OverrideCursor None hides the pointer across the whole
                // application, and null restores normal cursor handling.
                if (hideCursor != value)
                {
                    hideCursor = value;
                    if (hideCursor)
                        Mouse.OverrideCursor = System.Windows.Input.Cursors.None;
                    else
                        Mouse.OverrideCursor = null;
                }
            }
        }

        public static Color CustomColorPrimaryValue
        {
            // Parsed on every read; for example "#00ABF8" gives alpha 255, red 0, green 171 and
            // blue 248.
            get { return (Color)ColorConverter.ConvertFromString(Settings.Customization.PrimaryColor); }
        }

        public static System.Windows.Media.Brush CustomColorPrimary
        {
            // Each read builds a new frozen brush, so consumers cannot alter it and a changed
            // setting shows up on the next read.
            get { var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Settings.Customization.PrimaryColor)); brush.Freeze(); return brush; }
        }

        public static System.Windows.Media.Brush CustomColorSecondary
        {
            get { var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Settings.Customization.SecondaryColor)); brush.Freeze(); return brush; }
        }

        public static System.Windows.Media.Brush CustomColorTertiary
        {
            get { var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Settings.Customization.TertiaryColor)); brush.Freeze(); return brush; }
        }

        public static System.Windows.Media.Brush CustomTextColor
        {
            get { var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(Settings.Customization.TextColor)); brush.Freeze(); return brush; }
        }

        public static List<SelectedFile> SelectedFiles { get; private set; }

        public static NotifyIcon NotifyIcon { get; private set; }

        public static bool IsImage(string file)
        {
            // For example "photo.JpEg" matches ".JPEG", while "photo.jpg.txt" does not, since only
            // the ending counts; file must not be null.
            if (extensions.FirstOrDefault(e => file.EndsWith(e, StringComparison.InvariantCultureIgnoreCase)) != null)
                return true;
            return false;
        }

        /// <summary>
        /// Runs when the proxy reports new settings; ReloadCustomFiles then assigns Settings again
        /// and refreshes the brushes and disclaimer.
        /// </summary>
        private static void DeviceServer_NewSettings(object sender, EventArgs e)
        {
            Settings = DeviceServer.Settings;
            DeviceServer.ReloadCustomFiles();
        }

        /// <summary>
        /// WPF binds to static properties through an event with this name and signature, and the
        /// sender is null because there is no instance.
        /// </summary>
        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;
        private static void OnStaticPropertyChanged(string propertyName)
        {
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace ValsaVik.PCKiosk.View
{
    public delegate void ClosingEventHandler(object sender, System.EventArgs e);

}
