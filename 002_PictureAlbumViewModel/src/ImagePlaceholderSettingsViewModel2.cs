/*
 * Presents image placeholder settings under the display name "Image", passing null as the base
 * view model's second constructor argument.
 */
using PictureAlbum.Model;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace PictureAlbum.ViewModel
{
    [DisplayName("Image")]
    public class ImagePlaceholderSettingsViewModel2 : ImagePlaceholderSettingsViewModel
    {
        public ImagePlaceholderSettingsViewModel2(ImagePlaceholderSettings settings) : base(settings, null)
        {
        }
    }
}
