/*
 * Sends usage events to Mixpanel, and records the first sign-in and first sharing times as
 * Intercom user attributes. SignIn must run first: it stores the user ID that every event is sent
 * under. TrackEvent drops events while that ID is zero or while Enabled is false. The Mixpanel
 * client is created on the first event and then kept. The Intercom client exists only from SignIn
 * until the first-sharing attribute is written or an Intercom call fails. Mixpanel and Intercom
 * errors are logged and swallowed.
 */
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking.EventCloud;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Forms;
using static ValsaVik.SocialNetworking.Track;

namespace ValsaVik.SocialNetworking
{
    public static class Track
    {
        /// <summary>
        /// These are Intercom attribute names. Whether each one is already present decides if it
        /// gets written.
        /// </summary>
        private const String FirstSignIn = "First Device Server Sign-in";
        private const String FirstSharing = "First Device Server Sharing";
        private static Mixpanel.MixpanelClient mc = null;
        private static Intercom.Clients.UsersClient usersClient = null;
        private static string username = null;
        /// <summary>
        /// True only between a SignIn that found no first-sharing attribute and the next Sharing
        /// call.
        /// </summary>
        private static Boolean logSharingToIntercom = false;

        /// <summary>
        /// Zero means no one has signed in yet, and TrackEvent sends nothing while it stays zero.
        /// </summary>
        private static int distinctId = 0;
        private static string platform = "Device Server";

        /// <summary>
        /// The sign-in event is tracked before Intercom is touched, so it is sent even if the
        /// Intercom calls below fail.
        /// </summary>
        public static void SignIn(int distinctId, String username)
        {
            Track.username = username;
            Track.distinctId = distinctId;
            TrackEvent(Events.SignIn, new { Platform = platform, Version = Application.ProductVersion });

            try
            {
                usersClient = new Intercom.Clients.UsersClient(
                    new Intercom.Core.Authentication("YOUR_INTERCOM_ACCESS_TOKEN"));
            }
            catch (Exception ex)
            {
                usersClient = null;
                Logger.Error(ex, "Intercom initialization failed");
            }

            try
            {
                if (usersClient != null)
                {
                    var userResponse = usersClient.View(new Intercom.Data.User()
                    {
                        user_id = username
                    });

                    // The sign-in time is written only when the attribute is missing, so the
                    // earliest value is kept across later sign-ins.
                    if (!userResponse.custom_attributes.ContainsKey(FirstSignIn))
                    {
                        var customAttributes = new System.Collections.Generic.Dictionary<String, Object>();
                        customAttributes.Add(FirstSignIn, DateTime.UtcNow);
                        userResponse.custom_attributes = customAttributes;
                        userResponse = usersClient.Update(userResponse);
                    }

                    // If the user has already shared, the client is dropped so Sharing never
                    // contacts Intercom during this session.
                    if (!userResponse.custom_attributes.ContainsKey(FirstSharing))
                    {
                        logSharingToIntercom = true;
                    }
                    else
                    {
                        logSharingToIntercom = false;
                        usersClient = null;
                        userResponse = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // After any Intercom failure the client is null, and no Intercom calls happen
                // until the next SignIn.
                usersClient = null;
                Logger.Error(ex, "Intercom update failed");
            }
        }

        public static void NetworkSpeedTest(Double speed)
        {
            TrackEvent(Events.NetworkSpeedTest, new { Platform = platform, Version = Application.ProductVersion, Speed = speed });
        }

        public static void EventStarted(String eventId, Boolean isPublished)
        {
            TrackEvent(Events.EventStarted, new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished });
        }

        public static void EventStopped(String eventId, Boolean isPublished, Double sessionLength)
        {
            // A session length of zero or less produces no event.
            if (sessionLength > 0)
            {
                TrackEvent(Events.EventStopped, new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished, SessionLength = sessionLength });
            }
        }

        public static void GalleryUpload(String eventId, Boolean isPublished, Boolean hasFailed)
        {
            TrackEvent(Events.GalleryUpload, new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished, HasFailed = hasFailed });
        }

