namespace ValsaVik.Classes
{
    /// <summary>
    /// The sharing channel a captured record came from. DataCaptureJob stores it by name.
    /// </summary>
    public enum CaptureType
    {
        Unknown,
        Facebook,
        Twitter,
        Email,
        MMS,
        Instagram,
        Weibo,
        Print
    }
}
