namespace ValsaVik.Properties
{
    using System.Drawing;
    using System.IO;

    /// <summary>
    /// The program's images, embedded from Properties\Images as "ValsaVik.Properties.Images.NAME.png".
    /// Each property returns a new Bitmap, so callers may draw on it or dispose it.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("ValsaVik.Properties.Images." + name + ".png"))
            using (var image = new Bitmap(stream))
                // Copied so the bitmap does not depend on the closed stream.
                return new Bitmap(image);
        }

        /// <summary>
        /// The mark put on images of an unpublished event.
        /// </summary>
        internal static Bitmap draft { get { return Load("draft"); } }

        /// <summary>
        /// The mark put on images of an event whose payment is pending.
        /// </summary>
        internal static Bitmap pending { get { return Load("pending"); } }

        internal static Bitmap folderSmall { get { return Load("folderSmall"); } }

        internal static Bitmap folderSmallDisabled { get { return Load("folderSmallDisabled"); } }

        internal static Bitmap instagramSmall { get { return Load("instagramSmall"); } }

        internal static Bitmap instagramSmallDisabled { get { return Load("instagramSmallDisabled"); } }

        internal static Bitmap twitterSmall { get { return Load("twitterSmall"); } }

        internal static Bitmap twitterSmallDisabled { get { return Load("twitterSmallDisabled"); } }

        internal static Bitmap VirtualBoothSmall { get { return Load("VirtualBoothSmall"); } }
    }
}