        public static void Sharing(String eventId, Boolean isPublished, String type, Boolean hasFailed)
        {
            Sharing(eventId, isPublished, type, hasFailed, null);
        }

        /// <summary>
        /// An ExpandoObject used as a dictionary lets extra keys become event properties. For
        /// example, {"Attachments": 3} adds Attachments=3. An extra key that repeats one of the six
        /// standard names makes Add throw ArgumentException. That happens outside any try block, so
        /// it reaches the caller.
        /// </summary>
        public static void Sharing(String eventId, Boolean isPublished, String type, Boolean hasFailed, System.Collections.Generic.IDictionary<String,Object> aditionalTrackedData)
        {
            IDictionary<String, Object> eo = new ExpandoObject();
            eo.Add("Platform", platform);
            eo.Add("Version", Application.ProductVersion);
            eo.Add("EventID", eventId);
            eo.Add("EventPublished", isPublished);
            eo.Add("Type", type);
            eo.Add("HasFailed", hasFailed);

            if (aditionalTrackedData != null)
            {
                foreach (var kvp in aditionalTrackedData)
                    eo.Add(kvp.Key, kvp.Value);
            }

            TrackEvent(Events.Sharing, eo);

            try
            {
                // This block runs at most once per sign-in: the first sharing writes the attribute
                // and then clears the client.
                if (usersClient != null && logSharingToIntercom)
                {
                    var userResponse = usersClient.View(new Intercom.Data.User()
                    {
                        user_id = username
                    });

                    if (!userResponse.custom_attributes.ContainsKey(FirstSharing))
                    {
                        var customAttributes = new System.Collections.Generic.Dictionary<String, Object>();
                        customAttributes.Add(FirstSharing, DateTime.UtcNow);
                        userResponse.custom_attributes = customAttributes;
                        userResponse = usersClient.Update(userResponse);
                    }

                    // These are cleared even when the attribute already existed, so later sharings
                    // skip Intercom.
                    logSharingToIntercom = false;
                    usersClient = null;
                    userResponse = null;
                }
            }
            catch (Exception ex)
            {
                usersClient = null;
                Logger.Error(ex, "Intercom update failed");
            }
        }

        public static void SurveyAddon(String eventId, Boolean isPublished)
        {
            TrackEvent(Events.SurveyAddon, new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished });
        }

        public static void DisclaimerAddon(String eventId, Boolean isPublished)
        {
            TrackEvent(Events.DisclaimerAddon, new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished });
        }

        public static void EventFileCreated(String eventId, Boolean isPublished, FileType fileType, FileSource fileSource, Boolean watermarkAddon, Boolean photoshopAddon)
        {
            // The enum description is passed as the event name through the string overload. The
            // file type and source are sent as their descriptions too.
            TrackEvent(Events.EventFileCreated.GetDescription(), new { Platform = platform, Version = Application.ProductVersion, EventID = eventId, EventPublished = isPublished, FileType = fileType.GetDescription(), FileSource = fileSource.GetDescription(), WatermarkAddon = watermarkAddon, PhotoshopAddon = photoshopAddon });
        }

        private static void TrackEvent(Events evt, object properties)
        {
            TrackEvent(evt.GetDescription(), properties);
        }

        private static void TrackEvent(String evt, object properties)
        {
            // Enabled and distinctId gate only Mixpanel. The Intercom updates in SignIn and
            // Sharing run regardless of Enabled.
            if (!Enabled || distinctId == 0) return;

            try
            {
                if (mc == null)
                {
                    // Staging or production is chosen only when the client is first created. A
                    // later change to StagingMode does not switch the client.
                    if (EventCloudManager.StagingMode)
                        mc = new Mixpanel.MixpanelClient("YOUR_MIXPANEL_STAGING_TOKEN");
                    else
                        mc = new Mixpanel.MixpanelClient("YOUR_MIXPANEL_TOKEN");
                }

                mc.Track(evt, distinctId, properties);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Sending tracking record has failed");
            }
        }

        public static Boolean Enabled { get; set; } = true;

        internal static class Properties
        {
            public const String ErrorMessage = "ErrorMessage";
        }
    }
}
