using System;
using System.IO;

namespace ValsaVik.Shared
{
    /// <summary>
    /// Représente un dossier temporaire.
    /// </summary>
    public class TempDirectory
    {
        /// <summary>
        /// Constructeur d'un dossier temporaire à partir de son chemin.
        /// </summary>
        public TempDirectory(string path)
        {
            this.Path = path;
        }

        /// <summary>
        /// Retourne le chemin d'un fichier dans le dossier temporaire.
        /// </summary>
        public string GetPath(string fileName)
        {
            return System.IO.Path.Combine(Path, fileName);
        }

        /// <summary>
        /// Retourne le chemin d'un fichier dans le dossier temporaire, avec l'extension donnée.
        /// </summary>
        public string GetPath(string fileName, MediaExtensions extension)
        {
            // Any extension on fileName is replaced: "photo.jpeg" with Png gives "photo.png".
            return System.IO.Path.Combine(Path, System.IO.Path.GetFileNameWithoutExtension(fileName) + "." + extension.ToString().ToLower());
        }

        public string GetRandomPath(MediaExtensions extension)
        {
            return GetPath(GetRandomFileName(extension));
        }

        public string GetRandomPath(string extension)
        {
            return GetPath(GetRandomFileName(extension));
        }

        private string GetRandomFileName(MediaExtensions extension)
        {
            return string.Format("{0}.{1}", Guid.NewGuid(), extension.ToString().ToLower());
        }

        private string GetRandomFileName(string extension)
        {
            // Works with or without the dot: ".mp4" and "mp4" both give "<guid>.mp4".
            if (extension.StartsWith("."))
                return string.Format("{0}{1}", Guid.NewGuid(), extension);
            else
                return string.Format("{0}.{1}", Guid.NewGuid(), extension);
        }

        public string SaveStream(Stream stream, string fileName)
        {
            // File.Create overwrites an existing file. Copying starts at the stream's current
            // position, not at its start.
            var filePath = GetPath(fileName);

            using (var file = System.IO.File.Create(filePath))
            {
                stream.CopyTo(file);
            }

            return filePath;
        }

        public string Save(byte[] data, string fileName)
        {
            var filePath = GetPath(fileName);

            // An existing file with this name is overwritten.
            System.IO.File.WriteAllBytes(filePath, data);

            return filePath;
        }

        /// <summary>
        /// Chemin du dossier temporaire.
        /// </summary>
        public string Path { get; private set; }

        /// <summary>
        /// Crée un sous dossier temporaire.
        /// </summary>
        /// <returns></returns>
        public TempDirectory CreateTempDirectory()
        {
            // The subfolder lives inside this folder, so deleting the parent also removes it.
            var path = System.IO.Path.Combine(Path, Guid.NewGuid().ToString());

            Directory.CreateDirectory(path);

            return new TempDirectory(path);
        }

        /// <summary>
        /// Crée un sous dossier temporaire dans une action.
        /// </summary>
        /// <param name="action">Callback.</param>
        public void CreateTempDirectory(Action<TempDirectory> action)
        {
            var temp = CreateTempDirectory();

            try
            {
                action(temp);
            }
            finally
            {
                // Only the subfolder is removed; this folder stays.
                FileHelper.DeleteDirectory(temp.Path);
            }
        }
    }
}
