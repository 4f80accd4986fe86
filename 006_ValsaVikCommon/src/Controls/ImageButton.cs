/*
 * Extends Button with a string ImagePath dependency property, so styles, templates and bindings
 * can supply an image location for each button.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.Common.Controls
{
    public class ImageButton : Button
    {
        public static readonly DependencyProperty ImagePathProperty =
            DependencyProperty.Register("ImagePath", typeof(string), typeof(ImageButton),
            new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Only forwards to the property store, because bindings set the value there directly.
        /// </summary>
        public string ImagePath
        {
            get { return (string)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }
    }
}
