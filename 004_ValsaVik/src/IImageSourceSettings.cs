/*
 * Contract for identified image source settings that save to XML and load either from XML or from
 * a per-event hashtag printing add-on.
 */
namespace ValsaVik
{
    using ValsaVik.EventCloud;
    using System.Xml;

    public interface IImageSourceSettings
    {
        string ID { get; }
        bool Enabled { get; }

        XmlElement GetSettings();
        void ApplySettings(XmlDocument xmlDocument);
        void ApplySettings(HashtagPrintingAddon hashtagPrintingAddon, int eventId);
    }
}
