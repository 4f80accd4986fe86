/*
 * Extends Button with an IsSelected dependency property and moves the control between the Selected
 * and NotSelected visual states, with transitions, whenever the property changes, so a control
 * template can style the selection through those two states.
 */
namespace ValsaVik.Common.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "NotSelected")]
    public class SelectableButton : Button
    {
        #region "Properties"

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectableButton), new UIPropertyMetadata(false, IsSelectedChanged));

        // Handles IsSelectedChanged event.
        private static void IsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback runs only when the value actually changes, so a button that stays at
            // the default false is never sent to NotSelected by this code.
            if ((bool)e.NewValue == true)
            {
                VisualStateManager.GoToState(d as SelectableButton, "Selected", true);
            }
            else
            {
                VisualStateManager.GoToState(d as SelectableButton, "NotSelected", true);
            }
        }
        #endregion
    }
}
