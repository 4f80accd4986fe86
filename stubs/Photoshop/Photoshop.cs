// Stand-in for Photoshop's COM automation (Photoshop.Application, Photoshop.JPEGSaveOptions), a
// host program that can't be had here: where there is no COM, ComObjects creates these by the
// ProgID as their full name. Actions are not played; a document is saved as it was opened.
using System.IO;

namespace Photoshop
{
    public class Application
    {
        public int DisplayDialogs { get; set; }

        public Document Open(string path)
        {
            return new Document(path);
        }

        public void DoAction(string action, string set)
        {
        }
    }

    public class Document
    {
        private readonly string path;

        public Document(string path)
        {
            this.path = path;
        }

        public void SaveAs(string destinationPath, object options, bool asCopy, int extensionType)
        {
            File.Copy(path, destinationPath, true);
        }

        public void Close(int saveOptions)
        {
        }
    }

    public class JPEGSaveOptions
    {
        public int Quality { get; set; }
        public int FormatOptions { get; set; }
    }
}
