using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The main window's Load as the program runs it, with the licence stand-in that refuses every
    /// licence: the tabs of features switched off go, the licensed tabs stay.
    /// </summary>
    public class MainInterfaceLoadTests
    {
        [Fact]
        public void LoadWithRefusedLicenceKeepsLicensedTabsAndRemovesDisabledFeatures()
        {
            bool mosaic = ConfigManager.IsMosaicEnabled;
            bool photoshop = ConfigManager.IsPhotoshopEnabled;
            ConfigManager.IsMosaicEnabled = true;
            ConfigManager.IsPhotoshopEnabled = false;
            try
            {
                using (var window = new MainInterface())
                {
                    typeof(MainInterface).GetMethod("MainInterface_Load", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(window, new object[] { window, EventArgs.Empty });

                    var tabControl = (TabControl)window.Controls.Find("mainTabControl", true).Single();
                    var tabs = tabControl.TabPages.Cast<TabPage>().Select(t => t.Name).ToList();

                    // No licence loads, so the branch that takes away the licensed tabs is not run.
                    Assert.Contains("tabPageSurveys", tabs);
                    Assert.Contains("tabPageMms", tabs);
                    Assert.Contains("tabPageOverlay", tabs);
                    Assert.True(window.Controls.Find("checkBoxEnableDataCapture", true).Single().Enabled);

                    // Feature switches and the always-hidden tabs.
                    Assert.Contains("tabPageMosaic", tabs);
                    Assert.DoesNotContain("tabPagePhotoshop", tabs);
                    Assert.DoesNotContain("tabPagePCMode", tabs);
                    Assert.DoesNotContain("tabPrivacy", tabs);
                    Assert.DoesNotContain("tabPageECServer", tabs);
                }
            }
            finally
            {
                ConfigManager.IsMosaicEnabled = mosaic;
                ConfigManager.IsPhotoshopEnabled = photoshop;
            }
        }
    }
}
