using PictureAlbum.Model;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The hashtag print layouts as 004 keeps them: serialized to XML in the registry and the
    /// source settings, and copied between the Twitter and Instagram sources after editing.
    /// Only the WPF-free members are touched, as the tests run under Mono.
    /// </summary>
    public class LayoutSettingsTests
    {
        // Serializes as RegistryHelper.XmlSerializeToString does.
        private static string Serialize(object value)
        {
            var xns = new XmlSerializerNamespaces();
            xns.Add("", "");
            var sb = new StringBuilder();
            using (var writer = new StringWriter(sb))
                new XmlSerializer(value.GetType()).Serialize(writer, value, xns);
            return sb.ToString();
        }

        private static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        [Fact]
        public void TwitterLayoutRoundTripsThroughXml()
        {
            var layout = new TwitterLayoutSettings() { Width = 1800, Height = 1200 };
            layout.Image.Left = 42;
            layout.Image.Rotation = -5;
            layout.Image.BorderWidth = 12;
            layout.Comment.Top = 900;
            layout.Comment.ColorValue = "#FFFF0000";
            layout.Comment.FontWeight = FontWeight.Bold;
            layout.Date.HorizontalAlignmentValue = "Center";

            string xml = Serialize(layout);
            var read = Deserialize<TwitterLayoutSettings>(xml);

            // 004 finds the nested layout by this element name.
            Assert.StartsWith("<TwitterLayoutSettings>", xml.Substring(xml.IndexOf("?>") + 2).Trim());
            Assert.Equal(Serialize(layout), Serialize(read));
            Assert.Equal(1800, read.Width);
            Assert.Equal(12, read.Image.BorderWidth);
            Assert.Equal("#FFFF0000", read.Comment.ColorValue);
            Assert.Equal(FontWeight.Bold, read.Comment.FontWeight);
            Assert.Equal("Center", read.Date.HorizontalAlignmentValue);
        }

        [Fact]
        public void EditedTwitterLayoutCarriesOverToInstagramSources()
        {
            // As MainInterface.btnOverlay_Click: the edited Twitter layout is saved as an
            // Instagram one too, and copied into the layouts the sources hold.
            var edited = new TwitterLayoutSettings() { Width = 1000, Height = 1500 };
            edited.Image.Left = 10;
            edited.Image.Top = 20;
            edited.Image.Width = 300;
            edited.Image.Height = 400;
            edited.Image.Rotation = 90;

            var saved = Deserialize<InstagramLayoutSettings>(Serialize(new InstagramLayoutSettings(edited)));
            var held = new InstagramLayoutSettings();
            var heldImage = held.Image;
            held.CopyFrom(edited);

            foreach (var layout in new[] { saved, held })
            {
                Assert.Equal(1000, layout.Width);
                Assert.Equal(1500, layout.Height);
                Assert.Equal(new[] { 10d, 20, 300, 400, 90 }, new[] { layout.Image.Left, layout.Image.Top, layout.Image.Width, layout.Image.Height, layout.Image.Rotation });
            }
            // The held layout keeps its own placeholder, so later edits of one do not move the other.
            Assert.Same(heldImage, held.Image);
            edited.Image.Left = 99;
            Assert.Equal(10, held.Image.Left);
        }

        [Fact]
        public void CopyFromInstagramKeepsTwitterLabelsAndTwitterToTwitterCopiesThem()
        {
            var twitter = new TwitterLayoutSettings();
            twitter.User.Left = 7;
            twitter.Comment.FontSize = 12;

            var fromInstagram = new TwitterLayoutSettings(twitter);
            fromInstagram.CopyFrom(new InstagramLayoutSettings() { Width = 640 });
            Assert.Equal(640, fromInstagram.Width);
            Assert.Equal(7, fromInstagram.User.Left);
            Assert.Equal(12, fromInstagram.Comment.FontSize);

            var other = new TwitterLayoutSettings();
            other.CopyFrom(twitter);
            Assert.Equal(Serialize(twitter), Serialize(other));
        }
    }
}
