/*
 * Posts cached media to a Facebook account with a guest's token. Besides the common attributes, it
 * stores the likes/liked pair as attributes and stores the token, message, like choice, album,
 * like page and GIF-as-link choice as child elements. ApplySettings reads them in the same shape,
 * appends the File entries and calls the base last. FacebookLikes and FacebookLiked raise change
 * notifications, so a bound view updates while the queue works.
 */
using System;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class FacebookSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties

        /// <summary>
        /// Written as plain element text inside the job element; the queue encrypts the whole
        /// settings document when it writes Data.bin.
        /// </summary>
        public string Token { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// The guest's choice to like FacebookLikeWebpage. ProcessFacebookSharing acts on it only
        /// when the page is set, and only once, guarded by LikePerformed.
        /// </summary>
        public bool Like { get; set; }
        /// <summary>
        /// Album name passed to UploadImage for still images; GIFs and videos do not use it.
        /// </summary>
        public string FacebookAlbum { get; set; }
        public string FacebookLikeWebpage { get; set; }
        /// <summary>
        /// Passed to UploadGif for GIF files when the job is not in microsite mode.
        /// </summary>
        public bool ShareGifAsLink { get; set; }

        private bool facebookLikes;
        /// <summary>
        /// Raises PropertyChanged only on a real change, so loading the same value twice notifies
        /// once.
        /// </summary>
        public bool FacebookLikes
        {
            get
            {
                return facebookLikes;
            }
            set
            {
                if (value != facebookLikes)
                {
                    facebookLikes = value;
                    OnPropertyChanged();
                }
            }
        }

        private bool facebookLiked;
        public bool FacebookLiked
        {
            get
            {
                return facebookLiked;
            }
            set
            {
                if (value != facebookLiked)
                {
                    facebookLiked = value;
                    OnPropertyChanged();
                }
            }
        }

        #endregion

        #region Constructor

        public FacebookSharingQueueJob()
        {
            Type = "Facebook";
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// ResolveJob matches the element name "FacebookShare" to build this type again on load, so
        /// the two names must stay equal.
        /// </summary>
        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("FacebookShare");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            // Both like flags are stored as "True" or "False" attributes and must parse back with
            // bool.Parse.
            node.Attributes.Append(doc.CreateAttribute("likes")).Value = FacebookLikes.ToString();
            node.Attributes.Append(doc.CreateAttribute("liked")).Value = FacebookLiked.ToString();
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();

            // Free text such as Message goes in child elements rather than attributes; InnerText
            // escapes any markup characters, so the text round-trips as written.
            node.AppendChild(doc.CreateElement("Token")).InnerText = Token;
            node.AppendChild(doc.CreateElement("Message")).InnerText = Message;
            node.AppendChild(doc.CreateElement("Like")).InnerText = Like.ToString();
            node.AppendChild(doc.CreateElement("Album")).InnerText = FacebookAlbum;
            node.AppendChild(doc.CreateElement("LikeWebpage")).InnerText = FacebookLikeWebpage;
            node.AppendChild(doc.CreateElement("ShareGifAsLink")).InnerText = ShareGifAsLink.ToString();

            // Unlike the convert job, Files is iterated without a null check, so it must be a list
            // when this runs; only paths containing "SharingQueue" are written.
            foreach (string item in Files)
            {
                // Only cached files are going to be saved
                if (item.Contains("SharingQueue"))
                {
                    node.AppendChild(GetFileNodeFromFile(doc, item));
                }
            }

            return node;
        }

        /// <summary>
        /// Attributes are read first, then the six child elements, then File entries. Every one of
        /// them is required: a missing node throws NullReferenceException, which stops this job's
        /// load.
        /// </summary>
        public override void ApplySettings(XmlElement element)
        {
            XmlNode ndId = element.SelectSingleNode("@id");
            XmlNode ndMode = element.SelectSingleNode("@mode");
            XmlNode ndPrepared = element.SelectSingleNode("@prepared");
            XmlNode ndStatus = element.SelectSingleNode("@status");
            XmlNode ndDisclaimer = element.SelectSingleNode("@disclaimer");
            XmlNode ndMicrosite = element.SelectSingleNode("@microsite");
            XmlNode ndMicrositeToken = element.SelectSingleNode("@micrositeToken");
            XmlNode ndLikes = element.SelectSingleNode("@likes");
            XmlNode ndLiked = element.SelectSingleNode("@liked");
            XmlNode ndLocalCapture = element.SelectSingleNode("@wifi");
            XmlNode ndEvent = element.SelectSingleNode("@event");
            XmlNode ndStart = element.SelectSingleNode("@start");
            XmlNode ndDate = element.SelectSingleNode("@date");
            XmlNode ndEventID = element.SelectSingleNode("@eventid");
            XmlNode ndPublished = element.SelectSingleNode("@published");

            ID = Guid.Parse(ndId.InnerText);
            Mode = (Modes)Enum.Parse(typeof(Modes), ndMode.InnerText);
            Prepared = bool.Parse(ndPrepared.InnerText);
            // Don't load a new status if the value is an empty string
            if (!string.IsNullOrEmpty(ndStatus.InnerText))
            {
                Status = ndStatus.InnerText;
            }
            DisclaimerEnabled = bool.Parse(ndDisclaimer.InnerText);
            MicrositeUpload = bool.Parse(ndMicrosite.InnerText);
            MicrositeToken = ndMicrositeToken.InnerText;
            // FacebookLikes and FacebookLiked go through their setters, so loading raises
            // PropertyChanged when a value differs from the default false.
            FacebookLikes = bool.Parse(ndLikes.InnerText);
            FacebookLiked = bool.Parse(ndLiked.InnerText);
            LocalDataCapture = bool.Parse(ndLocalCapture.InnerText);

            EventName = ndEvent.InnerText;
            EventStart = DateTime.Parse(ndStart.InnerText);
            EventDate = DateTime.Parse(ndDate.InnerText);
            EventID = ndEventID.InnerText;
            EventPublished = bool.Parse(ndPublished.InnerText);

            XmlNode ndToken = element.SelectSingleNode("Token");
            XmlNode ndMessage = element.SelectSingleNode("Message");
            XmlNode ndLike = element.SelectSingleNode("Like");
            XmlNode ndAlbum = element.SelectSingleNode("Album");
            XmlNode ndLikeWebpage = element.SelectSingleNode("LikeWebpage");
            XmlNode ndShareGifAsLink = element.SelectSingleNode("ShareGifAsLink");

            // Token, Message, Album and LikeWebpage load as the raw text; Like and ShareGifAsLink
            // must hold text that bool.Parse accepts.
            Token = ndToken.InnerText;
            Message = ndMessage.InnerText;
            Like = bool.Parse(ndLike.InnerText);
            FacebookAlbum = ndAlbum.InnerText;
            FacebookLikeWebpage = ndLikeWebpage.InnerText;
            ShareGifAsLink = bool.Parse(ndShareGifAsLink.InnerText);
            // Appended to the list the constructor created, so each element should be applied to a
            // new job only once.
            foreach (XmlElement fileNode in element.SelectNodes("File"))
            {
                Files.Add(GetFileFromFileNode(fileNode));
            }
            base.ApplySettings(element);
        }

        #endregion
    }
}
