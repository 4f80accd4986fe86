/*
 * Holds one metadata entry as namespace prefix, name and value, each trimmed on construction, so a
 * null argument throws. ToString joins them as prefix:name=value, for example "exif:Make=Ricoh".
 */
using System;

namespace ValsaVik.Common.Imaging
{
    public class ImageMetadataRecord
    {
        /// <summary>
        /// Initializes a new instance of the ImageMetadataRecord class.
        /// </summary>
        public ImageMetadataRecord(string ns, string name, string value)
        {
            Namespace = ns.Trim();
            Name = name.Trim();
            Value = value.Trim();
        }

        public string Namespace { get; private set; }
        public string Name { get; private set; }
        public string Value { get; private set; }

        public override string ToString()
        {
            return Namespace + ":" + Name + "=" + Value;
        }
    }
}
