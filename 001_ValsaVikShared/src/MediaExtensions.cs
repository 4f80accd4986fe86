using ValsaVik.Shared.Extensions;

namespace ValsaVik.Shared
{
    /// <summary>
    /// Représente les extensions de médias.
    /// </summary>
    public enum MediaExtensions
    {
        /// <summary>
        /// Unknown must stay at value 0: it is the default and the fallback of GetExtension.
        /// Members are matched to file extensions by name, and their lowercased names are written
        /// as extensions.
        /// </summary>
        Unknown,

        Jpg,

        Png,

        Gif,

        Mp4,

        Mov,

        Wmv,
    }
}
