/*
 * Parses a metadata XML string and turns every text node into an ImageMetadataRecord holding the
 * parent element's prefix, local name and text. It then reads camera make, model and a 360 flag
 * from those records. All derived values are computed once in the constructor, and invalid XML
 * makes the constructor throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml;


namespace ValsaVik.Common.Imaging
{
    /// <summary>
    /// Retrieves metadata
    /// </summary>
    public class ImageMetadata
    {
        public ReadOnlyCollection<ImageMetadataRecord> Metadata { get; private set; }

        public string CameraManufacturer { get; private set; }

        public string CameraModel { get; private set; }

        public bool Is360 { get; private set; }

        /// <summary>
        ///  Initializes a new instance of the ImageMetadata class
        /// </summary>
        public ImageMetadata(string rawMetadataXml)
        {
            LoadRawMetadataXml(rawMetadataXml);
        }

        private void LoadRawMetadataXml(string rawMetadataXml)
        {
            var items = new List<ImageMetadataRecord>();

            var doc = new XmlDocument();
            doc.LoadXml(rawMetadataXml);

            // //text() picks up text at any depth, so nested values become records too; attributes
            // are not read.
            var textNodes = doc.SelectNodes("//text()");

            foreach (XmlText textNode in textNodes)
            {
                items.Add(new ImageMetadataRecord(textNode.ParentNode.Prefix, textNode.ParentNode.LocalName, textNode.InnerText));
            }

            Metadata = new ReadOnlyCollection<ImageMetadataRecord>(items);

            // Lookups match the local name only, ignoring case and prefix, and take the first
            // match; a name that is absent gives an empty string.
            CameraManufacturer = GetByName("Make");
            CameraModel = GetByName("Model");
            Is360 = GetIs360();
        }

        private bool GetIs360()
        {
            var specialCameras = new[]
            {
                new { CameraManufacturer = "Ricoh", CameraModel = "Ricoh Theta S" },
                new { CameraManufacturer = "LG Electronics", CameraModel = "lg-r105" }
            };
            // Both make and model must match, ignoring case; for example, make "RICOH" with model
            // "ricoh theta s" counts as a match.
            if (specialCameras.Any(c => c.CameraManufacturer.Equals(CameraManufacturer, StringComparison.OrdinalIgnoreCase) && c.CameraModel.Equals(CameraModel, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            // Otherwise a projection type of equirectangular or cylindrical marks the image as
            // 360; an empty value from GetByName matches neither.
            var projectionType = GetByName("projectiontype");
            if (projectionType.Equals("equirectangular", StringComparison.OrdinalIgnoreCase) ||
                projectionType.Equals("cylindrical", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            return false;
        }

        private string GetByName(string name)
        {
            try
            {
                var metadata = Metadata.FirstOrDefault(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase));

                return metadata == null ? string.Empty : metadata.Value;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
