using PictureAlbum.Model;
using System.IO;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// A tweet laid out for printing: its picture, the author's profile picture, and the comment,
    /// date and user name in place of the editor's sample texts. Both streams are read here.
    /// </summary>
    public class TwitterPrintViewModel : TwitterLayoutViewModel
    {
        public TwitterPrintViewModel(TwitterLayoutSettings layout, string comment, string date, string user, Stream image, Stream profileImage)
        {
            this.comment = comment;
            this.date = date;
            this.user = user;
            Load(layout, image, profileImage);
        }
    }
}
