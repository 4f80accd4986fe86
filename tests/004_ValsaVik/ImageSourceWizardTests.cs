/*
 * These tests check two round trips. The wizard returns an edited copy of a folder source after a
 * change is made through its private editor. A Virtual Booth source's settings serialize to XML
 * and load back into a new instance.
 */
using System.Reflection;
using System.Xml;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The image source wizard's editors as the main window uses them: an edited source replaces
    /// the stored one, and a Virtual Booth source is stored as XML in the registry.
    /// </summary>
    public class ImageSourceWizardTests
    {
        [Fact]
        public void EditingFolderSourceKeepsItsIdAndHiddenValuesAndLeavesTheOriginalAlone()
        {
            var source = new FolderImageSourceSettings { Path = @"c:\photos", Filter = "*.jpg", Enabled = false, ApplyOverlay = false, ProcessingDelay = 3 };
            using (var wizard = new ImageSourceWizard(source))
            {
                // The editor is a private field, read by reflection. If the field is renamed,
                // GetField returns null and this line throws.
                var editor = (FolderImageSourceEditor)typeof(ImageSourceWizard)
                    .GetField("folderImageSourceEditor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wizard);
                editor.Path = @"c:\event";

                // The edited settings are read back after the editor change. The checks below
                // confirm that the fields the editor did not touch come through, and that the
                // original object keeps its old path.
                var edited = (FolderImageSourceSettings)wizard.ImageSourceSettings;
                Assert.Equal(source.ID, edited.ID);
                Assert.Equal(@"c:\event", edited.Path);
                Assert.Equal("*.jpg", edited.Filter);
                Assert.Equal(3, edited.ProcessingDelay);
                Assert.False(edited.Enabled);
                Assert.False(edited.ApplyOverlay);
                Assert.Equal(@"c:\photos", source.Path);
            }
        }

        [Fact]
        public void VirtualBoothSourceSurvivesItsStoredXml()
        {
            var source = new VirtualBoothImageSourceSettings { VirtualBoothId = "vb-42", Enabled = false };
            var doc = new XmlDocument();
            // Loading the OuterXml text into a new document means ApplySettings only sees what
            // survived serialization.
            doc.LoadXml(source.GetSettings().OuterXml);

            var loaded = new VirtualBoothImageSourceSettings();
            loaded.ApplySettings(doc);

            // The new instance would otherwise have its own ID, so equality shows the ID was read
            // from the XML.
            Assert.Equal(source.ID, loaded.ID);
            Assert.Equal("vb-42", loaded.VirtualBoothId);
            Assert.False(loaded.Enabled);
        }
    }
}
