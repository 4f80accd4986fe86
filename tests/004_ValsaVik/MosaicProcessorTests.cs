/*
 * These tests drive the MosaicProcessor singleton. One ticks the create box in a loaded
 * MainInterface; the other sets tiny sizes, adds one photo, finishes, and renders, then checks one
 * pixel per cell. The constructor points RegistryHelper.RootKey at a new key under
 * HKEY_CURRENT_USER. Dispose resets the processor, deletes the temporary folder and that key's
 * tree, then restores the previous root key.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The mosaic: each processed photo fills the next cell, blended with its part of the master
    /// image; Finish fills the rest with the master alone. Printing is paused (no printer here) and
    /// the settings live in a registry key of the test's own.
    /// </summary>
    [Collection("ConfigManager")]
    public class MosaicProcessorTests : IDisposable
    {
        /// <summary>
        /// A GUID makes each test instance's key unique, so runs never share stored settings.
        /// </summary>
        readonly string rootKey = @"Software\ValsaVik.Tests\" + Guid.NewGuid().ToString("N");
        readonly string previousRootKey = RegistryHelper.RootKey;
        readonly string folder = Path.Combine(Path.GetTempPath(), "vv_mosaic_" + Guid.NewGuid().ToString("N"));

        public MosaicProcessorTests()
        {
            RegistryHelper.RootKey = rootKey;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            MosaicProcessor.Instance.Reset();
            Directory.Delete(folder, true);
            // Passing false means no exception is thrown if nothing was ever written under the
            // key.
            Registry.CurrentUser.DeleteSubKeyTree(rootKey, false);
            RegistryHelper.RootKey = previousRootKey;
        }

        /// <summary>
        /// SaveImage fills the whole image with the right color, then paints the left width / 2
        /// columns with the left color. PNG keeps these colors exact.
        /// </summary>
        string SaveImage(string name, int width, int height, Color left, Color right)
        {
            string path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(width, height))
            {
                using (var g = Graphics.FromImage(bitmap)) { g.Clear(right); using (var brush = new SolidBrush(left)) g.FillRectangle(brush, 0, 0, width / 2, height); }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        [Fact]
        public void TickingCreateMosaicOpensItsSettings()
        {
            bool mosaic = ConfigManager.IsMosaicEnabled;
            try
            {
                using (var window = new MainInterface())
                {
                    // The switch is set after construction but before Load runs, as the comment
                    // notes for a valid licence.
                    ConfigManager.IsMosaicEnabled = true; // the switch a valid licence sets
                    typeof(MainInterface).GetMethod("MainInterface_Load", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(window, new object[] { window, EventArgs.Empty });
                    var settings = window.Controls.Find("tabControlMosaicSettings", true).Single();
                    // The mosaic settings stay disabled until the create box is ticked.
                    Assert.False(settings.Enabled);

                    ((CheckBox)window.Controls.Find("chkMosaicCreate", true).Single()).Checked = true;

                    Assert.True(settings.Enabled);
                    Assert.True(MosaicProcessor.Instance.Enabled);
                }
            }
            finally
            {
                ConfigManager.IsMosaicEnabled = mosaic;
            }
        }

        [Fact]
        public void PhotosFillTheCellsOverTheMasterImageUntilTheMosaicIsFull()
        {
            var mosaic = MosaicProcessor.Instance;
            mosaic.Enabled = true;
            mosaic.PausePrint = true;
            // Total width and height are in cell units here: 8 / 4 = 2 cells across and 6 / 6 = 1
            // down. On the 80x60 render that makes two 40x60 cells, the left over the master's red
            // half and the right over its blue half.
            mosaic.CellWidth = 4;
            mosaic.CellHeight = 6;
            mosaic.TotalWidth = 8;
            mosaic.TotalHeight = 6;
            mosaic.MasterImage = SaveImage("master.png", 80, 60, Color.Red, Color.Blue);

            string photo = SaveImage("photo.png", 40, 60, Color.Lime, Color.Lime);
            // The first photo goes into cell 0.
            Assert.Equal(0, mosaic.AddImage(photo));
            Assert.True(mosaic.SettingsLocked);
            // Once finished, the processor refuses further photos, and AddImage returns -1 instead
            // of a cell index.
            mosaic.FinishNow();
            Assert.Equal(-1, mosaic.AddImage(photo));

            string result = Path.Combine(folder, "mosaic.jpg");
            mosaic.Render(result);
            using (var image = new Bitmap(result))
            {
                Assert.Equal(new Size(80, 60), image.Size);
                // (20,30) is the middle of the left cell and (60,30) the middle of the right.
                Color photoCell = image.GetPixel(20, 30), masterCell = image.GetPixel(60, 30);
                // The strong green comes from the lime photo, and the red above 50 shows the
                // master blended in.
                Assert.True(photoCell.G > 120 && photoCell.R > 50 && photoCell.B < 60, "photo with the master's red through it: " + photoCell);
                Assert.True(masterCell.B > 200 && masterCell.G < 60, "the master's blue alone: " + masterCell);
            }
        }
    }
}
