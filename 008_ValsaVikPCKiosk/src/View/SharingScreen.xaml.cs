/*
 * Grid-hosted sharing screen; its code only loads the XAML.
 */
using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    public partial class SharingScreen : UserControl
    {
        public SharingScreen()
        {
            InitializeComponent();
        }
    }
}
