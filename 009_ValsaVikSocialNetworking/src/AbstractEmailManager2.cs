/*
 * Builds and sends sharing emails for a list of files through delegates supplied by the caller, so
 * the subclass owns the real message object. Send picks one of two modes from the HTML template.
 * If the template holds the microsite placeholder, each image, GIF or video gets its own email,
 * and its body points at an uploaded copy or thumbnail. Otherwise one email carries every media
 * file as an attachment. Each message is built in this order: initialize, any attachFile calls,
 * setHtml, then send. At the end, the counts of microsite links and attachments are added to the
 * caller's tracking dictionary.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.IO;
using ValsaVik.SocialNetworking.EventCloud;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using RestSharp;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.Bitly;
namespace ValsaVik.SocialNetworking
{
    public abstract class AbstractEmailManager2
    {
        private SharingQueue.Modes mode;
        private IUrlHandler urlHandler = null;
        public AbstractEmailManager2(SharingQueue.Modes mode, IUrlHandler urlHandler = null)
        {
            this.mode = mode;
            this.urlHandler = urlHandler;
        }
        private const string EVENT_NAME = "%eventname%";
        private const string THUMBNAIL_URL = "%thumbnail_url%";
        private const string DIRECT_URL = "%direct_url%";
        private const string MICROSITE_URL = "%microsite_url%";
        private const string USER_TEXT = "%user_text%";
        private const string NEW_THUMB_PLACEHOLDER = "https://valsavik.com/wp-content/uploads/placeholder.png";
        /// <summary>
        /// Files that are not an image, GIF or video are ignored in both modes.
        /// aditionalTrackedData must not be null whenever a count ends above zero. It must also not
        /// already hold the keys "MicrositeLinks" or "Attachments", because Dictionary.Add throws
        /// on a duplicate key.
        /// </summary>
        protected void Send(string fromEmail, string fromName, string subject, IEnumerable<string> files, string micrositeToken, bool micrositeAttachments, bool attachVideos, string eventID, DateTime eventDate, DateTime eventStart, InitializeDelegate initialize, GetHtmlDelegate getHtmlTemplate, SetHtmlDelegate setHtml, AttachFileDelegate attachFile, Action send, string eventName, string emailText, Dictionary<string,object> aditionalTrackedData)
        {
            // Blank or whitespace-only sender address, sender name and subject each fall back to a
            // fixed default.
            if (string.IsNullOrWhiteSpace(fromEmail))
                fromEmail = "No-reply@valsavik.com";

            if (string.IsNullOrWhiteSpace(fromName))
                fromName = "Photo Booth Team";

            if (string.IsNullOrWhiteSpace(subject))
                subject = "My awesome photos";

            // An empty template becomes a bare html document so the replacements below still have
            // a string to work on. Such a template has no microsite placeholder, so it always
            // takes the single-email attachment path.
            string htmlTemplate = getHtmlTemplate();
            if (string.IsNullOrWhiteSpace(htmlTemplate))
                htmlTemplate = @"<html>
<body>

</body>
</html>";

            Int32 micrositeLinksCount = 0;
            Int32 attachmentsCount = 0;

            if (htmlTemplate.Contains(MICROSITE_URL))
            {
                string thumbnailUrl = string.Empty;
                string micrositeUrl = string.Empty;
                string directUrl = string.Empty;

                // The token decides the mode for the whole call. Without one, micrositeUrl is
                // never assigned and stays empty, and only a thumbnail is uploaded for each file.
                Boolean micrositeAvailable = !String.IsNullOrEmpty(micrositeToken);

                // Created on the first file that needs a microsite upload, then reused for the
                // remaining files of this call.
                EventCloudManager ecm = null;

                foreach (var path in files)
                {
                    if (!ImagingTools.IsImage(path) && !ImagingTools.IsGif(path) && !ImagingTools.IsVideo(path))
                        continue;

                    // Create the message and add a message body.
                    initialize(fromEmail, fromName, subject);

                    string htmlBody;
                    if (ImagingTools.IsImage(path))
                    {
                        if (micrositeAvailable)
                        {
                            if (ecm == null)
                                ecm = new EventCloudManager(micrositeToken);

                            // The returned link gets utm_source=email before it is placed in the
                            // template. The thumbnail link is used as returned.
                            var url = ecm.AddPhoto(eventID, eventDate, eventStart, path);
                            url.Url = AddUtmSource(url.Url);
                            thumbnailUrl = url.ThumbnailUrl;
                            micrositeUrl = url.Url;

                            micrositeLinksCount++;

                            // When micrositeAttachments is set, the original file is attached as
                            // well as linked.
                            if (micrositeAttachments)
                            {
                                attachFile(path);
                                attachmentsCount++;
                            }
                        }
                        else
                        {
                            // The thumbnail is built at size 400 and uploaded under the original
                            // name plus "_thumb". For example, "IMG_01.jpg" is uploaded as
                            // "IMG_01_thumb.jpg". The stream is disposed once the upload returns.
                            using (var stream = ValsaVik.Common.Imaging.ImagingTools.GetImageThumbnail(path, 400))
                            {
                                thumbnailUrl = AWSManager.UploadEventFile(stream, eventID, eventDate, eventStart, $"{Path.GetFileNameWithoutExtension(path)}_thumb{Path.GetExtension(path)}");
                            }
                        }
                    }
                    else if (ImagingTools.IsGif(path))
                    {
                        if (micrositeAvailable)
                        {
                            if (ecm == null)
                                ecm = new EventCloudManager(micrositeToken);

                            var url = ecm.AddPhoto(eventID, eventDate, eventStart, path);
                            url.Url = AddUtmSource(url.Url);
                            thumbnailUrl = url.ThumbnailUrl;
                            micrositeUrl = url.Url;

                            micrositeLinksCount++;

                            if (micrositeAttachments)
                            {
                                attachFile(path);
                                attachmentsCount++;
                            }
                        }
                        else
                        {
                            // A resized copy of the GIF keeps the .gif extension, so "loop.gif" is
                            // uploaded as "loop_thumb.gif".
                            using (var stream = ValsaVik.SocialNetworking.FFMPEG.FFMPEGHelper.ResizeGif(path, 400))
                            {
                                thumbnailUrl = AWSManager.UploadEventFile(stream, eventID, eventDate, eventStart, $"{Path.GetFileNameWithoutExtension(path)}_thumb{Path.GetExtension(path)}");
                            }
                        }
                    }
                    else if (ImagingTools.IsVideo(path))
                    {
                        if (micrositeAvailable)
                        {
                            if (ecm == null)
                                ecm = new EventCloudManager(micrositeToken);

                            var url = ecm.AddVideo(eventID, eventDate, eventStart, path);
                            url.Url = AddUtmSource(url.Url);
                            thumbnailUrl = url.ThumbnailUrl;
                            micrositeUrl = url.Url;

                            micrositeLinksCount++;

                            if (micrositeAttachments)
                            {
                                FileInfo fileInfo = new FileInfo(path);
                                // 20971520 bytes is 20 × 1024 × 1024. A 25 MiB video is therefore
                                // linked in the body but not attached, and the attachment count
                                // does not grow for it.
                                if (fileInfo.Length <= 20971520)
                                {
                                    attachFile(path);
                                    attachmentsCount++;
                                }
                            }
                        }
                        else
                        {
                            // A still frame of the video is uploaded and always named with .jpg,
                            // so "clip.mp4" becomes "clip_thumb.jpg".
                            thumbnailUrl = AWSManager.UploadEventFile(ValsaVik.SocialNetworking.FFMPEG.FFMPEGHelper.GetVideoImage(path, 400),
                                                                      eventID,
                                                                      eventDate,
                                                                      eventStart,
                                                                      $"{Path.GetFileNameWithoutExtension(path)}_thumb.jpg");
                        }
                    }

                    // The body starts again from the untouched template for each file, so the
                    // placeholders are replaced fresh every time.
                    htmlBody = htmlTemplate;

                    htmlBody = htmlBody.Replace(EVENT_NAME, eventName);
                    htmlBody = htmlBody.Replace(USER_TEXT, emailText);
                    htmlBody = htmlBody.Replace(THUMBNAIL_URL, thumbnailUrl);
                    htmlBody = htmlBody.Replace(MICROSITE_URL, micrositeUrl);
                    // A fixed placeholder image address written into the template is also pointed
                    // at this file's thumbnail.
                    htmlBody = htmlBody.Replace(NEW_THUMB_PLACEHOLDER, thumbnailUrl);

                    setHtml(htmlBody);

                    // With SkipSharing set, the message is fully built but never sent. The counts
                    // are still recorded.
                    if (!ValsaVik.TestModeOverrides.SkipSharing)
                    {
                        send();
                    }
                }
            }
            else
            {
                // Create the message and add a message body.
                initialize(fromEmail, fromName, subject);

                // Every qualifying file goes onto one message. The message is still sent when no
                // file qualifies.
                foreach (var path in files)
                {
                    if (ImagingTools.IsImage(path))
                    {
                        attachFile(path);
                        attachmentsCount++;
                    }
                    else if (ImagingTools.IsGif(path))
                    {
                        attachFile(path);
                        attachmentsCount++;
                    }
                    else if (ImagingTools.IsVideo(path))
                    {
                        attachFile(path);
                        attachmentsCount++;
                    }
                }

                // Only the event name and the user text are filled in here. The thumbnail and
                // microsite placeholders are left as they are in this mode.
                string htmlBody = htmlTemplate;
                htmlBody = htmlBody.Replace(EVENT_NAME, eventName);
                htmlBody = htmlBody.Replace(USER_TEXT, emailText);

                setHtml(htmlBody);

                if (!ValsaVik.TestModeOverrides.SkipSharing)
                {
                    send();
                }
            }

            // Each key is added only when its count is positive, so an email with no links or
            // attachments adds nothing.
            if (micrositeLinksCount > 0)
                aditionalTrackedData.Add("MicrositeLinks", micrositeLinksCount);

            if (attachmentsCount > 0)
                aditionalTrackedData.Add("Attachments", attachmentsCount);
        }

        /// <summary>
        /// The query is parsed and utm_source is set to "email", replacing any existing utm_source
        /// value, and then the URL is rebuilt. For example, a query of x=1 becomes
        /// x=1&amp;utm_source=email.
        /// </summary>
        private String AddUtmSource(String url)
        {
            var uriBuilder = new UriBuilder(url);
            var query = System.Web.HttpUtility.ParseQueryString(uriBuilder.Query);

            query["utm_source"] = "email";

            uriBuilder.Query = query.ToString();

            return uriBuilder.ToString();
        }

        public delegate void InitializeDelegate(string fromEmail, string fromName, string subject);
        public delegate string GetHtmlDelegate();
        public delegate void SetHtmlDelegate(string html);
        public delegate void AttachFileDelegate(string path);
    }
}
