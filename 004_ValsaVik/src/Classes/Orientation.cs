namespace ValsaVik.Classes
{
    /// <summary>
    /// The screen orientation a kiosk client is told to use.
    /// </summary>
    public enum Orientation
    {
        Landscape,
        Portrait
    }
}
