namespace ValsaVik.Classes
{
    /// <summary>
    /// How a folder source turns its images: Right is 90 degrees clockwise, Left 270.
    /// </summary>
    public enum ImageRotation
    {
        None,
        Right,
        Left
    }
}
