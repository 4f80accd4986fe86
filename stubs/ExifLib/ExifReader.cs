// Stand-in for ExifLib's ExifReader and ExifTags (the package is not served): the members that
// ValsaVik.Common calls, reading the tags through MetadataExtractor.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;

namespace ExifLib
{
    /// <summary>
    /// EXIF tag ids, by their numbers in the EXIF specification.
    /// </summary>
    public enum ExifTags : ushort
    {
        Orientation = 0x0112,
    }

    /// <summary>
    /// Reads the EXIF tags of one image file.
    /// </summary>
    public sealed class ExifReader : IDisposable
    {
        private readonly IReadOnlyList<Directory> directories;

        static ExifReader()
        {
            Encoding.RegisterProvider(new DefaultCodePageProvider());
        }

        public ExifReader(string fileName)
        {
            directories = ImageMetadataReader.ReadMetadata(fileName);
        }

        /// <summary>
        /// Gives the tag's value converted to T; false when the file has no such tag.
        /// </summary>
        public bool GetTagValue<T>(ExifTags tag, out T result)
        {
            var directory = directories.OfType<ExifDirectoryBase>().FirstOrDefault(d => d.ContainsTag((int)tag));
            if (directory == null)
            {
                result = default(T);
                return false;
            }

            result = (T)Convert.ChangeType(directory.GetObject((int)tag), typeof(T));
            return true;
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// MetadataExtractor registers the code-pages encoding provider, whose answer for code page 0
    /// (the system default) calls Windows (GetCPInfoExW) and throws elsewhere; under Mono that breaks
    /// whatever asks for it, HttpListener included. Registered ahead of it, this keeps code page 0 at
    /// the platform's own default encoding, as it is with no provider at all.
    /// </summary>
    internal sealed class DefaultCodePageProvider : EncodingProvider
    {
        public override Encoding GetEncoding(int codepage)
        {
            return codepage == 0 ? Encoding.Default : null;
        }

        public override Encoding GetEncoding(string name)
        {
            return null;
        }
    }
}
