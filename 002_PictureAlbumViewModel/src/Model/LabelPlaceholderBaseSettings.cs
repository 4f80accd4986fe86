using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace PictureAlbum.Model
{
    /// <summary>
    /// A text placed on a layout. Colour and alignments are stored as strings (ColorValue,
    /// VerticalAlignmentValue, HorizontalAlignmentValue) and only exposed as WPF types, so the
    /// layout serializes and loads where WPF is not present.
    /// </summary>
    public class LabelPlaceholderBaseSettings : ControlSettings
    {
        public string Text { get; set; }

        /// <summary>
        /// The colour as "#AARRGGBB", e.g. "#FF000000" for opaque black.
        /// </summary>
        [XmlElement("Color")]
        public string ColorValue { get; set; } = "#FF000000";

        [XmlIgnore]
        public Color Color
        {
            get { return (Color)ColorConverter.ConvertFromString(ColorValue); }
            set { ColorValue = value.ToString(); }
        }

        [XmlElement("VerticalAlignment")]
        public string VerticalAlignmentValue { get; set; } = "Top";

        [XmlIgnore]
        public VerticalAlignment VerticalAlignment
        {
            get { return (VerticalAlignment)Enum.Parse(typeof(VerticalAlignment), VerticalAlignmentValue); }
            set { VerticalAlignmentValue = value.ToString(); }
        }

        [XmlElement("HorizontalAlignment")]
        public string HorizontalAlignmentValue { get; set; } = "Left";

        [XmlIgnore]
        public HorizontalAlignment HorizontalAlignment
        {
            get { return (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), HorizontalAlignmentValue); }
            set { HorizontalAlignmentValue = value.ToString(); }
        }

        public FontStyle FontStyle { get; set; }
        public FontWeight FontWeight { get; set; }
        public int FontSize { get; set; } = 40;

        public override void CopyFrom(ControlSettings other)
        {
            base.CopyFrom(other);
            if (other is LabelPlaceholderBaseSettings label)
            {
                Text = label.Text;
                ColorValue = label.ColorValue;
                VerticalAlignmentValue = label.VerticalAlignmentValue;
                HorizontalAlignmentValue = label.HorizontalAlignmentValue;
                FontStyle = label.FontStyle;
                FontWeight = label.FontWeight;
                FontSize = label.FontSize;
            }
        }
    }
}
