/*
 * Names where a shared file came from, each with a display label.
 */
using System.ComponentModel;

namespace ValsaVik.SocialNetworking
{
    public enum FileSource
    {
        [Description("Folder")]
        Folder,

        [Description("Virtual Booth")]
        VirtualBooth,

        [Description("Animation Factory")]
        AnimationFactory,

        [Description("Instagram Hashtag Printer")]
        InstagramHashtagPrinter,

        [Description("Twitter Hashtag Printer")]
        TwitterHashtagPrinter,

        [Description("Standard")]
        Standard,

        [Description("Unknown")]
        Unknown,

        /// <summary>
        /// Twitter is a second name for TwitterHashtagPrinter's value, not a separate source.
        /// </summary>
        Twitter = TwitterHashtagPrinter,
    }
}
