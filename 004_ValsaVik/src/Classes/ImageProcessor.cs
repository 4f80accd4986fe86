/*
 * Queues image, convertible and GIF files as ImageProcessorJob items and, when the runner
 * processes each one, writes its outputs into the current event folder under c:\cyrivik social.
 * Stills become a full-size JPEG, a scaled iPadCache copy and a thumbnail. GIFs become a single
 * iPadCache file with a thumbnail taken from it by ffmpeg. AddFile creates the job, ProcessJob
 * fills in its Path and IpadCachePath, and JobRemoved reads those paths to delete the source,
 * register the file, notify the device service and run the job's callback. Starting loads the
 * landscape and portrait overlay bitmaps that every job shares and resets the count behind the
 * server-mode watermark limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValsaVik.Common.Helpers;
using System.Drawing;
using System.IO;
using ValsaVik.SocialNetworking;
using ValsaVik.Properties;
using ValsaVik.Common.Logging;
using static ValsaVik.EventCloudHelper;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.FFMPEG;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Carries one file through the processor: AddFile sets the source and options, and ProcessJob
    /// writes the output locations back into Path and IpadCachePath for JobRemoved to use.
    /// </summary>
    public class ImageProcessorJob : AbstractJob
    {
        /// <summary>
        /// These defaults only apply to jobs built directly; AddFile overwrites all three and also
        /// defaults UploadToEC to true, while the property itself starts false.
        /// </summary>
        public ImageProcessorJob()
        {
            ApplyOverlay = true;
            IsInitImage = false;
            RemoveSourceAfterProcessing = false;
        }

        public FileSource FileSource { get; set; }

        public string Path { get; set; }

        public string IpadCachePath { get; set; }

        public string Thumbnail { get; set; }

        public string SourcePath { get; set; }

        /// <summary>
        /// Derived from Path, so it stays empty until ProcessJob has set an output path.
        /// </summary>
        public string FileName { get { return System.IO.Path.GetFileName(Path); } }

        public string SourceFileName { get { return System.IO.Path.GetFileName(SourcePath); } }

        public bool ApplyOverlay { get; set; }

        public bool IsInitImage { get; set; }

        public bool UploadToEC { get; set; }

        public string MicrositeUrl { get; set; }

        public bool RemoveSourceAfterProcessing { get; set; }

        public ImageRotation ImageRotation { get; set; }

        public bool Create2x6 { get; set; }

		public ImagePostProcessingHandler ImagePostProcessing {get; set; }
    }

    public class ImageProcessor : AbstractJobRunner<ImageProcessorJob>
    {
        /// <summary>
        /// Number of images with an active Draft or Pending overlay that ProcessJob lets through in
        /// server mode before it stamps the overlay resource onto the image; the same value is
        /// passed to the base runner.
        /// </summary>
        private const int FREE_LIMIT = 3;

        private static ImageProcessor instance = null;
        /// <summary>
        /// Counts the server-mode images processed while an overlay was active; Starting resets it,
        /// so the free allowance starts again each time the runner starts.
        /// </summary>
        private int freeCount = 0;
        /// <summary>
        /// Shared by all jobs and replaced only in Starting and Stoppped; ProcessJob locks the
        /// chosen bitmap while drawing with it.
        /// </summary>
        private Bitmap landOverlay = null;
        private Bitmap portOverlay = null;

        private ImageProcessor() : base("ImageProcessor", 1, FREE_LIMIT, TimeSpan.FromMinutes(1), 1000, 1000, true)
        {
            //NOOP
        }

        /// <summary>
        /// Lazily creates the single processor on first access; the constructor is private, so this
        /// is the only way to get one.
        /// </summary>
        public static ImageProcessor Instance
        {
            get
            {
                if (instance == null)
                    instance = new ImageProcessor();
                return instance;
            }
        }

        /// <summary>
        /// Files that are not images, convertible files or GIFs are dropped without a job or a log
        /// entry. Path and IpadCachePath start empty and are only filled in by ProcessJob.
        /// </summary>
        public void AddFile(FileSource fileSource, string path, bool isInitimage = false, bool applyOverlay = true, bool uploadToEC = true, bool removeAfterProcessing = false, ImagePostProcessingHandler imagePostProcessing = null, ImageRotation imageRotation = ImageRotation.None, bool create2x6 = false, string micrositeUrl = null)
        {
            if ((ImageHelper.IsImage(path) || ImageHelper.CanConvert(path)) || ImageHelper.IsGif(path))
            {
                ImageProcessorJob imageJob = new ImageProcessorJob();
                imageJob.FileSource = fileSource;
                imageJob.Path = string.Empty;
                imageJob.IpadCachePath = string.Empty;
                imageJob.SourcePath = path;
                imageJob.IsInitImage = isInitimage;
                imageJob.UploadToEC = uploadToEC;
                imageJob.RemoveSourceAfterProcessing = removeAfterProcessing;
                imageJob.ApplyOverlay = applyOverlay;
		        imageJob.ImagePostProcessing = imagePostProcessing;
				imageJob.ImageRotation = imageRotation;
                imageJob.Create2x6 = create2x6;
                imageJob.MicrositeUrl = micrositeUrl;

                this.AddJob(imageJob);
            }
        }

        /// <summary>
        /// Only a WaitOnFileException asks the runner to repeat the job; every other failure is
        /// logged and the job is not retried.
        /// </summary>
        protected override void JobProcessingError(Exception ex, ImageProcessorJob job, out bool repeatJob)
        {
            repeatJob = false;
            Logger.Error(ex, "ImageProcessor: Processing image '{0}' has failed.", job.SourcePath);

            if (ex is WaitOnFileException) // if this exception was raised then repeat the job
                repeatJob = true;
        }

        /// <summary>
        /// Disposes any overlays from an earlier run before reloading, so a restart picks up
        /// changed overlay paths. Each overlay loads on its own, so a failed or unset path leaves
        /// only that orientation without an overlay.
        /// </summary>
        protected override void Starting()
        {
            freeCount = 0;

            if (landOverlay != null)
            {
                landOverlay.Dispose();
                landOverlay = null;
            }

            if (portOverlay != null)
            {
                portOverlay.Dispose();
                portOverlay = null;
            }

            if (ConfigManager.EnableOverlay)
            {
                try
                {
                    if (!string.IsNullOrEmpty(ConfigManager.LandOverlayPath))
                        landOverlay = new Bitmap(ConfigManager.LandOverlayPath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Loading landscape overlay has failed.");
                }

                try
                {
                    if (!string.IsNullOrEmpty(ConfigManager.PortOverlayPath))
                        portOverlay = new Bitmap(ConfigManager.PortOverlayPath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Loading portrait overlay has failed.");
                }

            }
        }

        protected override void Stoppped()
        {
            if (landOverlay != null)
            {
                landOverlay.Dispose();
                landOverlay = null;
            }

            if (portOverlay != null)
            {
                portOverlay.Dispose();
                portOverlay = null;
            }
        }

        /// <summary>
        /// The overlay state is taken from the job's timestamp rather than the current time, so a
        /// queued job keeps the state that applied when it was created.
        /// </summary>
        protected override void ProcessJob(ImageProcessorJob job)
        {
            bool overlayed = false;
            bool processed = false;

            Overlay overlay = EventCloudHelper.GetCurrentOverlay(job.JobStatus.Timestamp);

            // chceck if the source file is ready
            FileHelper.WaitOnFile(job.SourcePath);

            // Retrieve the folder for the processed files
            ImageHelper.CheckDirectory(@"c:\cyrivik social");
            string targetPath = ImageHelper.ConstructPath(@"c:\cyrivik social", ImageHelper.EventFolder);

            // Images and convertible files are always written as .jpg; GIFs keep their own name
            // and extension and are only written to iPadCache, so their name is checked there.
            if (ImageHelper.IsImage(job.SourcePath) || ImageHelper.CanConvert(job.SourcePath))
                targetPath = Path.Combine(targetPath, Path.GetFileNameWithoutExtension(job.SourcePath) + ".jpg");
            else
                targetPath = Path.Combine(ImageHelper.ConstructPath(targetPath, @"iPadCache"), Path.GetFileName(job.SourcePath));

            // The unique name is fixed before the iPad path is built, so the full-size file, the
            // iPadCache file and the thumbnail all share one file name.
            targetPath = FileHelper.GetUniqueName(targetPath);

            // The mapping from output name to source path is kept only when no overlay is active.
            // If the name is already present, its entry is overwritten rather than added twice.
            if (overlay == Overlay.None)
            {
                string fileName = Path.GetFileName(targetPath);

                if (ConfigManager.OriginalFiles.ContainsKey(fileName))
                    ConfigManager.OriginalFiles[fileName] = job.SourcePath;
                else
                    ConfigManager.OriginalFiles.Add(fileName, job.SourcePath);
            }

            //Path to save the cached processed image
            string targetIPadPath = ImageHelper.ConstructPath(@"c:\cyrivik social", ImageHelper.EventFolder);
            targetIPadPath = ImageHelper.ConstructPath(targetIPadPath, @"iPadCache");
            // For a GIF this is the same path as targetPath; for a still it is the .jpg name
            // placed in iPadCache.
            targetIPadPath = Path.Combine(targetIPadPath, Path.GetFileName(targetPath));

            // Check if the source is a gif image
            if (ImageHelper.IsGif(job.SourcePath))
            {
                // The static video watermark goes into the list before the dynamic Draft or
                // Pending image, so ffmpeg gets them in that order. The finally block removes the
                // working folder and the temporary PNG even if ffmpeg throws.
                if (overlay != Overlay.None || !string.IsNullOrEmpty(ConfigManager.VideoWatermark))
                {
                    List<string> ffmpegOverlays = new List<string>();
                    string workingFolder = FFMPEGHelper.GetWorkingFolder();
                    try
                    {
                        if (!string.IsNullOrEmpty(ConfigManager.VideoWatermark))
                        {
                            overlayed = true;
                            ffmpegOverlays.Add(ConfigManager.VideoWatermark);
                        }

                        if (overlay != Overlay.None)
                        {
                            //Ok we need to apply a dynamic watermark overlay
                            string overlayImage = Path.Combine(workingFolder, string.Format("{0}.png", Guid.NewGuid().ToString()));

                            // Draft and Pending write the matching resource to a GUID-named PNG,
                            // so each job gets its own file inside the working folder.
                            if (overlay == Overlay.Draft)
                                Resources.draft.Save(overlayImage);
                            else if (overlay == Overlay.Pending)
                                Resources.pending.Save(overlayImage);


                            ffmpegOverlays.Add(overlayImage);
                        }
                        
                        FFMPEGHelper.ApplyOverlayOnGif(job.SourcePath, ffmpegOverlays.ToArray(), targetIPadPath);

                    }
                    finally
                    {
                        FFMPEGHelper.DeleteWorkingFolder(workingFolder);
                    }
                }
                else
                {
                    File.Copy(job.SourcePath, targetIPadPath);
                }

				//Generate thumbnail
				try
                {
                    // A thumbnail failure is only logged, so the GIF is still stored and tracked;
                    // GetVideoImage is asked for a 1024-wide frame from the written GIF.
                    ImageHelper.CheckDirectory(ImageHelper.Thumbnails);
                    File.WriteAllBytes(Path.Combine(ImageHelper.Thumbnails, Path.GetFileName(targetIPadPath)), FFMPEGHelper.GetVideoImage(targetIPadPath, 1024));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Creating thumbnail for file '" + targetIPadPath + "' has failed.");
                }
                
                // Save the gif to the local database
                ConfigManager.SaveToLocalDataCaptureStorage(targetIPadPath);

                job.Path = targetIPadPath;
                job.IpadCachePath = targetIPadPath;

                // processed stays false here because the Photoshop step only runs for stills.
                Track.EventFileCreated(ConfigManager.SelectedEvent, ConfigManager.EventPublished, SocialNetworking.FileType.Gif, job.FileSource, overlayed, processed);
            }
            else
            {
                string processedPath = string.Empty;

                try
                {
                    // Photoshop output goes to a GUID-named file in the cache folder. If the
                    // action throws, processedPath is cleared and the original source is loaded
                    // instead, though processed stays true.
                    if (PhotoshopHelper.Instance.Enabled)
                    {
                        processed = true;
                        processedPath = Path.Combine(ImageHelper.CacheFolder, Guid.NewGuid().ToString() + Path.GetExtension(job.SourcePath));
                        PhotoshopHelper.Instance.DoAction(job.SourcePath, processedPath);
                    }
                }
                catch (Exception ex)
                {
                    processedPath = string.Empty;
                    Logger.Error(ex, "Preprocessing file '" + job.SourcePath + "' using Photoshop has failed.");
                }

                Image image = ImageHelper.LoadImage(string.IsNullOrEmpty(processedPath) ? job.SourcePath : processedPath);

                // Right turns the image 90 degrees clockwise and Left 270 degrees. Width and
                // height are read after rotating, so a 3000x2000 photo turned Right is handled as
                // 2000x3000 portrait.
                if (job.ImageRotation == ImageRotation.Right)
                    image.RotateFlip(RotateFlipType.Rotate90FlipNone);
                else if (job.ImageRotation == ImageRotation.Left)
                    image.RotateFlip(RotateFlipType.Rotate270FlipNone);

                int width = image.Width;
                int height = image.Height;

                // Retrieve an image in ARGB pixelformat
                Bitmap fullImage = new Bitmap(image, width, height);

                // apply overlay                
                if (ConfigManager.EnableOverlay && job.ApplyOverlay)
                {
                    Bitmap overlayImage = null;

                    // A square image prefers the landscape overlay and falls back to the portrait
                    // one. Otherwise the orientation picks exactly one overlay, which may be null.
                    // The overlay is stretched over the whole image.
                    if (width == height)
                    {
                        if (landOverlay != null)
                            overlayImage = landOverlay;
                        else if (portOverlay != null)
                            overlayImage = portOverlay;
                    }
                    else if (width > height)
                    {
                        overlayImage = landOverlay;
                    }
                    else if (width < height)
                    {
                        overlayImage = portOverlay;
                    }

                    if (overlayImage != null)
                    {
                        overlayed = true;
                        // The lock serialises drawing with the shared overlay bitmap, which
                        // Starting and Stoppped may also dispose.
                        lock (overlayImage)
                        {
                            Graphics imgGraphics = Graphics.FromImage(fullImage);
                            imgGraphics.DrawImage(overlayImage, 0, 0, width, height);
                            imgGraphics.Dispose();
                        }
                    }
                }

                if (job.Create2x6)
                {
                    // Keeps the left half of the already overlayed image, e.g. 1800x1200 becomes
                    // 900x1200. The local width still holds the uncropped value, which the iPad
                    // sizing below relies on.
                    fullImage = fullImage.Clone(new Rectangle(0, 0, width / 2, height), fullImage.PixelFormat);
                }

                // In server mode every image processed while an overlay is active is counted. The
                // first three are saved clean, and from the fourth until the next Starting the
                // Pending or Draft resource is drawn over the image.
                if (ConfigManager.AppMode == AppModes.EventCloudServer)
                {
                    if (overlay != Overlay.None)
                    {
                        freeCount++;

                        if (freeCount > FREE_LIMIT)
                        {
                            if (overlay == Overlay.Pending)
                            {
                                Graphics imgGraphics = Graphics.FromImage(fullImage);
                                imgGraphics.DrawImage(Resources.pending, 0, 0, fullImage.Width, height);
                                imgGraphics.Dispose();
                            }
                            else
                            {
                                Graphics imgGraphics = Graphics.FromImage(fullImage);
                                imgGraphics.DrawImage(Resources.draft, 0, 0, fullImage.Width, height);
                                imgGraphics.Dispose();
                            }
                        }
                    }
                }

                // Save the full size image
                ImageHelper.SaveImage(fullImage, targetPath, 90);

                job.Path = targetPath;

                // Create the ipad size image
                int w = ConfigManager.IPadImageQuality;
                // Fits the longer side to the configured iPad size. With 1024, a 3000x2000 image
                // gives n=3000 and 1024x682, since 682.67 is truncated. Images already within the
                // limit keep their size.
                if (width > w || height > w)
                {
                    double n = width < height ? height : width;
                    width = (int)((double)width / n * w);
                    height = (int)((double)height / n * w);
                }
                // For a strip, width was scaled from the uncropped width, so halving it restores
                // the strip's shape: 1800x1200 gives 1024x682 and then 512x682, matching 900x1200.
                if (job.Create2x6)
                {
                    width /= 2;
                }

                Bitmap ipadImage = new Bitmap(fullImage, width, height);

                // Quality 70 for the iPad copy, against 90 for the full-size file and 80 for the
                // thumbnail.
                ImageHelper.SaveImage(ipadImage, targetIPadPath, 70);

                job.IpadCachePath = targetIPadPath;

                // Create the thumbnail
                try
                {
                    // Scales from the iPad dimensions so the longer side is always 600, e.g.
                    // 1024x768 gives 600x450. Smaller images are scaled up. A strip's iPad size is
                    // already halved, so its thumbnail keeps the strip's proportions.
                    double n = width < height ? height : width;
                    width = (int)((double)width / n * 600);
                    height = (int)((double)height / n * 600);
                    ImageHelper.CheckDirectory(ImageHelper.Thumbnails);
                    // The thumbnail is resampled from fullImage, not from ipadImage. A failure
                    // here is only logged, so the stored image and its tracking still go ahead.
                    var tn = new Bitmap(fullImage, width, height);
                    ImageHelper.SaveImage(tn, Path.Combine(ImageHelper.Thumbnails, Path.GetFileName(targetIPadPath)), 80);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Creating thumbnail for file '" + targetIPadPath + "' has failed.");
                }

                ipadImage.Dispose();
                fullImage.Dispose();
                image.Dispose();

                // Save image to the local database
                ConfigManager.SaveToLocalDataCaptureStorage(targetPath);

                // Metadata is copied from the original source after both JPEGs have been written,
                // so it covers rotation and Photoshop output alike.
                ImagingTools.CopyMetadata(job.SourcePath, targetPath, true);
                ImagingTools.CopyMetadata(job.SourcePath, targetIPadPath, true);


                Track.EventFileCreated(ConfigManager.SelectedEvent, ConfigManager.EventPublished, SocialNetworking.FileType.Image, job.FileSource, overlayed, processed);

                // The temporary Photoshop file is removed last, and a failed delete is ignored.
                if (!string.IsNullOrEmpty(processedPath))
                {
                    try { File.Delete(processedPath); }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Writes target either as a full-size copy of file with the Pending or Draft resource
        /// stretched over it (server mode, image input, overlay active now), or as a plain
        /// File.Copy in every other case. Unlike ProcessJob, it uses the current time and ignores
        /// the free allowance, so every protected image is stamped.
        /// </summary>
        public void ApplyProtection(string file, string target)
        {
            bool done = false;
            if (ImagingTools.IsImage(file))
            {
                if (ConfigManager.AppMode == AppModes.EventCloudServer)
                {
                    Overlay overlay = EventCloudHelper.GetCurrentOverlay(DateTime.Now);

                    if (overlay != Overlay.None)
                    {
                        Image image = ImageHelper.LoadImage(file);
                        int width = image.Width;
                        int height = image.Height;

                        // Retrieve an image in ARGB pixelformat
                        Bitmap fullImage = new Bitmap(image, width, height);

                        if (overlay == Overlay.Pending)
                        {
                            Graphics imgGraphics = Graphics.FromImage(fullImage);
                            imgGraphics.DrawImage(Resources.pending, 0, 0, width, height);
                            imgGraphics.Dispose();
                        }
                        else
                        {
                            Graphics imgGraphics = Graphics.FromImage(fullImage);
                            imgGraphics.DrawImage(Resources.draft, 0, 0, width, height);
                            imgGraphics.Dispose();
                        }

                        // Save the full size image
                        ImageHelper.SaveImage(fullImage, target, 90);
                        fullImage.Dispose();
                        image.Dispose();

                        done = true;
                    }
                }
            }

            if (!done)
            {
                File.Copy(file, target);
            }
        }

        /// <summary>
        /// The source is deleted first and delete errors are ignored. The file is registered and
        /// the device service, when present, is notified only if processing did not fail, and a
        /// failure there is logged rather than thrown.
        /// </summary>
        protected override void JobRemoved(ImageProcessorJob job)
        {
            if (job.RemoveSourceAfterProcessing)
            {
                try
                {
                    File.Delete(job.SourcePath);
                }
                catch
                {
                    //NOOP
                }
            }

            if (!job.JobStatus.ProcessingFailed)
            {
                FileInfo fi = new FileInfo(job.Path);

                try
                {
                    bool is360 = ImagingTools.Is360Image(fi.FullName);

                    ConfigManager.EventStatus.AddFile(job.Path, job.UploadToEC, is360, job.MicrositeUrl);
                    Service.ServiceManager.DeviceService?.InvokeImageAdded(fi, job.IsInitImage);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Client notification has failed for image {0}", job.Path);
                }
            }

			// The callback runs whatever the outcome, so it may get the empty path AddFile set if
			// processing stopped before an output path was assigned.
			if (job.ImagePostProcessing != null)
			{
				job.ImagePostProcessing(job.Path);
			}
        }
    }
}
