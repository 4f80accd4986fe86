namespace ValsaVik.Shared
{
    /// <summary>
    /// Extensions on file paths.
    /// </summary>
    public static class PathExtensions
    {
        /// <summary>
        /// Retourne l'extension de média du fichier telle qu'elle s'écrit dans un type MIME: le nom
        /// de <see cref="MediaExtensions"/> en minuscules, e.g. "jpg" for "photo.JPG", "unknown" when
        /// the extension is not recognised.
        /// </summary>
        /// <param name="path">Le chemin.</param>
        public static string GetExtension(this string path)
        {
            return FileHelper.GetExtension(path).ToString().ToLower();
        }
    }
}
