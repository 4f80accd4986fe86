namespace ValsaVik.Classes
{
    /// <summary>
    /// The kind of an event file, taken from its extension.
    /// </summary>
    public enum EventFileType
    {
        Image,
        Gif,
        Video
    }
}
