using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
	/// <summary>
	/// Interaction logic for WaitingOnServiceView.xaml
	/// </summary>
	public partial class WaitingOnServiceView : UserControl
	{
		/// <summary>
		/// Only loads its XAML; no handlers are wired here.
		/// </summary>
		public WaitingOnServiceView()
		{
			InitializeComponent();
		}
	}
}
