using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for HomeView.xaml: the selected picture or video, the marked pictures
    /// and the picture strip. HomeViewModel drives the player and sizes the thumbnails from what
    /// this view hands it.
    /// </summary>
    public partial class HomeView : UserControl
    {
        List<DateTime> exitTouchUp = new List<DateTime>();

        public HomeView()
        {
            InitializeComponent();
            this.DataContextChanged += HomeView_DataContextChanged;
        }

        private HomeViewModel Viewmodel
        {
            get { return this.DataContext as HomeViewModel; }
        }

        /// <summary>
        /// Initialize must run before the strip sizes arrive, because the PictureStripHeight setter
        /// resizes the pictures Initialize creates; so the strip bindings are made here, after it.
        /// The offset binding is in the XAML.
        /// </summary>
        void HomeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.Viewmodel != null)
            {
                this.Viewmodel.MediaElement = this.mediaElement;
                this.Viewmodel.Initialize();

                BindToSource(ScrollViewerObserver.WidthProperty, "PictureStripWidth");
                BindToSource(ScrollViewerObserver.HeightProperty, "PictureStripHeight");
                BindToSource(ScrollViewerObserver.MaxWidthProperty, "PictureStripMaxWidth");
                UpdateArea();
            }
        }

        private void BindToSource(DependencyProperty property, string path)
        {
            BindingOperations.SetBinding(this.scrollViewer, property, new Binding(path) { Mode = BindingMode.OneWayToSource });
        }

        /// <summary>
        /// The selected picture is scaled to fit this area.
        /// </summary>
        private void pictureArea_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateArea();
        }

        private void UpdateArea()
        {
            if (this.Viewmodel != null && this.pictureArea.ActualWidth > 0 && this.pictureArea.ActualHeight > 0)
            {
                this.Viewmodel.AreaWidth = this.pictureArea.ActualWidth;
                this.Viewmodel.AreaHeight = this.pictureArea.ActualHeight;
            }
        }

        /// <summary>
        /// Three touches within a second each open the Exit screen, as in GridView.
        /// </summary>
        private void Border_TouchUp(object sender, TouchEventArgs e)
        {
            if (MainWindowViewModel.Instance.ScreenType == ScreenType.Home)
            {
                if (exitTouchUp.Count == 0)
                {
                    exitTouchUp.Add(DateTime.UtcNow);
                }
                else
                {
                    if (exitTouchUp[exitTouchUp.Count - 1] > (DateTime.UtcNow - TimeSpan.FromSeconds(1)))
                        exitTouchUp.Add(DateTime.UtcNow);
                    else
                        exitTouchUp.Clear();

                    if (exitTouchUp.Count > 2)
                    {
                        MainWindowViewModel.Instance.ScreenType = ScreenType.Exit;
                        exitTouchUp.Clear();
                    }
                }
            }
        }
    }
}
