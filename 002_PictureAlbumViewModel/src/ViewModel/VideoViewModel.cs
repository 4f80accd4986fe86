using PictureAlbum.Model;
using System.Windows;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// A video in the picture strip: the thumbnail comes from the video's still image (Path),
    /// and the video controls are shown.
    /// </summary>
    public class VideoViewModel : PictureViewModel
    {
        public VideoViewModel(Video data, int width, int height, int index) : base(data, width, height, index)
        {
            VideoControlsVisibility = Visibility.Visible;
        }
    }
}
