/*
 * Kinds of media file, each with a display label attribute.
 */
using System.ComponentModel;

namespace ValsaVik.SocialNetworking
{
    public enum FileType
    {
        [Description("Image")]
        Image,

        [Description("Gif")]
        Gif,

        [Description("Video")]
        Video,
    }
}
