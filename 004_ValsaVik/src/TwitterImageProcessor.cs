/*
 * Downloads a tweet's image and the poster's profile picture, saves the raw image to the cache
 * folder, then renders a WPF data template bound to a TwitterPrintViewModel at the layout size and
 * writes it as a JPEG to a second cache file. Layout settings arrive as an XML string and are
 * deserialized on entry. Any failure inside the try block is logged and turns the result into
 * null. Deriving from MarshalByRefObject lets callers in another AppDomain use it by reference.
 */
using ValsaVik.Classes;
using ValsaVik.Common.Logging;
using PictureAlbum.Model;
using PictureAlbum.ViewModel;
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace ValsaVik
{
    public class TwitterImageProcessor : MarshalByRefObject
    {
        public TwitterImageProcessorResult SaveImageToCache(TwitterImageSource.TwitterImage twitterImage, string layoutXml)
        {
            TwitterImageProcessorResult result = new TwitterImageProcessorResult();
            // This runs outside the try, so malformed layout XML throws to the caller instead of
            // returning null.
            TwitterLayoutSettings layoutSettings = (TwitterLayoutSettings)RegistryHelper.XmlDeserializeFromString(layoutXml, typeof(TwitterLayoutSettings));

            try
            {
                using (WebClient client = new WebClient())
                {
                    // Create unique file name
                    Uri fileUri = new Uri(twitterImage.Url);
                    // The extension comes from the URI's local path, so a query is ignored:
                    // ".../a.png?x=1" gives ".png"; no extension falls back to ".JPG".
                    string fileExt = Path.GetExtension(fileUri.LocalPath);
                    if (string.IsNullOrEmpty(fileExt))
                        fileExt = ".JPG";
                    string fileName = Guid.NewGuid().ToString() + fileExt;
                    result.RawFile = Path.Combine(ImageHelper.CacheFolder, fileName);

                    // The rendered output always gets its own GUID and a ".jpg" name, separate
                    // from the raw file.
                    fileName = Guid.NewGuid().ToString() + ".jpg";
                    result.ResultFile = Path.Combine(ImageHelper.CacheFolder, fileName);

                    // Download Twitter image
                    ResourceDictionary rd = Application.LoadComponent(new Uri("PictureAlbum;component/View/Dictionary1.xaml", UriKind.Relative)) as ResourceDictionary;
                    DataTemplateKey dataTemplateKey = new DataTemplateKey(typeof(PrintViewModel));
                    MemoryStream profileImageStream = new MemoryStream(client.DownloadData(twitterImage.ProfilePicture));
                    MemoryStream twitterImageStream = new MemoryStream(client.DownloadData(twitterImage.Url));

                    using (FileStream f = new FileStream(result.RawFile, FileMode.Create))
                    {
                        twitterImageStream.CopyTo(f);
                        f.Flush();
                    }
                    // CopyTo left the position at the end; rewinding lets the view model read the
                    // image from the start.
                    twitterImageStream.Seek(0, SeekOrigin.Begin);

                    // The template is found in the loaded dictionary by the PrintViewModel type
                    // key, not by the TwitterPrintViewModel type.
                    DataTemplate dataTemplate = (DataTemplate)rd[dataTemplateKey];
                    var framworkElement = (FrameworkElement)dataTemplate.LoadContent();
                    var viewModel = new TwitterPrintViewModel(layoutSettings, twitterImage.Comment,
                        twitterImage.DateTime.ToShortDateString(),
                        twitterImage.Username, twitterImageStream, profileImageStream);
                    framworkElement.DataContext = viewModel;

                    // The element is not in a window, so Measure, Arrange and UpdateLayout size it
                    // to Width×Height before rendering.
                    framworkElement.Measure(new Size(layoutSettings.Width, layoutSettings.Height));
                    framworkElement.Arrange(new Rect(0, 0, layoutSettings.Width, layoutSettings.Height));
                    framworkElement.UpdateLayout();

                    // Render into bitmap
                    RenderTargetBitmap bitmap = new RenderTargetBitmap(layoutSettings.Width, layoutSettings.Height, 96, 96, PixelFormats.Default);
                    bitmap.Render(framworkElement);

                    // Encode and save bitmap
                    JpegBitmapEncoder encoder = new JpegBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmap));

                    using (FileStream fileStream = File.Create(result.ResultFile))
                    {
                        encoder.Save(fileStream);
                    }

                    profileImageStream.Dispose();
                    twitterImageStream.Dispose();
                }
            }
            catch (Exception e)
            {
                // Null tells the caller the save failed.
                result = null;
                Logger.Error(e, "Twitter: Saving image has failed.");
            }

            return result;
        }

        /// <summary>
        /// Marked serializable so the result is copied back by value across the AppDomain boundary.
        /// </summary>
        [Serializable]
        public class TwitterImageProcessorResult
        {
            public string ResultFile { get; set; }

            public string RawFile { get; set; }
        }
    }
}
