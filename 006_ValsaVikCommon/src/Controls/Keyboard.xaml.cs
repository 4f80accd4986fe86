using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.Common.Controls
{
    public partial class Keyboard : UserControl
    {
        private KeyboardViewModel viewModel = null;

        public Keyboard()
        {
            InitializeComponent();
            // In the designer no view model is created, so DataContext stays unset.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                viewModel = new KeyboardViewModel();
                this.DataContext = viewModel;
            }
        }

        public bool ShowKeys
        {
            get
            {
                // Reports visible when there is no view model, as in design mode.
                return viewModel == null || viewModel.KeysVisibility == Visibility.Visible;
            }
            set
            {
                // Has no effect without the view model, as in design mode.
                if (viewModel == null)
                    return;
                // The commands also size the keyboard for the new state.
                if (value)
                    viewModel.ShowKeyboard.Execute(null);
                else
                    viewModel.HideKeyboard.Execute(null);
            }
        }
    }
}
