/*
 * Adds a bindable HintText string dependency property to TextBox; this class never reads the value
 * itself.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    public class ExtendedTextBox : TextBox
    {
        /// <summary>
        /// The default is an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(ExtendedTextBox), new PropertyMetadata(""));

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }
    }
}
