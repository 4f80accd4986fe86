/*
 * Uploads an image stream to Imgur as a base64 form field and returns the link taken from the
 * response text. Any failure is rethrown wrapped, with the original as the inner exception.
 */
using ValsaVik.Common;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using Intercom;
using System.Text.RegularExpressions;

namespace ValsaVik.SocialNetworking.Imgur
{
    public class ImgurManager
    {
        public static string UploadImage(Stream imageStream)
        {
            try
            {
                var request = new WebClient();
                request.Headers.Add("Authorization", string.Format("Client-ID {0}", "YOUR_IMGUR_CLIENT_ID"));

                byte[] data = null;

                // MemoryStream.ToArray copies the whole buffer whatever its Position, while CopyTo
                // on other streams reads from the current position to the end.
                if (imageStream is MemoryStream)
                    data = ((MemoryStream)imageStream).ToArray();
                else
                    using (var ms = new MemoryStream())
                    {
                        imageStream.CopyTo(ms);
                        data = ms.ToArray();
                    }

                var postData = new NameValueCollection();
                postData.Add("image", Convert.ToBase64String(data));

                // The settings value is joined directly to "image", so it must end with a slash.
                var response = request.UploadValues(Properties.Settings.Default.ImgurApiUrl + "image", postData);
                var responseString = System.Text.Encoding.ASCII.GetString(response);

                // The lazy group stops at the next quote: "link":"a\/b.png" becomes a/b.png. If
                // nothing matches, the result is an empty string rather than an exception.
                var matchString = new Regex("link\":\"(.*?)\"");
                var url = matchString.Match(responseString).ToString().Replace("link\":\"", "").Replace("\"", "").Replace(@"\/", @"/");

                return url;
            }
            catch (Exception exception)
            {
                throw new Exception("Uploading image to Imgur has failed.", exception);
            }
        }
    }
}
