namespace PictureAlbum.Model
{
    /// <summary>
    /// Font weight of a label, named after the WPF FontWeights it maps to.
    /// </summary>
    public enum FontWeight
    {
        Normal,
        Thin,
        ExtraLight,
        UltraLight,
        Light,
        Medium,
        DemiBold,
        SemiBOLD,
        Bold,
        ExtraBold,
        UltraBold,
        Black,
        Heavy,
        ExtraBlack,
        UltraBlack
    }
}
