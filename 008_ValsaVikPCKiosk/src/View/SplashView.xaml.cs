using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for SplashView.xaml
    /// </summary>
    public partial class SplashView : UserControl
    {
        public SplashView()
        {
            InitializeComponent();
        }
    }
}
