/*
 * Wraps a label settings model so a property grid or binding can edit it, with each setter writing
 * straight into the model and raising change notifications. Read-only derived properties
 * (FontBrush, TextAlignment) get their own notifications when the values they depend on change.
 * FontStyle and FontWeight translate between the model's own enums and the WPF structs, so the
 * model never stores WPF types. Text can be overridden by a string fixed at construction, and the
 * font family is fixed to one shared resource font.
 */
using PictureAlbum.Model;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace PictureAlbum.ViewModel
{
    [DisplayName("Label")]
    public class LabelPlaceholderBaseSettingsViewModel : ControlSettingsViewModel
    {
        /// <summary>
        /// The model given to the constructor; every getter reads from it and every setter writes
        /// into it, so edits reach the model at once.
        /// </summary>
        protected LabelPlaceholderBaseSettings l = null;
        /// <summary>
        /// Built once for all instances from a pack URI that names the Poppins font embedded in the
        /// application's resources.
        /// </summary>
        protected static readonly FontFamily defaultFontFamily = new FontFamily(new Uri("pack://application:,,,/"), "/PictureAlbum;component/View/Resource/#Poppins");
        /// <summary>
        /// Optional override for Text, set only by the constructor and never changed afterward.
        /// </summary>
        string text = null;
        public LabelPlaceholderBaseSettingsViewModel(LabelPlaceholderBaseSettings settings, string text = null) : base(settings)
        {
            l = settings;
            this.text = text;
        }

        [Category(nameof(Text))]
        public string Text
        {
            get
            {
                // A non-empty override wins over the model. For example, with override "Caption"
                // and model text "Hello" the getter returns "Caption", and after the setter stores
                // "Hi" it still returns "Caption". A null or empty override falls through to the
                // model.
                if (!string.IsNullOrEmpty(text))
                    return text;
                return l.Text;
            }
            set
            {
                l.Text = value;
                OnPropertyChanged();
            }
        }

        [Browsable(false)]
        public virtual FontFamily FontFamily
        {
            // Always returns the shared embedded font. The setter discards its value, so only a
            // derived class that overrides this property can change the font.
            get
            {
                return defaultFontFamily;
            }
            set
            {
            }
        }
        [Category(nameof(Text))]
        public Color Color
        {
            get
            {
                return l.Color;
            }
            set
            {
                l.Color = value;
                OnPropertyChanged();
                // FontBrush is computed from Color, so it is announced as well, letting bound
                // views fetch a brush with the new color.
                OnPropertyChanged(nameof(FontBrush));
            }
        }
        [Browsable(false)]
        public SolidColorBrush FontBrush
        {
            get
            {
                // Creates a new brush on each read rather than caching one, so it always matches
                // the current Color.
                return new SolidColorBrush(Color);
            }
        }
        [DisplayName("Vertical Alignment"), Category(nameof(Text))]
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return l.VerticalAlignment;
            }
            set
            {
                l.VerticalAlignment = value;
                OnPropertyChanged();

            }
        }
        [DisplayName("Horizontal Alignment"), Category(nameof(Text))]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return l.HorizontalAlignment;
            }
            set
            {
                l.HorizontalAlignment = value;
                OnPropertyChanged();
                // TextAlignment is derived from this value, so its change is announced as well.
                OnPropertyChanged(nameof(TextAlignment));
            }
        }
        [Browsable(false)]
        public System.Windows.TextAlignment TextAlignment
        {
            get
            {
                // Maps element alignment to text alignment; Stretch, the only value not tested,
                // becomes Justify.
                if (HorizontalAlignment == HorizontalAlignment.Left)
                    return System.Windows.TextAlignment.Left;
                else if (HorizontalAlignment == HorizontalAlignment.Right)
                    return System.Windows.TextAlignment.Right;
                else if (HorizontalAlignment == HorizontalAlignment.Center)
                    return System.Windows.TextAlignment.Center;
                else
                    return System.Windows.TextAlignment.Justify;
            }
        }
        [DisplayName("Font Style"), Category(nameof(Text))]
        public System.Windows.FontStyle FontStyle
        {
            get
            {
                // Any model style other than Italic or Oblique reads as Normal.
                if (l.FontStyle == PictureAlbum.Model.FontStyle.Italic)
                    return System.Windows.FontStyles.Italic;
                else if (l.FontStyle == PictureAlbum.Model.FontStyle.Oblique)
                    return System.Windows.FontStyles.Oblique;
                else
                    return System.Windows.FontStyles.Normal;

            }
            set
            {
                // A WPF style that matches none of the three leaves the model unchanged, but the
                // change notification is still raised.
                if (value == System.Windows.FontStyles.Normal)
                    l.FontStyle = PictureAlbum.Model.FontStyle.Normal;
                else if (value == System.Windows.FontStyles.Italic)
                    l.FontStyle = PictureAlbum.Model.FontStyle.Italic;
                else if (value == System.Windows.FontStyles.Oblique)
                    l.FontStyle = PictureAlbum.Model.FontStyle.Oblique;
                OnPropertyChanged();


            }
        }
        [DisplayName("Font Weight"), Category(nameof(Text))]
        public System.Windows.FontWeight FontWeight
        {
            get
            {
                // Each model weight maps to the WPF weight of the same name, except model Normal,
                // which maps to Regular. WPF treats Normal and Regular as equal weights. A model
                // value not listed falls back to Normal.
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Black)
                    return System.Windows.FontWeights.Black;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Bold)
                    return System.Windows.FontWeights.Bold;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.DemiBold)
                    return System.Windows.FontWeights.DemiBold;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.ExtraBlack)
                    return System.Windows.FontWeights.ExtraBlack;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.ExtraBold)
                    return System.Windows.FontWeights.ExtraBold;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.ExtraLight)
                    return System.Windows.FontWeights.ExtraLight;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Heavy)
                    return System.Windows.FontWeights.Heavy;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Light)
                    return System.Windows.FontWeights.Light;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Medium)
                    return System.Windows.FontWeights.Medium;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Normal)
                    return System.Windows.FontWeights.Regular;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.SemiBOLD)
                    return System.Windows.FontWeights.SemiBold;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.Thin)
                    return System.Windows.FontWeights.Thin;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.UltraBlack)
                    return System.Windows.FontWeights.UltraBlack;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.UltraBold)
                    return System.Windows.FontWeights.UltraBold;
                if (l.FontWeight == PictureAlbum.Model.FontWeight.UltraLight)
                    return System.Windows.FontWeights.UltraLight;
                return System.Windows.FontWeights.Normal;
            }
            set
            {
                // WPF FontWeight equality compares the numeric weight, and several names share
                // one: Black and Heavy, ExtraBlack and UltraBlack, ExtraBold and UltraBold,
                // DemiBold and SemiBold, ExtraLight and UltraLight. The first branch to match
                // wins. Setting Heavy therefore stores Black, and setting UltraBold stores
                // ExtraBold. Reading the property back then returns the first name of each pair. A
                // weight matching none of the branches is stored as Normal.
                if (value == System.Windows.FontWeights.Black)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Black;
                else if (value == System.Windows.FontWeights.Bold)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Bold;
                else if (value == System.Windows.FontWeights.DemiBold)
                    l.FontWeight = PictureAlbum.Model.FontWeight.DemiBold;
                else if (value == System.Windows.FontWeights.ExtraBlack)
                    l.FontWeight = PictureAlbum.Model.FontWeight.ExtraBlack;
                else if (value == System.Windows.FontWeights.ExtraBold)
                    l.FontWeight = PictureAlbum.Model.FontWeight.ExtraBold;
                else if (value == System.Windows.FontWeights.ExtraLight)
                    l.FontWeight = PictureAlbum.Model.FontWeight.ExtraLight;
                else if (value == System.Windows.FontWeights.Heavy)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Heavy;
                else if (value == System.Windows.FontWeights.Light)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Light;
                else if (value == System.Windows.FontWeights.Medium)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Medium;
                else if (value == System.Windows.FontWeights.Regular)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Normal;
                else if (value == System.Windows.FontWeights.SemiBold)
                    l.FontWeight = PictureAlbum.Model.FontWeight.SemiBOLD;
                else if (value == System.Windows.FontWeights.Thin)
                    l.FontWeight = PictureAlbum.Model.FontWeight.Thin;
                else if (value == System.Windows.FontWeights.UltraBlack)
                    l.FontWeight = PictureAlbum.Model.FontWeight.UltraBlack;
                else if (value == System.Windows.FontWeights.UltraBold)
                    l.FontWeight = PictureAlbum.Model.FontWeight.UltraBold;
                else if (value == System.Windows.FontWeights.UltraLight)
                    l.FontWeight = PictureAlbum.Model.FontWeight.UltraLight;
                else
                    l.FontWeight = PictureAlbum.Model.FontWeight.Normal;

                // The change is announced even when the stored model value did not change, for
                // example when the incoming weight is mapped to the value already stored.
                OnPropertyChanged();
            }
        }
        [DisplayName("Font Size"), Category(nameof(Text))]
        public int FontSize
        {
            get
            {
                return l.FontSize;
            }
            set
            {
                // The value is passed to the model as given, with no range check here, so zero or
                // negative sizes reach the model unchanged.
                l.FontSize = value;
                OnPropertyChanged();
            }
        }
    }
}
