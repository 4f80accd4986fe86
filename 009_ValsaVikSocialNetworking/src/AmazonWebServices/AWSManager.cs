/*
 * Uploads event photos, videos and generated HTML video pages to a public-read S3 bucket, and
 * measures upload throughput. Static fields hold the credentials, bucket, region and storage tag.
 * SetAccessKeys and SetBucket change these for every call that follows. Each upload first hashes
 * its content and asks the shared UrlCache for a URL stored under the event, start time, hash,
 * name and storage tag. It uploads only when the cache has no match, and then records the new URL.
 * Every client is built through CreateClient with the current keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using Amazon.S3.Transfer;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.AmazonWebServices
{
    /// <summary>
    /// SetBucket uses this to pick the bucket and region, and Default maps to the US West 2 bucket.
    /// </summary>
    public enum AWSEndpoints { Default = 0, APSoutheast1 };

    public static class AWSManager
    {
        static string accessKey = "YOUR_AWS_ACCESS_KEY";
        static string secret = "YOUR_AWS_SECRET_KEY";
        /// <summary>
        /// These start at the same US West 2 values that SetBucket's fallback branch sets. The
        /// three change together, so each cached URL stays tied to the bucket it points into.
        /// </summary>
        static string bucketName = "myphotobooth";
        static RegionEndpoint awsEndpoint = RegionEndpoint.USWest2;
        static FileStorage fileStorage = FileStorage.AWS;

        public static void SetAccessKeys(string accessKey, string secret)
        {
            AWSManager.accessKey = accessKey;
            AWSManager.secret = secret;
        }

        /// <summary>
        /// Any value other than APSoutheast1 restores the defaults. fileStorage changes with the
        /// bucket, so cache lookups in one region never return URLs stored for the other.
        /// </summary>
        public static void SetBucket(AWSEndpoints endpoint)
        {
            if (endpoint == AWSEndpoints.APSoutheast1)
            {
                bucketName = "myphotobooth-apse1";
                awsEndpoint = RegionEndpoint.APSoutheast1;
                fileStorage = FileStorage.AWS_APSoutheast1;
            }
            else
            {
                bucketName = "myphotobooth";
                awsEndpoint = RegionEndpoint.USWest2;
                fileStorage = FileStorage.AWS;
            }
        }

        /// <summary>
        /// An S3 client for the region, at the S3 address from the settings.
        /// </summary>
        private static AmazonS3Client CreateClient(RegionEndpoint region)
        {
            // The settings value is a format string whose {0} takes the region's system name, and
            // the same name is used for request signing.
            return new AmazonS3Client(accessKey, secret, new AmazonS3Config
            {
                ServiceURL = string.Format(Settings.Default.S3ServiceUrl, region.SystemName),
                AuthenticationRegion = region.SystemName
            });
        }

        /// <summary>
        /// Opens the file read-only and passes only its bare name on, so the directory part never
        /// reaches the S3 key. The stream is closed when the upload returns or throws.
        /// </summary>
        public static string UploadEventFile(string fileName, string eventId, DateTime eventDate, DateTime eventStart)
        {
            using (var s = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                return UploadEventFile(s, eventId, eventDate, eventStart, Path.GetFileName(fileName));
        }

        /// <summary>
        /// Wraps the bytes in a MemoryStream over the same array so the stream overload can upload
        /// them.
        /// </summary>
        public static string UploadEventFile(byte[] data, string eventId, DateTime eventDate, DateTime eventStart, string filename)
        {
            using (var s = new MemoryStream(data))
                return UploadEventFile(s, eventId, eventDate, eventStart, filename);
        }

        /// <summary>
        /// Returns the cached URL on a match, and otherwise uploads and caches the new one. The key
        /// is year/month/eventId/name with no zero padding, so March gives the month segment 3.
        /// </summary>
        public static string UploadEventFile(Stream stream, string eventId, DateTime eventDate, DateTime eventStart, string filename)
        {
            // Generate the hash for the file to look in the cache
            var hash = UrlCache.Instance.GetHash(stream);
            // fileStorage is part of the lookup, so the same file sent again after SetBucket
            // switches region misses the cache and is uploaded again.
            var fileUrl = UrlCache.Instance.Get(eventId, eventStart, hash, filename, fileStorage);

            // If the URL is not available.
            if (string.IsNullOrEmpty(fileUrl))
            {
                using (var transferUtility = new TransferUtility(CreateClient(awsEndpoint)))
                {
                    var uploadRequest = new TransferUtilityUploadRequest
                    {
                        BucketName = bucketName,
                        Key = string.Format("{0}/{1}/{2}/{3}", eventDate.Year, eventDate.Month, eventId, FileHelper.FixFilename(filename)),
                        InputStream = stream,
                        CannedACL = S3CannedACL.PublicRead,
                    };

                    // Add content type headers for videos.
                    if (ImagingTools.IsVideo(filename))
                    {
                        // For a name ending in .MP4 this yields video/mp4. Files that are not
                        // videos get no explicit content type here.
                        uploadRequest.ContentType = "video/" + Path.GetExtension(filename).Replace(".", "").ToLower();
                        // An attachment disposition makes browsers download the video under its
                        // fixed name when it is opened directly, instead of playing it inline.
                        uploadRequest.Headers.ContentDisposition = "attachment; filename=" + FileHelper.FixFilename(filename);
                    }

                    transferUtility.Upload(uploadRequest);

                    // The URL is built from the bucket and key, not returned by the upload. It
                    // addresses the object in virtual-hosted style without a region.
                    fileUrl = string.Format("https://{0}.s3.amazonaws.com/{1}", uploadRequest.BucketName, uploadRequest.Key);

                    // Add to URL cache here.
                    UrlCache.Instance.Add(eventId, eventStart, hash, filename, fileStorage, fileUrl);
                }
            }
            return fileUrl;
        }

        /// <summary>
        /// Uploads the same payload up to five times and returns the mean of the per-pass rates in
        /// megabits per second. The test objects are deleted whether or not the uploads succeed.
        /// </summary>
        public static double TestUploadSpeed()
        {
            var uploadSpeeds = new List<double>();
            var content = Encoding.ASCII.GetString(Resources.SpeedTest128);
            var sb = new StringBuilder();

            // ASCII decoding and re-encoding keep one byte per character, so the payload's byte
            // length is eight times the resource's length.
            for (int i = 0; i < 8; i++)
                sb.Append(content);

            var data = Encoding.ASCII.GetBytes(sb.ToString());
            // Puts this run's objects under one prefix, so the cleanup can list and delete exactly
            // them.
            var uniqueId = Guid.NewGuid().ToString();

            try
            {
                using (var transferUtility = new TransferUtility(CreateClient(awsEndpoint)))
                {

                    // 5 passes 
                    for (var i = 0; i < 5; i++)
                    {
                        var key = string.Format("speedtest/{0}/{1}.tmp", uniqueId, Guid.NewGuid().ToString());
                        var req = new TransferUtilityUploadRequest()
                        {
                            BucketName = bucketName,
                            Key = key,
                            InputStream = new MemoryStream(data),
                            CannedACL = S3CannedACL.PublicRead,
                        };

                        var dtStart = DateTime.UtcNow;
                        transferUtility.Upload(req);
                        var dtEnd = DateTime.UtcNow;

                        var ts = dtEnd - dtStart;
                        var bits = data.Length * 8;
                        var mb = bits / 1e+06;
                        // For example, 1,000,000 bytes is 8,000,000 bits, or 8 Mb, and taking 2
                        // seconds gives 4 Mb/s. A measured duration of zero gives positive
                        // infinity.
                        var jec = (1 / ts.TotalSeconds) * mb;
                        // A pass slower than 1 Mb/s is still recorded before the loop stops, so a
                        // slow link yields fewer samples.
                        uploadSpeeds.Add(jec);

                        // If the speed is less than a certain rate, we quit the test
                        if (jec < 1) break;
                    }
                }
            }
            finally
            {
                // Runs even when an upload throws, so the test objects are removed before the
                // exception continues.
                using (var client = CreateClient(awsEndpoint))
                {
                    var multiObjectDeleteRequest = new DeleteObjectsRequest { BucketName = bucketName };
                    var listObjectsRequest = new ListObjectsRequest() { BucketName = bucketName, Prefix = "speedtest/" + uniqueId };
                    var objects = client.ListObjects(listObjectsRequest);

                    foreach (var item in objects.S3Objects)
                        multiObjectDeleteRequest.AddKey(item.Key);

                    client.DeleteObjects(multiObjectDeleteRequest);
                }
            }

            // Reached only when no upload threw, so at least one sample exists for Average.
            return uploadSpeeds.Average();
        }

        /// <summary>
        /// Builds an HTML page with Open Graph and Twitter player tags that embeds the video. The
        /// page is uploaded beside the event's files as name.html, and its URL is returned.
        /// </summary>
        public static string CreateVideoPage(string filename, string eventId, DateTime eventDate, DateTime eventStart, string fileUrl, string thumbnailUrl, string message)
        {
            // Reuses the media name without its extension, so clip.mp4 becomes clip.html after
            // FixFilename.
            var key = string.Format("{0}.html", FileHelper.FixFilename(Path.GetFileNameWithoutExtension(filename)));

            // Matches the URL built after upload from the same bucket and key, so the page can
            // name its own address before it exists.
            var pageUrl = string.Format("https://{0}.s3.amazonaws.com/{1}/{2}/{3}/{4}", bucketName, eventDate.Year, eventDate.Month, eventId, key);

            // The placeholders are {0} page URL, {1} thumbnail, {2} message and {3} video URL. The
            // CSS braces are doubled so string.Format leaves single braces.
            var content = @"<html>
                    <head prefix=""og: http://ogp.me/ns# fb: http://ogp.me/ns/fb# video: http://ogp.me/ns/video#"">
                        <meta property=""og:type""             content=""video"" />
                        <meta property=""og:url""              content=""{0}"" />
                        <meta property=""og:title""            content=""CyriVik Social"" />
                        <meta property=""og:image""            content=""{1}"" />
                        <meta property=""og:description""      content=""{2}"" />
                        <meta property=""og:video:url""        content=""{3}"" />
                        <meta property=""og:video:secure_url"" content=""{3}"" />
                        <meta name=""twitter:card"" content=""player"">
                        <meta name=""twitter:url"" content=""{0}"">
                        <meta name=""twitter:title"" content=""CyriVik Social"">
                        <meta name=""twitter:image"" content=""{1}"">
                        <meta name=""twitter:player"" content=""{0}"">
                        <meta name=""twitter:player:width"" content=""1280"">
                        <meta name=""twitter:player:height"" content=""720"">
                        <meta name=""twitter:site"" content=""@youtube"">
                    </head>
                    <style>
                        video {{ width: 100%    !important;
                        height: 100%   !important; }}
                    </style>

                    <body>
                        <video controls=""controls"" id=""bgvid"" name=""Video Name"" src=""{3}""></video>
                    </body>
                </html>";

            // Each value lands inside a quoted attribute, so every one is attribute-encoded.
            var formattedContent = string.Format(content,
                HttpUtility.HtmlAttributeEncode(pageUrl),
                HttpUtility.HtmlAttributeEncode(thumbnailUrl),
                HttpUtility.HtmlAttributeEncode(message),
                HttpUtility.HtmlAttributeEncode(fileUrl));
            // The hash covers the rendered HTML, so a changed message or thumbnail misses the
            // cache and re-uploads to the same key.
            var hash = UrlCache.Instance.GetHash(formattedContent);
            var url = UrlCache.Instance.Get(eventId, eventStart, hash, key, fileStorage);

            if (string.IsNullOrEmpty(url))
            {
                using (var transferUtility = new TransferUtility(CreateClient(RegionEndpoint.USEast1)))
                {
                    using (var s = new MemoryStream())
                    {
                        var bytes = Encoding.UTF8.GetBytes(formattedContent);
                        s.Write(bytes, 0, bytes.Length);
                        // Rewinds after writing so the upload reads from the first byte.
                        s.Seek(0, SeekOrigin.Begin);

                        var uploadRequest = new TransferUtilityUploadRequest
                        {
                            BucketName = bucketName,
                            Key = string.Format("{0}/{1}/{2}/{3}", eventDate.Year, eventDate.Month, eventId, key),
                            InputStream = s,
                            CannedACL = S3CannedACL.PublicRead,
                        };
                        transferUtility.Upload(uploadRequest);

                        url = string.Format("https://{0}.s3.amazonaws.com/{1}", uploadRequest.BucketName, uploadRequest.Key);
                        UrlCache.Instance.Add(eventId, eventStart, hash, key, fileStorage, url);
                    }
                }
            }

            return url;
        }
    }
}
