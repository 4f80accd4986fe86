/*
 * Adds a bindable OptionMarkColor brush to the standard CheckBox, so a template can colour the
 * check mark.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

namespace ValsaVik.PCKiosk.View
{
    public class ExtendedCheckBox : CheckBox
    {
        public Brush OptionMarkColor
        {
            get { return (Brush)GetValue(OptionMarkColorProperty); }
            set { SetValue(OptionMarkColorProperty, value); }
        }

        /// <summary>
        /// Registered with ExtendedCheckBox as owner, with a default of Brushes.Black until a style
        /// or binding sets it.
        /// </summary>
        public static readonly DependencyProperty OptionMarkColorProperty =
            DependencyProperty.Register("OptionMarkColor", typeof(Brush), typeof(ExtendedCheckBox), new PropertyMetadata(Brushes.Black));
    }
}
