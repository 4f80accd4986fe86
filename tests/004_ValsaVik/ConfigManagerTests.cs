/*
 * Checks ConfigManager's persistence: saving to and loading from the registry, per-mode settings,
 * XML export and import, and the licence-gated feature switches. Each instance points
 * RegistryHelper at a fresh key and loads from it, so every test starts from the values an empty
 * key yields. Dispose deletes the key, restores the previous root and reloads, so the static
 * ConfigManager again reflects that root. ChangeSettings and AssertSettings work as a pair: one
 * sets a plain value, a number, an enum, e-mail and printer settings and an image source, and the
 * other checks all of them after a round trip.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using LogicNP.CryptoLicensing;
using Microsoft.Win32;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// ConfigManager against the registry (Mono keeps it under ~/.mono/registry), in a key of its
    /// own that is removed afterwards.
    /// </summary>
    [Collection("ConfigManager")]
    public class ConfigManagerTests : IDisposable
    {
        readonly string rootKey = @"Software\ValsaVik.Tests\" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Read before the constructor body replaces the root, so Dispose can put the earlier root
        /// back.
        /// </summary>
        readonly string previousRootKey = RegistryHelper.RootKey;

        public ConfigManagerTests()
        {
            // Set before the first load or save, because these operations may read or write
            // encrypted values.
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            RegistryHelper.RootKey = rootKey;
            ConfigManager.AppMode = AppModes.DeviceServer;
            ConfigManager.LoadFromRegistry();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(rootKey, false);
            RegistryHelper.RootKey = previousRootKey;
            ConfigManager.AppMode = AppModes.DeviceServer;
            ConfigManager.LoadFromRegistry();
        }

        /// <summary>
        /// Each call adds exactly one printer and one source. AssertSettings uses Single(), so any
        /// load or import that appended to the lists instead of replacing them would fail it.
        /// </summary>
        static void ChangeSettings(string name)
        {
            ConfigManager.servername = name;
            ConfigManager.AnimationImageLength = 2.5;
            ConfigManager.Mode = ConfigManager.PhotoMode.PhotoModeAlbums;
            ConfigManager.emailManager.EmailService = EmailManager.EmailServices.SMTP;
            ConfigManager.emailManager.SMTPPassword = "secret " + name;
            ConfigManager.printManager.Printers.Add(new PrinterSettings { Printer = "Printer " + name, Enabled = true });
            ConfigManager.ImageSourceSettings.Add(new FolderImageSourceSettings { Path = @"c:\photos\" + name, Filter = "*.jpg" });
        }

        static void AssertSettings(string name)
        {
            Assert.Equal(name, ConfigManager.servername);
            Assert.Equal(2.5, ConfigManager.AnimationImageLength);
            Assert.Equal(ConfigManager.PhotoMode.PhotoModeAlbums, ConfigManager.Mode);
            Assert.Equal(EmailManager.EmailServices.SMTP, ConfigManager.emailManager.EmailService);
            Assert.Equal("secret " + name, ConfigManager.emailManager.SMTPPassword);
            Assert.Equal("Printer " + name, ConfigManager.printManager.Printers.Single().Printer);
            var source = (FolderImageSourceSettings)ConfigManager.ImageSourceSettings.Single();
            Assert.Equal(@"c:\photos\" + name, source.Path);
        }

        [Fact]
        public void SavedSettingsSurviveARestartAndThePasswordIsNotStoredInPlainText()
        {
            ChangeSettings("Booth 1");
            ConfigManager.SaveToRegistry();

            // These changes are made in memory only, so the load below must bring back the saved
            // values.
            ConfigManager.servername = "changed";
            ConfigManager.ImageSourceSettings.Clear();
            ConfigManager.LoadFromRegistry();

            AssertSettings("Booth 1");
            // The raw registry value under the password's name must not equal the plain text that
            // was saved.
            Assert.NotEqual("secret Booth 1", RegistryHelper.GetFromRegistry("Email.SMTPPassword", string.Empty));
        }

        [Fact]
        public void EachModeKeepsItsOwnSettingsAndAModeWithoutValuesGetsTheDefaults()
        {
            // This is the default, read right after the constructor loaded from the empty key.
            string defaultName = ConfigManager.servername;
            ChangeSettings("Classic booth");
            ConfigManager.SaveToRegistry();

            // Setting AppMode by itself reloads the settings. The other mode has nothing stored,
            // so it shows the default name and empty lists.
            ConfigManager.AppMode = AppModes.EventCloudServer;
            Assert.Equal(defaultName, ConfigManager.servername);
            Assert.Empty(ConfigManager.ImageSourceSettings);
            Assert.Empty(ConfigManager.printManager.Printers);

            // Switching back brings DeviceServer's saved values with no explicit load.
            ConfigManager.AppMode = AppModes.DeviceServer;
            AssertSettings("Classic booth");
        }

        [Fact]
        public void ExportThenImportRestoresTheSettingsAndDropsSourcesAddedSince()
        {
            ChangeSettings("Exported");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                ConfigManager.GetSettings().Save(file);

                ConfigManager.servername = "after export";
                ConfigManager.emailManager.SMTPPassword = "other";
                ConfigManager.ImageSourceSettings.Add(new FolderImageSourceSettings { Path = @"c:\later" });
                // The registry now holds the later values as well, so the restored values can only
                // come from the file.
                ConfigManager.SaveToRegistry();

                var doc = new XmlDocument();
                doc.Load(file);
                // Afterwards the source added after the export is gone and the password from the
                // file is back, as AssertSettings checks.
                ConfigManager.ApplySettings(doc);

                AssertSettings("Exported");
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ImportOfAnotherDocumentIsRefusedAndChangesNothing()
        {
            ChangeSettings("Kept");
            ConfigManager.SaveToRegistry();
            var doc = new XmlDocument();
            // The root element is Jobs rather than the Settings root that an export writes.
            doc.LoadXml("<Jobs><Value name=\"servername\">x</Value></Jobs>");

            Assert.Throws<FormatException>(() => ConfigManager.ApplySettings(doc));

            // Reloading from the registry shows that the refused import saved nothing.
            ConfigManager.LoadFromRegistry();
            AssertSettings("Kept");
        }

        [Fact]
        public void TheLicenceStandInRefusesSoNoSerialEnablesAFeature()
        {
            var license = new CryptoLicense(LicenseStorageMode.ToRegistry, string.Empty);
            Assert.False(license.Load());
            Assert.False(license.HasFeatures);

            // A serial is rejected while the licence reports no features, and the feature flags
            // stay off.
            Assert.False(ConfigManager.EnableFeature("AAAA-BBBB-CCCC-DDDD"));
            Assert.False(ConfigManager.IsMosaicEnabled);
            Assert.False(ConfigManager.IsPhotoshopEnabled);
        }

        [Fact]
        public void ImportedOrStoredFeatureSwitchesOpenNothingWhileTheLicenceRefuses()
        {
            string[] switches = { "IsMicrositeEnabled", "IsPhotoshopEnabled", "IsMosaicEnabled", "CommandFileEnabled", "BarcodeScanningEnabled", "IsPhotoModeEnabled" };
            var doc = new XmlDocument();
            // Builds one Value element set to True for each switch, under a Settings root.
            doc.LoadXml("<Settings>" + string.Concat(switches.Select(n => "<Value name=\"" + n + "\" kind=\"String\">True</Value>")) + "</Settings>");
            ConfigManager.ApplySettings(doc);
            foreach (string name in switches)
                RegistryHelper.SaveToRegistry(name, "True");
            ConfigManager.LoadFromRegistry();

            // Reads each static property by reflection; the switch name is the assertion's
            // message.
            Assert.All(switches, n => Assert.False((bool)typeof(ConfigManager).GetProperty(n).GetValue(null, null), n));
            var exported = ConfigManager.GetSettings().DocumentElement.SelectNodes("Value").Cast<XmlElement>().Select(v => v.GetAttribute("name"));
            // An export must leave these switches out entirely.
            Assert.Empty(exported.Intersect(switches));

            using (var window = new MainInterface())
            {
                // The form's private Load handler is invoked directly, with the window as sender,
                // so the tab setup runs without showing the form.
                typeof(MainInterface).GetMethod("MainInterface_Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, new object[] { window, EventArgs.Empty });
                var tabs = ((TabControl)window.Controls.Find("mainTabControl", true).Single()).TabPages.Cast<TabPage>().Select(t => t.Name);
                // None of the four feature tabs may remain on the tab control.
                Assert.Empty(tabs.Intersect(new[] { "tabPageMicrosites", "tabPagePhotoshop", "tabPageMosaic", "tabPageCommandFile" }));
            }
        }
    }
}
