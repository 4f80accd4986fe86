/*
 * Collects incoming images one at a time into a pending VideoCreatorJob. Once the configured photo
 * count is reached, it queues the job on the base job runner, which later calls ProcessJob.
 * ProcessJob renders the images into MP4 and GIF files with FFMPEG, copies them into the event
 * folder's iPadCache, makes a thumbnail and registers both files with the event status. The shared
 * state is the singleton's pending job, guarded by syncRoot, and ResetJob, Starting and Stoppped
 * discard it. The NewJob event fires whenever a pending job is started, discarded or queued. A
 * WaitOnFileException makes the runner repeat the job and keeps the job's cache folder for that
 * rerun.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ValsaVik.SocialNetworking;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.Properties;

namespace ValsaVik.Classes
{
    /// <summary>
    /// AddImage fills these values from ConfigManager when the job is first created, so later
    /// config changes do not alter them. ProcessJob still reads the watermark and the GIF-only flag
    /// directly from ConfigManager.
    /// </summary>
    internal class VideoCreatorJob : AbstractJob
    {
        #region Constructor

        public VideoCreatorJob()
        {
            Images = new List<string>();
        }

        #endregion

        #region Public Properties

        public List<string> Images { get; private set; }
        /// <summary>
        /// This value is passed only to video generation, not to GIF generation.
        /// </summary>
        public int Loops { get; set; }
        public double ImageLength { get; set; }

        public string SoundFile { get; set; }
        public string PreRoll { get; set; }
        public string ResultVideo { get; set; }
        public string AnimationOverlayPath { get; set; }
        public double AnimationOverlayLength { get; set; }
        /// <summary>
        /// When set and the job has more than two images, ProcessJob appends the inner images again
        /// in reverse order.
        /// </summary>
        public bool AutoReverse { get; set; }
        public bool UploadToEC { get; set; }
        public int Size { get; set; }
        /// <summary>
        /// A unique folder under ImageHelper.CacheFolder that holds Photoshop output. ProcessJob
        /// clears it afterwards unless the job will be repeated.
        /// </summary>
        public string CacheFolder { get; set; }
        /// <summary>
        /// Starts as the isInit value of the call that created the job and becomes false as soon as
        /// any image is added with isInit false.
        /// </summary>
        public bool IsInit { get; set; }
        /// <summary>
        /// Set only by the call that creates the job; ProcessJob uses it only for telemetry. The
        /// Photoshop step itself runs per image in AddImage.
        /// </summary>
        public bool InvokePhotoshop { get; set; }

        #endregion

        #region Overrides

        public override System.Xml.XmlElement GetSettings()
        {
            throw new NotImplementedException();
        }

        public override void ApplySettings(System.Xml.XmlElement xmlElement)
        {
            throw new NotImplementedException();
        }

        #endregion

    }

    internal class VideoCreator : AbstractJobRunner<VideoCreatorJob>
    {
        #region Fields

        private static VideoCreator instance;
        /// <summary>
        /// The job currently collecting images, or null when none is pending. It is read and
        /// written only under syncRoot.
        /// </summary>
        private VideoCreatorJob newJob = null;

        #endregion

        #region Constructor

        public VideoCreator()
            : base("VideoCreator", 1, 3, TimeSpan.FromMinutes(1d), 1000, 1000, true)
        {
        }

        #endregion

        #region Events 

        public delegate void ImageAddedHandler(string path);
        public delegate void NewJobHandler();
        /// <summary>
        /// Fires only when an image is actually stored in the pending job, not when it is dropped
        /// because the job is full.
        /// </summary>
        public event ImageAddedHandler ImageAdded;
        /// <summary>
        /// Raised while syncRoot is held. In AddImage it fires before the new job object is
        /// assigned.
        /// </summary>
        public event NewJobHandler NewJob;

        #endregion

        #region Public Properties

        public static VideoCreator Instance
        {
            get
            {
                if (instance == null) instance = new VideoCreator();
                return instance;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Drops the pending job without queuing it, so any images already collected never reach
        /// ProcessJob.
        /// </summary>
        public void ResetJob()
        {
            lock (this.syncRoot)
            {
                newJob = null;
                OnNewJob();
            }
        }

        /// <summary>
        /// Paths not in the pending job, or calls made with no pending job, are ignored. For
        /// Photoshop-processed images the stored path is the file in the job's CacheFolder, so only
        /// that path removes them.
        /// </summary>
        public void RemoveImages(string[] paths)
        {
            lock (syncRoot)
            {
                foreach (var path in paths)
                {
                    if (newJob != null && newJob.Images.Contains(path)) newJob.Images.Remove(path);
                }
            }
        }

        /// <summary>
        /// Missing files are ignored, and so are calls made while StopProcessing is set.
        /// </summary>
        public void AddImage(string path, bool isInit, bool invokePhotoshop = false)
        {
            if (!File.Exists(path)) return;
            // This flag is decided under the first lock but acted on only after the lock is
            // released.
            var completed = false;

            lock (syncRoot)
            {
                if (this.StopProcessing) return;

                if (newJob == null)
                {
                    OnNewJob();
                    newJob = new VideoCreatorJob();
                    newJob.Loops = ConfigManager.AnimationLoops;
                    newJob.ImageLength = ConfigManager.AnimationImageLength;
                    newJob.SoundFile = ConfigManager.AnimationSoundFile;
                    newJob.PreRoll = ConfigManager.PreRollVideo;
                    newJob.AnimationOverlayPath = ConfigManager.AnimationOverlayPath;
                    newJob.AnimationOverlayLength = ConfigManager.AnimationOverlayLength;
                    newJob.AutoReverse = ConfigManager.AnimationAutoReverse;
                    newJob.UploadToEC = ConfigManager.AnimationUploadToGallery;
                    newJob.Size = ConfigManager.AnimationSize;
                    // The folder is created right away so that Photoshop output for this and later
                    // images can be written into it.
                    newJob.CacheFolder = Path.Combine(ImageHelper.CacheFolder, Guid.NewGuid().ToString());
                    newJob.IsInit = isInit;
                    newJob.InvokePhotoshop = invokePhotoshop && PhotoshopHelper.Instance.Enabled;
                    Directory.CreateDirectory(newJob.CacheFolder);
                }

                // If DoAction throws, path is never replaced, so the original image is stored
                // instead and the failure is only logged.
                try
                {
                    if (invokePhotoshop && PhotoshopHelper.Instance.Enabled)
                    {
                        var processedFile = Path.Combine(newJob.CacheFolder, Guid.NewGuid().ToString() + Path.GetExtension(path));
                        PhotoshopHelper.Instance.DoAction(path, processedFile);
                        path = processedFile;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Preprocessing file using Photoshop has failed.");
                }

                // A full job silently drops extra images. Example with AnimationNumPhotos = 4: a
                // fifth call stores nothing and raises no ImageAdded.
                if (newJob.Images.Count < ConfigManager.AnimationNumPhotos)
                {
                    newJob.Images.Add(path);
                    OnImageAdded(path);
                }
                // One image added with isInit false clears IsInit for the whole job.
                if (!isInit) newJob.IsInit = false;

                if (newJob.Images.Count >= ConfigManager.AnimationNumPhotos)
                {
                    completed = true;
                }
            }

            // The sleep runs outside the lock, so RemoveImages or ResetJob can change the pending
            // job during the pause.
            if (completed)
            {
                // Wait for some time if a new photo is uploaded; let the user decide whether he/she wants to continue
                //  uploading photos or wait for the result
                System.Threading.Thread.Sleep(5000);
            }
            else
            {
                // This call's job may still be queued after the pause if another caller filled it
                // meanwhile.
                System.Threading.Thread.Sleep(100);
            }

            // The count is rechecked under the lock. Example: at 4 of 4, one image is removed
            // during the 5-second wait, leaving 3, so the job stays pending instead of being
            // queued.
            lock (syncRoot)
            {
                if (newJob != null && newJob.Images.Count >= ConfigManager.AnimationNumPhotos)
                {
                    // newJob is cleared after queuing so the next AddImage starts a fresh job.
                    base.AddJob(newJob);
                    newJob = null;
                    OnNewJob();
                }
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Only a WaitOnFileException asks the runner to repeat the job; every other error is
        /// logged and the job is not repeated.
        /// </summary>
        protected override void JobProcessingError(Exception ex, VideoCreatorJob job, out bool repeatJob)
        {
            repeatJob = false;
            Logger.Error(ex, "VideoCreator: Processing job has failed");
            if (ex is WaitOnFileException) repeatJob = true;
        }

        /// <summary>
        /// Writes numbered JPG frames into a fresh temporary folder, renders the MP4 and GIF from
        /// them, copies both into the event folder's iPadCache, records the result, makes a
        /// thumbnail and notifies the event status.
        /// </summary>
        protected override void ProcessJob(VideoCreatorJob job)
        {
            ImageHelper.CheckDirectory("c:\\cyrivik social");
            // The frames folder is separate from job.CacheFolder and is new on each run, so a
            // repeated job starts with no frames.
            var frames = Path.Combine(ImageHelper.CacheFolder, Guid.NewGuid().ToString());
            var keepCache = false;
            try
            {
                Directory.CreateDirectory(frames);
                // Frames are named 1.jpg, 2.jpg and so on, following the order of job.Images.
                int idx = 0;

                foreach (string image in job.Images)
                {
                    idx++;
                    var path = Path.Combine(frames, string.Format("{0}.jpg", idx));

                    // An image that is neither IsImage nor CanConvert is skipped, but idx was
                    // already incremented, so its number stays unused.
                    if (ImageHelper.IsImage(image))
                    {
                        using (Image tmp = ImageHelper.LoadImage(image))
                        {
                            tmp.Save(path); //This to ensure it will never fail.
                        }
                    }
                    else if (ImageHelper.CanConvert(image))
                    {
                        using (Bitmap img = new Bitmap(image))
                        {
                            ImageHelper.SaveImage(img, path, 90);
                        }
                    }
                }

                // Example with five images A to E: frames 1 to 5 are A to E, then idxinner runs 3,
                // 2, 1 and adds D, C, B as frames 6, 7 and 8. With two or fewer images, no reverse
                // frames are added.
                if (job.AutoReverse && job.Images.Count > 2)
                {
                    //2,3,4,3,2 is what we want to do in this section. The first and the last .. the loop will handle it.
                    for (int idxinner = (job.Images.Count - 2); idxinner > 0; idxinner--)
                    {
                        var image = job.Images[idxinner];
                        idx++;
                        var path = Path.Combine(frames, string.Format("{0}.jpg", idx));

                        if (ImageHelper.IsImage(image))
                        {
                            using (Image tmp = ImageHelper.LoadImage(image))
                            {
                                tmp.Save(path); //This to ensure it will never fail.
                            }
                        }
                        else if (ImageHelper.CanConvert(image))
                        {
                            using (Bitmap img = new Bitmap(image))
                            {
                                ImageHelper.SaveImage(img, path, 90);
                            }
                        }
                    }
                }

                // Both output files take the base name of the first source image.
                var video = Path.Combine(frames, string.Format("{0}.mp4", Path.GetFileNameWithoutExtension(job.Images[0])));
                var gif = Path.Combine(frames, string.Format("{0}.gif", Path.GetFileNameWithoutExtension(job.Images[0])));
                var overlays = new List<string>();
                // The watermark goes first in the overlay list, then the Draft or Pending overlay
                // if there is one.
                if (!string.IsNullOrEmpty(ConfigManager.VideoWatermark)) overlays.Add(ConfigManager.VideoWatermark);
                var overlay = EventCloudHelper.GetCurrentOverlay(job.JobStatus.Timestamp);
                if (overlay != EventCloudHelper.Overlay.None)
                {
                    // The overlay PNG is saved inside the frames folder, so it is deleted along
                    // with the frames.
                    var tmp = Path.Combine(frames, string.Format("{0}.png", Guid.NewGuid().ToString()));
                    if (overlay == EventCloudHelper.Overlay.Draft)
                        Resources.draft.Save(tmp);
                    else if (overlay == EventCloudHelper.Overlay.Pending)
                        Resources.pending.Save(tmp);

                    overlays.Add(tmp);
                }
                FFMPEGHelper.GenerateVideoFromJpgImages2(frames, video, job.ImageLength, job.Size, job.Loops, job.AnimationOverlayPath, job.AnimationOverlayLength, overlays.ToArray());
                FFMPEGHelper.GenerateGifFromJpgImages2(frames, gif, job.ImageLength, job.Size, job.AnimationOverlayPath, job.AnimationOverlayLength, overlays.ToArray());

                var eventFolder = ImageHelper.ConstructPath("c:\\cyrivik social", ImageHelper.EventFolder);

                var normalResult = Path.Combine(eventFolder, Path.GetFileName(video));
                // The name that FileHelper.GetUniqueName returns for a path in the event folder
                // sets the base name for both the MP4 and the GIF in iPadCache. Nothing is written
                // to the event folder itself here.
                normalResult = FileHelper.GetUniqueName(normalResult);

                var result = ImageHelper.ConstructPath("c:\\cyrivik social", ImageHelper.EventFolder);
                result = ImageHelper.ConstructPath(result, "iPadCache");
                var resultgif = Path.Combine(result, Path.GetFileNameWithoutExtension(normalResult) + ".gif");
                result = Path.Combine(result, Path.GetFileName(normalResult));

                // Only the video is waited on. A WaitOnFileException here reaches the catch below,
                // which keeps the cache folder and rethrows so JobProcessingError repeats the job.
                FileHelper.WaitOnFile(video);
                FileHelper.Copy(video, result, false);
                FileHelper.Copy(gif, resultgif, false);

                ConfigManager.SaveToLocalDataCaptureStorage(result);

                job.ResultVideo = result;

                // A thumbnail failure is logged and does not fail the job, which already has its
                // result.
                try
                {
                    ImageHelper.CheckDirectory(ImageHelper.Thumbnails);
                    File.WriteAllBytes(Path.Combine(ImageHelper.Thumbnails, Path.GetFileName(result)), FFMPEGHelper.GetVideoImage(result, 1024));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Creating thumbnail for file '" + result + "' has failed.");
                }

                try
                {
                    // The GIF is registered first, and its AddFile result becomes the last
                    // argument of the video's AddFile. Without GIF-only mode both files also get
                    // the source names with a .jpg extension, for example "IMG_7.png" becomes
                    // "IMG_7.jpg".
                    if (ConfigManager.AnimationShowGifOnly)
                        ConfigManager.EventStatus.AddFile(job.ResultVideo, job.UploadToEC, false, null, null, ConfigManager.EventStatus.AddFile(resultgif, job.UploadToEC, false, null, null, null));
                    else
                        ConfigManager.EventStatus.AddFile(job.ResultVideo, job.UploadToEC, false, null, job.Images.Select(f => Path.GetFileNameWithoutExtension(f) + ".jpg").ToArray(), ConfigManager.EventStatus.AddFile(resultgif, job.UploadToEC, false, null, job.Images.Select(f => Path.GetFileNameWithoutExtension(f) + ".jpg").ToArray(), null));

                    //Telemetry
                    Track.EventFileCreated(ConfigManager.SelectedEvent, ConfigManager.EventPublished, FileType.Video, FileSource.Standard, false, job.InvokePhotoshop);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Client notification has failed for video {0}", job.ResultVideo);
                }
            }
            catch (WaitOnFileException)
            {
                keepCache = true;
                throw;
            }
            finally
            {
                // The frames folder is always cleared; the job's cache folder is kept when the job will run again.
                ImageHelper.ClearDirectory(frames, null);
                if (!keepCache) ImageHelper.ClearDirectory(job.CacheFolder, null);
            }
        }

        /// <summary>
        /// Starting and Stoppped both discard any pending job, so image collection starts empty.
        /// </summary>
        protected override void Starting()
        {
            lock (this.syncRoot)
            {
                newJob = null;
                OnNewJob();
            }
        }

        protected override void Stoppped()
        {
            lock (this.syncRoot)
            {
                newJob = null;
                OnNewJob();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Every call site holds syncRoot, so event handlers run while the lock is held.
        /// </summary>
        private void OnImageAdded(string path)
        {
            if (ImageAdded != null)
            {
                this.ImageAdded(path);
            }
        }

        private void OnNewJob()
        {
            if (NewJob != null)
            {
                this.NewJob();
            }
        }
        #endregion
    }
}
