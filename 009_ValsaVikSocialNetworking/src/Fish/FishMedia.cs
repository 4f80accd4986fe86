/*
 * Holds one file's data for FishManager.UploadFiles: the extension-derived type, the file hash,
 * and the thumbnail's type and hash, alongside the URLs inherited from MediaUrl.
 */
using ValsaVik.Common.Imaging;
using ValsaVik.Common;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.FFMPEG;
using System;
using System.Web.Configuration;
using RestSharp;
using Newtonsoft.Json.Linq;
using ValsaVik.SocialNetworking.EventCloud;

namespace ValsaVik.SocialNetworking.Fish
{
    public class FishMedia : MediaUrl
    {
        public string Type { get; set; }

        public string Hash { get; set; }

        public string ThumbnailType { get; set; }

        public string ThumbnailHash { get; set; }
    }
}
