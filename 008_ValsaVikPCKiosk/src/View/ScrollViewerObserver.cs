/*
 * Attached properties that mirror a ScrollViewer's scroll state so XAML can bind to it. Setting
 * Observe to true on a ScrollViewer subscribes to ScrollChanged, and each change copies the
 * offsets, the viewport width and height, and the extent width into the other attached properties.
 * Writing HorizontalOffset or VerticalOffset, from that handler or from a binding, scrolls the
 * viewer to the new value, so the offsets work in both directions, while changes to Width, Height
 * and MaxWidth only store the value.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    public class ScrollViewerObserver
    {
        public static readonly DependencyProperty ObserveProperty = DependencyProperty.RegisterAttached("Observe", typeof(bool), typeof(ScrollViewerObserver), new UIPropertyMetadata(false, OnObserveChanged));
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.RegisterAttached("HorizontalOffset", typeof(double), typeof(ScrollViewerObserver), new PropertyMetadata(0.0, HorizontalOffsetChangedCallback));
        public static readonly DependencyProperty VerticalOffsetProperty = DependencyProperty.RegisterAttached("VerticalOffset", typeof(double), typeof(ScrollViewerObserver), new PropertyMetadata(0.0, VerticalOffsetChangedCallback));
        /// <summary>
        /// Width and Height start at 1.0 and MaxWidth at 0.0 until the first ScrollChanged event
        /// replaces them.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.RegisterAttached("Width", typeof(double), typeof(ScrollViewerObserver), new PropertyMetadata(1.0, WidthChangedCallback));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.RegisterAttached("Height", typeof(double), typeof(ScrollViewerObserver), new PropertyMetadata(1.0, HeightChangedCallback));
        public static readonly DependencyProperty MaxWidthProperty = DependencyProperty.RegisterAttached("MaxWidth", typeof(double), typeof(ScrollViewerObserver), new PropertyMetadata(0.0, MaxWidthChangedCallback));

        public static bool GetObserve(FrameworkElement elem)
        {
            return (bool)elem.GetValue(ObserveProperty);
        }

        public static void SetObserve(FrameworkElement elem, bool value)
        {
            elem.SetValue(ObserveProperty, value);
        }

        private static void OnObserveChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            // Observe set on any element other than a ScrollViewer is stored but has no effect.
            var scrollViewer = depObj as ScrollViewer;
            if (scrollViewer == null)
                return;

            if (!(e.NewValue is bool))
                return;

            // The callback runs only when the value actually changes, so each switch to false
            // detaches the single handler added by the preceding switch to true.
            if ((bool)e.NewValue)
                scrollViewer.ScrollChanged += elem_ScrollChanged;
            else
                scrollViewer.ScrollChanged -= elem_ScrollChanged;
        }

        private static void elem_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // ScrollChanged bubbles, so events from nested ScrollViewers also reach this handler;
            // comparing sender with OriginalSource keeps only the observed viewer's own scrolling.
            if (sender != e.OriginalSource)
                return;

            ScrollViewer scrollViewer = e.OriginalSource as ScrollViewer;
            if (scrollViewer != null)
            {
                // These writes fire the offset callbacks, which scroll to the offset the viewer
                // already reports; a callback runs only when the stored value differs.
                SetHorizontalOffset(scrollViewer, e.HorizontalOffset);
                SetVerticalOffset(scrollViewer, e.VerticalOffset);

                // The comparisons skip unchanged sizes: a vertical scroll from 0 to 40 updates
                // VerticalOffset and leaves Width, Height and MaxWidth alone.
                if (GetWidth(scrollViewer) != e.ViewportWidth)
                    SetWidth(scrollViewer, e.ViewportWidth);
                if (GetHeight(scrollViewer) != e.ViewportHeight)
                    SetHeight(scrollViewer, e.ViewportHeight);
                // MaxWidth receives ExtentWidth, the full content width, not a viewport size.
                if (GetMaxWidth(scrollViewer) != e.ExtentWidth)
                    SetMaxWidth(scrollViewer, e.ExtentWidth);
            }
        }

        public static double GetHorizontalOffset(DependencyObject obj)
        {
            return (double)obj.GetValue(HorizontalOffsetProperty);
        }

        public static void SetHorizontalOffset(DependencyObject obj, double value)
        {
            obj.SetValue(HorizontalOffsetProperty, value);
        }

        /// <summary>
        /// A binding that writes HorizontalOffset scrolls the viewer there; d must be a
        /// ScrollViewer or the cast throws InvalidCastException.
        /// </summary>
        private static void HorizontalOffsetChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ScrollViewer)d).ScrollToHorizontalOffset((double)e.NewValue);
        }

        public static double GetVerticalOffset(DependencyObject obj)
        {
            return (double)obj.GetValue(VerticalOffsetProperty);
        }

        public static void SetVerticalOffset(DependencyObject obj, double value)
        {
            obj.SetValue(VerticalOffsetProperty, value);
        }

        /// <summary>
        /// Same as the horizontal callback, for the vertical axis.
        /// </summary>
        private static void VerticalOffsetChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ScrollViewer)d).ScrollToVerticalOffset((double)e.NewValue);
        }

        public static double GetWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(WidthProperty);
        }

        public static void SetWidth(DependencyObject obj, double value)
        {
            obj.SetValue(WidthProperty, value);
        }

        private static void WidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static double GetHeight(DependencyObject obj)
        {
            return (double)obj.GetValue(HeightProperty);
        }

        public static void SetHeight(DependencyObject obj, double value)
        {
            obj.SetValue(HeightProperty, value);
        }

        private static void HeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        public static double GetMaxWidth(DependencyObject obj)
        {
            return (double)obj.GetValue(MaxWidthProperty);
        }

        public static void SetMaxWidth(DependencyObject obj, double value)
        {
            obj.SetValue(MaxWidthProperty, value);
        }

        private static void MaxWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
