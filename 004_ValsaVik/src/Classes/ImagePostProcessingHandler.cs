namespace ValsaVik.Classes
{
    /// <summary>
    /// Called with the path of a processed image once ImageProcessor has finished it.
    /// </summary>
    public delegate void ImagePostProcessingHandler(string path);
}
