using PictureAlbum.Model;
using System.IO;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// Edits a TwitterLayoutSettings: the picture, the profile picture and the user, comment and
    /// date labels, which show sample texts in the editor.
    /// </summary>
    public class TwitterLayoutViewModel : PrintViewModel
    {
        protected string comment = "Comment";
        protected string date = "Date";
        protected string user = "@user";

        protected internal override void Load(LayoutSettings layout, Stream image, Stream profileImage)
        {
            base.Load(layout, image, profileImage);
            var twitter = (TwitterLayoutSettings)layout;
            Placeholders.Add(new ImagePlaceholderSettingsViewModel(twitter.ProfileImage, profileImage));
            Placeholders.Add(new LabelPlaceholderBaseSettingsViewModel(twitter.User, user));
            Placeholders.Add(new LabelPlaceholderBaseSettingsViewModel(twitter.Comment, comment));
            Placeholders.Add(new LabelPlaceholderBaseSettingsViewModel(twitter.Date, date));
        }
    }
}
