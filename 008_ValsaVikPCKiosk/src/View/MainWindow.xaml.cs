using System;
using System.Windows;
using System.Windows.Input;
using ValsaVik.PCKiosk.Model;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// The kiosk's only window (App's StartupUri). It shows MainWindowViewModel's current screen
    /// through the DataTemplates in its resources, the sharing screen over it, the idle screen and
    /// the message box.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = MainWindowViewModel.Instance;
        }

        /// <summary>
        /// Any touch, click or key counts as activity for the idle screen.
        /// </summary>
        private void Window_Activity(object sender, InputEventArgs e)
        {
            MainWindowViewModel.Instance.UpdateLastActivity();
            (MainWindowViewModel.Instance.Content as HomeViewModel)?.UpdateLastActivity();
        }

        /// <summary>
        /// In kiosk mode the window hides itself while idle, so the tray icon's Exit is the way
        /// out.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ServiceProvider.NotifyIcon.Visible = ServiceProvider.KioskMode;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ServiceProvider.NotifyIcon.Visible = false;
        }
    }
}
