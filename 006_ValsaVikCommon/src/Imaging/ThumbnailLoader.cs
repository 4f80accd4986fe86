/*
 * Queues thumbnail requests by file path and hands each result to its callback as a frozen
 * BitmapSource. Load adds jobs to a priority or normal queue. Every 100 ms the timer moves jobs
 * into processing, priority first, and runs InternalLoad on the thread pool, which removes the job
 * when done, so at most one thumbnail is produced at a time. The queues and the processing list
 * are shared state guarded by sync. Images reuse a large enough embedded thumbnail or are
 * rescaled, and videos are rendered through a MediaPlayer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace ValsaVik.Common.Imaging
{
    public static class ThumbnailLoader
    {
        private static System.Timers.Timer timer;
        private static object sync;
        private static Queue<JobInfo> queue;
        private static Queue<JobInfo> prioQueue;
        private static List<JobInfo> processing;
        private static BitmapSource defaultThumbnail;

        static ThumbnailLoader()
        {
            sync = new object();
            queue = new Queue<JobInfo>();
            prioQueue = new Queue<JobInfo>();
            processing = new List<JobInfo>();
            defaultThumbnail = null;

            // Polling starts as soon as the class is first used, so jobs queued by Load are picked
            // up within about 100 ms.
            timer = new System.Timers.Timer(100);
            timer.Elapsed += timer_Elapsed;
            timer.Start();

            //Set TumbnailSizes to default height
            ThumbHeight = 300;
            ThumbWidth = 300;
        }

        /// <summary>
        /// Read when each job runs, so changes affect jobs still waiting. DefaultThumbnail uses the
        /// sizes in force at its first use.
        /// </summary>
        public static int ThumbWidth { get; set; }
        public static int ThumbHeight { get; set; }

        /// <summary>
        /// A path already waiting or being processed is ignored, and the new callback is dropped
        /// with it, so only the first caller for that path gets a result. prio puts the job in the
        /// queue that is always emptied first.
        /// </summary>
        public static void Load(string path, LoadBitmapDelegate callback, bool prio = false)
        {
            lock (sync)
            {
                foreach (var job in prioQueue)
                    if (job.Path == path)
                        return;
                foreach (var job in queue)
                    if (job.Path == path)
                        return;
                foreach (var job in processing)
                    if (job.Path == path)
                        return;

                var j = new JobInfo()
                {
                    Path = path,
                    Callback = callback
                };

                if (prio)
                    prioQueue.Enqueue(j);
                else
                    queue.Enqueue(j);
            }
        }

        /// <summary>
        /// Removes only waiting jobs: the job being processed still finishes and calls back.
        /// Priority jobs are kept unless all is true.
        /// </summary>
        public static void ClearJobs(bool all = false)
        {
            lock (sync)
            {
                if (all)
                    prioQueue.Clear();

                queue.Clear();
            }
        }

        /// <summary>
        /// Encodes the rendered video frame as JPEG into a stream rewound to the start; like
        /// GetVideoThumbnail, it needs a dispatcher thread.
        /// </summary>
        private static MemoryStream GetVideoThumbnailStream(string path, double? thumbWidth = null, double? thumbHeight = null)
        {
            var vid = GetVideoThumbnail(path, thumbWidth, thumbHeight);

            var encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(vid);
            var mem = new MemoryStream();
            encoder.Save(mem);
            mem.Seek(0, SeekOrigin.Begin);

            return mem;
        }

        /// <summary>
        /// MediaPlayer needs a thread with a dispatcher, which is why InternalLoad calls this
        /// through the application dispatcher.
        /// </summary>
        private static BitmapFrame GetVideoThumbnail(string path, double? thumbWidth = null, double? thumbHeight = null)
        {
            BitmapFrame bmp = null;
            bool opened = false;
            bool failed = false;

            EventHandler onOpened = (s, e) => { opened = true; };
            EventHandler<ExceptionEventArgs> onFailed = (s, e) => { failed = true; };
            // ScrubbingEnabled lets the paused player show the frame at the position set below,
            // 100 ms into the clip.
            var mp = new MediaPlayer() { Volume = 0, ScrubbingEnabled = true };

            try
            {
                mp.MediaOpened += onOpened;
                mp.MediaFailed += onFailed;
                mp.Open(new Uri(path));
                mp.Pause();
                mp.Position = TimeSpan.FromMilliseconds(100);

                var start = DateTime.Now;

                // Opening raises its events through the dispatcher, so DoEvents is pumped until
                // the media opens, fails or 10 seconds pass. The code carries on in every case.
                while (!opened && !failed)
                {
                    DoEvents();

                    if (TimeoutReached(start))
                        break;
                }

                if (!thumbWidth.HasValue)
                    thumbWidth = ThumbWidth;

                if (!thumbHeight.HasValue)
                    thumbHeight = ThumbHeight;

                var tw = thumbWidth.Value;
                var th = thumbHeight.Value;

                // Keeps the video's aspect ratio inside the target box. A 1920x1080 video with a
                // 300x300 target gives th = 1080 * (300 / 1920) = 168.75, so the bitmap is
                // 300x168; a 1080x1920 video gives tw 168.75 and a height of 300.
                if (mp.NaturalVideoWidth > mp.NaturalVideoHeight)
                    th = mp.NaturalVideoHeight * (thumbHeight.Value / mp.NaturalVideoWidth);
                else
                    tw = mp.NaturalVideoWidth * (thumbWidth.Value / mp.NaturalVideoHeight);

                var rtb = new RenderTargetBitmap((int)tw, (int)th, 96d, 96d, PixelFormats.Pbgra32);
                var drawingvisual = new DrawingVisual();

                using (var context = drawingvisual.RenderOpen())
                {
                    context.DrawVideo(mp, new System.Windows.Rect(0, 0, tw, th));
                }
                rtb.Render(drawingvisual);

                var maxLength = mp.NaturalDuration;
                var maxSeconds = 0;

                if (maxLength.HasTimeSpan)
                {
                    maxSeconds = (int)maxLength.TimeSpan.TotalSeconds;
                }

                // The frozen copy can be handed to callers on other threads.
                bmp = BitmapFrame.Create(rtb).GetCurrentValueAsFrozen() as BitmapFrame;
            }
            catch (Exception ex)
            {
                // Any error is rethrown wrapped, with the original kept as the inner exception.
                throw new Exception("Generating video thumbnail has failed.", ex);
            }
            finally
            {
                // Handlers are detached and the player is closed whether or not a frame was
                // produced.
                mp.MediaOpened -= onOpened;
                mp.MediaFailed -= onFailed;
                mp.Close();
            }

            return bmp;
        }

        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a pool thread. Stopping the timer here keeps ticks from overlapping
            // while the queues are scanned, and the restart below resumes polling.
            timer.Stop();

            lock (sync)
            {
                // Once a job is added, processing.Count < 1 is false, so each tick starts at most
                // one job, and none while a job is still running.
                while ((prioQueue.Count > 0 || queue.Count > 0) && processing.Count < 1)
                {
                    var job = prioQueue.Count > 0 ? prioQueue.Dequeue() : queue.Dequeue();
                    processing.Add(job);

                    ThreadPool.QueueUserWorkItem(t =>
                    {
                        InternalLoad(job);
                    });
                }
            }

            timer.Start();
        }

        public static BitmapSource DefaultThumbnail
        {
            get
            {
                // Built lazily from the embedded placeholder.png, the same way InternalLoad builds
                // image thumbnails, and then kept. Later changes to ThumbWidth or ThumbHeight do
                // not rebuild it.
                if (defaultThumbnail == null)
                {
                    var assembly = typeof(ThumbnailLoader).Assembly;
                    var stream = assembly.GetManifestResourceStream("ValsaVik.Common.Resources.placeholder.png");
                    var decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat,
                        BitmapCacheOption.None);

                    var f = decoder.Frames[0];

                    var thumb = f.Thumbnail;

                    if (thumb == null || thumb.Width < ThumbWidth * 0.8 || thumb.Height < ThumbHeight * 0.8)
                    {
                        var tw = (double)ThumbWidth;
                        var th = (double)ThumbHeight;

                        if (f.Width > f.Height)
                            th = f.Height * (ThumbHeight / f.Width);
                        else
                            tw = f.Width * (ThumbWidth / f.Height);

                        var bmp = new TransformedBitmap(f, new ScaleTransform(tw / f.Width, th / f.Height));

                        var frame = BitmapFrame.Create(bmp);

                        var ms = new MemoryStream();
                        var encoder = new JpegBitmapEncoder();
                        encoder.QualityLevel = 50;
                        encoder.Frames.Add(frame);
                        encoder.Save(ms);

                        ms.Seek(0, SeekOrigin.Begin);

                        var img = new BitmapImage();
                        img.BeginInit();
                        img.CacheOption = BitmapCacheOption.None;
                        img.StreamSource = ms;
                        img.EndInit();
                        img.Freeze();

                        thumb = img;
                    }

                    defaultThumbnail = thumb;
                }

                return defaultThumbnail;
            }
        }

        private static void InternalLoad(JobInfo job)
        {
            try
            {
                if (ImagingTools.IsImage(job.Path) || ImagingTools.IsGif(job.Path))
                {
                    using (var stream = new FileStream(job.Path, FileMode.Open, FileAccess.Read))
                    {
                        // With BitmapCacheOption.None, pixels are read from the file on demand, so
                        // all encoding happens inside this using block while the stream is open.
                        var decoder = BitmapDecoder.Create(stream,
                                    BitmapCreateOptions.PreservePixelFormat,
                                    BitmapCacheOption.None);

                        var f = decoder.Frames[0];

                        var thumb = f.Thumbnail;

                        // The embedded thumbnail is used only if both sides reach 80% of the
                        // target. With 300x300, a 160x120 thumbnail fails (below 240), so the full
                        // frame is rescaled instead.
                        if (thumb == null || thumb.Width < ThumbWidth * 0.8 || thumb.Height < ThumbHeight * 0.8)
                        {
                            var tw = (double)ThumbWidth;
                            var th = (double)ThumbHeight;

                            // Scales the longer side to the target and the other side in
                            // proportion: a 1200x800 frame with a 300x300 target gives th = 800 *
                            // (300 / 1200) = 200, so both scale factors are 0.25.
                            if (f.Width > f.Height)
                                th = f.Height * (ThumbHeight / f.Width);
                            else
                                tw = f.Width * (ThumbWidth / f.Height);

                            var bmp = new TransformedBitmap(f, new ScaleTransform(tw / f.Width, th / f.Height));

                            var frame = BitmapFrame.Create(bmp);

                            var ms = new MemoryStream();
                            var encoder = new JpegBitmapEncoder();
                            encoder.QualityLevel = 50;
                            encoder.Frames.Add(frame);
                            encoder.Save(ms);

                            ms.Seek(0, SeekOrigin.Begin);

                            // The result is decoded back from the in-memory JPEG and frozen, so it
                            // no longer depends on the file stream.
                            var img = new BitmapImage();
                            img.BeginInit();
                            img.CacheOption = BitmapCacheOption.None;
                            img.StreamSource = ms;
                            img.EndInit();
                            img.Freeze();

                            thumb = img;
                        }
                        else
                        {
                            // Copying into a WriteableBitmap takes the pixels now, before the file
                            // stream closes, and freezing lets the callback use the bitmap from
                            // any thread.
                            thumb = new WriteableBitmap(thumb);
                            thumb.Freeze();
                        }

                        // The callback runs on this pool thread, not on the UI thread.
                        job.Callback(thumb);
                    }
                }
                else if (ImagingTools.IsVideo(job.Path))
                {
                    // Runs synchronously on the application dispatcher, so the pool thread waits
                    // and the video callback runs on the UI thread. Without a current Application
                    // this throws, and the job ends without a callback.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        var vid = GetVideoThumbnail(job.Path);

                        if (vid != null)
                        {
                            job.Callback(vid);
                        }
                    });
                }
            }
            catch
            {
            }
            finally
            {
                // Always frees the single processing slot; without this removal the timer would
                // never start another job.
                lock (sync)
                    processing.Remove(job);
            }
        }

        private static void DoEvents()
        {
            // A synchronous, empty Background-priority call makes the dispatcher first run pending
            // work of higher priority, such as media events. The sleep then spaces the polls 100
            // ms apart.
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
            Thread.Sleep(100);
        }

        private static bool TimeoutReached(DateTime time)
        {
            return (DateTime.Now - time > TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Jobs are told apart only by Path.
        /// </summary>
        private class JobInfo
        {
            public string Path { get; set; }

            public LoadBitmapDelegate Callback { get; set; }
        }
    }

}
