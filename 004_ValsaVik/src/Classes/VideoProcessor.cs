/*
 * Queues video, convertible video and GIF files as jobs for a shared job runner, then turns each
 * one into an MP4 in the current event's iPadCache folder. A job waits for the source or works on
 * a copy of it, converts GIF, MOV or WMV to MP4, and may merge in the configured pre-roll and
 * post-roll videos. It then applies the watermark and the draft or pending overlay, or just copies
 * or size-limits the file, and writes a thumbnail. Finally it records the file in local data
 * capture storage and notifies event status. Temporary MP4s and the working folder are deleted in
 * a finally block, and JobRemoved deletes the source when the job asks for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.Properties;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.FFMPEG;

namespace ValsaVik.Classes
{
  /// <summary>
  /// Adds no members of its own; the job state lives in the ImageProcessorJob fields that are set
  /// in AddFile and ProcessJob.
  /// </summary>
  public class VideoProcessorJob : ImageProcessorJob
  {
    public VideoProcessorJob()
      : base()
    { }
  }

  public class VideoProcessor : AbstractJobRunner<VideoProcessorJob>
  {
    private static VideoProcessor instance;
    /// <summary>
    /// Private, so jobs can only be queued through Instance, which creates the single runner on
    /// first access.
    /// </summary>
    private VideoProcessor()
      : base("VideoProcessor", maxParalellJobs: 3, repeatFailedJobCount: 1, repeatFailedJobTime: TimeSpan.FromMinutes(1))
    {
    }

    public static VideoProcessor Instance
    {
      get { if (instance == null) instance = new VideoProcessor(); return instance; }
    }
    
    public void AddFile(string path, bool isInitimage, bool removeAfterProcessing = false, bool uploadToEC = true)
    {
      // Files that pass none of the three checks are dropped without a log entry or an error.
      if (ImageHelper.IsVideo(path) || ImageHelper.CanConvertVideo(path) || ImageHelper.IsGif(path))
      {
        VideoProcessorJob job = new VideoProcessorJob();
        job.FileSource = FileSource.Unknown;
        // Stays empty until ProcessJob finishes writing the cache file and stores that file's path
        // here.
        job.Path = string.Empty;
        job.SourcePath = path;
        job.IsInitImage = isInitimage;
        job.RemoveSourceAfterProcessing = removeAfterProcessing;
        job.UploadToEC = uploadToEC;

        AddJob(job);
      }
    }

    /// <summary>
    /// Every failure asks for a repeat, and the constructor sets repeatFailedJobCount to 1.
    /// </summary>
    protected override void JobProcessingError(Exception ex, VideoProcessorJob job, out bool repeatJob)
    {
      repeatJob = true;
      Logger.Error(ex, "VideoProcessor: Processing video '{0}' has failed.", job.SourcePath);
    }

    protected override void ProcessJob(VideoProcessorJob job)
    {
      // Holds the file currently being worked on; each conversion or merge step below replaces it
      // with its output.
      string path = job.SourcePath;
      string tmpPath = string.Empty;
      string tmpMergedFileSrc = string.Empty;
      bool wasGIF = false;
      string sourceGIFPath = string.Empty;
      bool isVideoWatermarkApplied = false;
      bool isStickerApplied = false;
      string workingFolder = FFMPEGHelper.GetWorkingFolder();

      try
      {
        //Make sure direcory is there:
        ImageHelper.CheckDirectory("c:\\cyrivik social");

        try
        {
          // If the source stays locked past 15 seconds, the job works on a copy in the working
          // folder. SourcePath is left unchanged, so OriginalFiles and JobRemoved still refer to
          // the original file.
          FileHelper.WaitOnFile(job.SourcePath, TimeSpan.FromSeconds(15));
        }
        catch (WaitOnFileException ex)
        {
          Logger.Warning(ex, "File not accessible. Copying file to cache folder.");
          path = Path.Combine(workingFolder, Path.GetFileName(job.SourcePath));
          File.Copy(job.SourcePath, path);
        }
        
        // At most one conversion runs. tmpPath records its MP4 so the finally block deletes it,
        // and for a GIF the copied-or-original source path is kept for the GIF cache file.
        if (ImageHelper.IsGif(path))
        {
          sourceGIFPath = path;
          wasGIF = true;
          path = tmpPath = PreprocessGif(path);
        }
        else if (ImageHelper.IsMov(path))
        {
          path = tmpPath = PreprocessMov(path);
        }
        else if (ImageHelper.IsWmv(path))
        {
          path = tmpPath = PreprocessWmv(path);
        }

        // The merge runs only when at least one roll video is configured, and its output is
        // tracked separately so it is deleted too.
        if (ImageHelper.IsVideo(path) &&
            (!string.IsNullOrEmpty(ConfigManager.PostRollVideo) || !string.IsNullOrEmpty(ConfigManager.PreRollVideo))
        )
        {
          path = tmpMergedFileSrc = PreprocessVideo(path);
        }


        //Get unqiue filename:
        string exportPath = ImageHelper.ConstructPath("c:\\cyrivik social", ImageHelper.EventFolder);
        exportPath = Path.Combine(ImageHelper.ConstructPath(exportPath, "iPadCache"), Path.GetFileName(path));
        // The name is made unique against the iPadCache folder, and the cache and thumbnail files
        // reuse that name.
        exportPath = FileHelper.GetUniqueName(exportPath);

        //Show video in which cache?
        string cacheFolder = ImageHelper.ConstructPath("c:\\cyrivik social", ImageHelper.EventFolder);
        // Despite its name, cacheFolder ends up as a file path. For example, if the unique name is
        // clip2.mp4, cacheFolder becomes iPadCache\clip2.mp4 and gifCacheFile becomes
        // iPadCache\clip2.gif.
        cacheFolder = ImageHelper.ConstructPath(cacheFolder, "iPadCache");
        string gifCacheFile = Path.Combine(cacheFolder, Path.GetFileNameWithoutExtension(exportPath) + ".gif");
        cacheFolder = Path.Combine(cacheFolder, Path.GetFileName(exportPath));

        // The overlay is chosen from the job's timestamp, not the time of processing.
        EventCloudHelper.Overlay currentOverlay = EventCloudHelper.GetCurrentOverlay(job.JobStatus.Timestamp);

        //Add file to local data capture if there are no alterations made
        if (string.IsNullOrEmpty(tmpPath) && string.IsNullOrEmpty(tmpMergedFileSrc) && currentOverlay == EventCloudHelper.Overlay.None)
        {
          string fileName = Path.GetFileName(cacheFolder);
          if (ConfigManager.OriginalFiles.ContainsKey(fileName))
            ConfigManager.OriginalFiles[fileName] = job.SourcePath;
          else
            ConfigManager.OriginalFiles.Add(fileName, job.SourcePath);
        }

        if(currentOverlay != EventCloudHelper.Overlay.None || !string.IsNullOrEmpty(ConfigManager.VideoWatermark))
        {
          // The watermark, when set, goes into the list before the status overlay.
          List<string> overlays = new List<string>();
          if(!string.IsNullOrEmpty(ConfigManager.VideoWatermark))
          {
            isVideoWatermarkApplied = true;
            overlays.Add(ConfigManager.VideoWatermark);
          }

          if (currentOverlay != EventCloudHelper.Overlay.None)
          {
            // Written into the working folder so the finally block removes it with the rest.
            string overlayPath = Path.Combine(workingFolder, string.Format("{0}.png", Guid.NewGuid().ToString()));
            if (currentOverlay == EventCloudHelper.Overlay.Draft)
              Resources.draft.Save(overlayPath);
            else if (currentOverlay == EventCloudHelper.Overlay.Pending)
              Resources.pending.Save(overlayPath);
            overlays.Add(overlayPath);
          }

          if (ConfigManager.VideoResize)
          {
            // With resizing on, overlays go to a temporary MP4 first, and the size-limited copy
            // becomes the cache file. The GIF is rebuilt from the overlaid MP4, so it shows the
            // overlays too.
            string tmpFileName = Path.Combine(workingFolder, string.Format("{0}.mp4", Guid.NewGuid().ToString()));
            FFMPEGHelper.ApplyOverlayOnMp4(path, overlays.ToArray(), tmpFileName);
            FFMPEGHelper.EnsureMp4IsSmallerThan(tmpFileName, cacheFolder, ConfigManager.MaxVideoSize);
            if (wasGIF)
            {
              FFMPEGHelper.Mp4ToGif(tmpFileName, gifCacheFile);
            }
          }
          else
          {
            FFMPEGHelper.ApplyOverlayOnMp4(path, overlays.ToArray(), cacheFolder);
            if (wasGIF)
            {
              FFMPEGHelper.Mp4ToGif(cacheFolder, gifCacheFile);
            }
          }
        }
        else
        {
          // Without overlays, a GIF source is copied unchanged into the GIF cache file rather than
          // rebuilt.
          if (ConfigManager.VideoResize)
          {
            FFMPEGHelper.EnsureMp4IsSmallerThan(path, cacheFolder, ConfigManager.MaxVideoSize);
          }
          else
          {
            FileHelper.Copy(path, cacheFolder);
          }
          if (wasGIF)
          {
            FileHelper.Copy(sourceGIFPath, gifCacheFile);
          }
        }

        // Create thumbnail:
        try
        {
          ImageHelper.CheckDirectory(ImageHelper.Thumbnails);
          // The thumbnail keeps the cache file's full name, extension included, inside the
          // Thumbnails folder. A failure here is only logged and does not stop the job.
          File.WriteAllBytes(Path.Combine(ImageHelper.Thumbnails, Path.GetFileName(cacheFolder)), FFMPEGHelper.GetVideoImage(cacheFolder, 1024));
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Creating thumbnail for file '" + cacheFolder + "' has failed.");
        }

        ConfigManager.SaveToLocalDataCaptureStorage(cacheFolder);

        job.Path = cacheFolder;

        //Notify watchers about new file:
        try
        {
          if (wasGIF)
          {
            // The inner call registers the GIF first, and its return value is passed as the last
            // argument when the MP4 is registered.
            ConfigManager.EventStatus.AddFile(job.Path, job.UploadToEC, false, null, null, 
                                              ConfigManager.EventStatus.AddFile(gifCacheFile, job.UploadToEC, false, null, null, 
                                                                                  null));
          }
          else
          {
            ConfigManager.EventStatus.AddFile(job.Path, job.UploadToEC, false, null, null, 
                                                null);
          }
					Track.EventFileCreated(ConfigManager.SelectedEvent, ConfigManager.EventPublished, FileType.Video, job.FileSource, isVideoWatermarkApplied, isStickerApplied);
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Client notification has failed for video {0}", job.Path);
        }
      }
      finally
      {
        // Runs whether processing succeeded or threw; delete failures for the temporary files are
        // swallowed so they cannot mask the original error.
        FFMPEGHelper.DeleteWorkingFolder(workingFolder);
				
        try
        {
          if (!string.IsNullOrEmpty(tmpPath))
            File.Delete(tmpPath);
        }
        catch { }

        try
        {
          if (!string.IsNullOrEmpty(tmpMergedFileSrc))
            File.Delete(tmpMergedFileSrc);
        }
        catch { }
      }
    }

    protected override void JobRemoved(VideoProcessorJob job)
    {
      // Deletion errors, such as a file that is still locked, are ignored.
      if (job.RemoveSourceAfterProcessing)
      {
        try
        {
          File.Delete(job.SourcePath);
        }
        catch { }
      }
    }

    /// <summary>
    /// Returns an empty string when the file is not a GIF. Otherwise it writes
    /// CacheFolder\name.mp4; for example, party.gif becomes party.mp4. A failure is rethrown with
    /// the source path in the message.
    /// </summary>
    private static string PreprocessGif(string path)
    {
      string result = string.Empty;

      if (ImageHelper.IsGif(path))
      {
        try
        {
          result = Path.Combine(ImageHelper.CacheFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");
          FFMPEGHelper.GifToMp4(path, result, null, 1);
        }
        catch (Exception ex)
        {
          throw new Exception(string.Format("Preprocessing '{0}' has failed.", path), ex);
        }
      }

      return result;
    }

    /// <summary>
    /// Same pattern as PreprocessGif: it returns an empty string for non-MOV files and writes
    /// CacheFolder\name.mp4 otherwise.
    /// </summary>
    private static string PreprocessMov(string path)
    {
      string result = string.Empty;

      if (ImageHelper.IsMov(path))
      {
        try
        {
          result = Path.Combine(ImageHelper.CacheFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");
          FFMPEGHelper.MovToMp4(path, result);
        }
        catch (Exception ex)
        {
          throw new Exception(string.Format("Preprocessing '{0}' has failed.", path), ex);
        }
      }

      return result;
    }

    /// <summary>
    /// Same pattern for WMV files, writing to CacheFolder\name.mp4.
    /// </summary>
    private static string PreprocessWmv(string path)
    {
      string result = string.Empty;

      if (ImageHelper.IsWmv(path))
      {
        try
        {
          result = Path.Combine(ImageHelper.CacheFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");
          FFMPEGHelper.WmvToMp4(path, result);
        }
        catch (Exception ex)
        {
          throw new Exception(string.Format("Preprocessing '{0}' has failed.", path), ex);
        }
      }

      return result;
    }

    /// <summary>
    /// Unlike the Preprocess methods, it re-encodes any input without checking its type, and it
    /// wraps failures as reencoding errors.
    /// </summary>
    private static string ReencodeToMp4(string path)
    {
      string result = string.Empty;
      try
      {
        result = Path.Combine(ImageHelper.CacheFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");
        FFMPEGHelper.Reencode(path, result);
      }
      catch (Exception ex)
      {
        throw new Exception(string.Format("Reencoding '{0}' has failed.", path), ex);
      }

      return result;
    }

    /// <summary>
    /// Merges the configured pre-roll and post-roll videos with the source into
    /// CacheFolder\name.mp4. It returns an empty string when the path is not a video.
    /// </summary>
    private static string PreprocessVideo(string path) 
    {
      string result = string.Empty;

      if (ImageHelper.IsVideo(path))
      {
        try
        {
          result = Path.Combine(ImageHelper.CacheFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");

          // If the result path and the source path are the same, rename source video, add it as a video to merge
          // change the path that gets passed to FFmpeg for processing, and finally delete the file at its new path (since it's
          // transient).

          string tmpFile = string.Empty;

          // A collision happens when the input is already CacheFolder\name.mp4, such as the output
          // of PreprocessMov for clip.mov. The input is then moved to a GUID name so FFmpeg does
          // not read and write the same file.
          if (string.Equals(result, path, StringComparison.OrdinalIgnoreCase))
          {
            tmpFile = Path.Combine(ImageHelper.CacheFolder, Guid.NewGuid().ToString() + Path.GetExtension(path));
            File.Move(path, tmpFile);
            path = tmpFile;
          }


          FFMPEGHelper.MergeVideos(
              result,
              ConfigManager.PreRollVideo,
              ConfigManager.PostRollVideo,
              path);

          try
          {
            if (!string.IsNullOrEmpty(tmpFile))
              File.Delete(tmpFile);
          }
          catch { }
        }
        catch (Exception ex)
        {
          // If the input was moved above, the message shows the GUID path, not the original one.
          throw new Exception(string.Format("Preprocessing '{0}' has failed.", path), ex);
        }
      }
      
      return result;
    }
  }
}
