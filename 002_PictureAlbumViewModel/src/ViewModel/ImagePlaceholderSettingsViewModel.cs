using PictureAlbum.Model;
using System.ComponentModel;
using System.IO;
using System.Windows.Media;
using ValsaVik.Common.Imaging;

namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// Property grid view model over an ImagePlaceholderSettings, showing the picture read from
    /// the given stream; with no stream the placeholder is drawn empty.
    /// </summary>
    [DisplayName("Image")]
    public class ImagePlaceholderSettingsViewModel : ControlSettingsViewModel
    {
        protected ImagePlaceholderSettings i = null;

        /// <summary>
        /// The stream is read completely here, from its current position, so the caller may
        /// dispose it afterwards.
        /// </summary>
        public ImagePlaceholderSettingsViewModel(ImagePlaceholderSettings settings, Stream image) : base(settings)
        {
            i = settings;
            if (image != null)
            {
                using (var data = new MemoryStream())
                {
                    image.CopyTo(data);
                    Source = ImagingTools.GetBimapImage(data.ToArray());
                }
            }
        }

        [Browsable(false)]
        public ImageSource Source { get; private set; }

        [DisplayName("Border Width"), Category("Layout")]
        public double BorderWidth
        {
            get { return i.BorderWidth; }
            set
            {
                i.BorderWidth = value;
                OnPropertyChanged();
            }
        }
    }
}
