namespace PictureAlbum.Model
{
    /// <summary>
    /// Layout of a Twitter hashtag print: the picture, the author's profile picture and the
    /// labels for the user name, the comment and the date.
    /// </summary>
    public class TwitterLayoutSettings : LayoutSettings
    {
        /// <summary>
        /// The alignments are set through their string values, so no WPF type is needed here.
        /// </summary>
        public TwitterLayoutSettings()
        {
            ProfileImage = new ImagePlaceholderSettings() { Left = 100, Top = 100, Width = 150, Height = 150 };
            User = new LabelPlaceholderBaseSettings() { Left = 280, Top = 100, Width = 820, Height = 150, VerticalAlignmentValue = "Center" };
            Comment = new LabelPlaceholderBaseSettings() { Left = 100, Top = 1350, Width = 1000, Height = 300 };
            Date = new LabelPlaceholderBaseSettings() { Left = 100, Top = 1650, Width = 1000, Height = 100, HorizontalAlignmentValue = "Right" };
        }

        /// <summary>
        /// A new layout with the size and picture placement of another one; the Twitter
        /// placeholders are taken over too when the other layout is a Twitter one.
        /// </summary>
        public TwitterLayoutSettings(LayoutSettings other) : this()
        {
            CopyFrom(other);
        }

        public ImagePlaceholderSettings ProfileImage { get; set; }
        public LabelPlaceholderBaseSettings User { get; set; }
        public LabelPlaceholderBaseSettings Comment { get; set; }
        public LabelPlaceholderBaseSettings Date { get; set; }

        public override void CopyFrom(LayoutSettings other)
        {
            base.CopyFrom(other);
            if (other is TwitterLayoutSettings twitter)
            {
                ProfileImage.CopyFrom(twitter.ProfileImage);
                User.CopyFrom(twitter.User);
                Comment.CopyFrom(twitter.Comment);
                Date.CopyFrom(twitter.Date);
            }
        }
    }
}
