/*
 * Code-behind for the grid screen. When its DataContext is set, it subscribes to the
 * GridViewModel's changes and initializes it. It plays show or hide storyboards for the upload
 * image as UploadVisibility changes. It also turns three quick touches on a border into a switch
 * to the exit screen while the home screen is showing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// GridView.xaml etkileşim mantığı
    /// </summary>
    public partial class GridView : UserControl
    {
        System.Windows.Media.Animation.Storyboard storyboard = null;
        double time = 0;

        public GridView()
        {
            InitializeComponent();
            this.DataContextChanged += HomeView_DataContextChanged;
        }

        void HomeView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Viewmodel casts the DataContext, so any non-null value that is not a GridViewModel
            // throws here.
            if (this.Viewmodel != null)
            {
                this.Viewmodel.PropertyChanged += HomeView_PropertyChanged;
                this.Viewmodel.Initialize();
            }
        }

        void HomeView_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UploadVisibility")
            {
                // Invoke runs the animation on the UI thread, so the model can raise this event
                // from any thread.
                this.Dispatcher.Invoke(() =>
                {
                    Storyboard animationStop = null;
                    if (this.Viewmodel.UploadVisibility == Visibility.Visible)
                    {
                        // A storyboard starts only when the image's current visibility differs
                        // from the target, so repeated notifications do not replay it; a missing
                        // resource gives null, and nothing plays.
                        if (this.uploadImage.Visibility != Visibility.Visible)
                            animationStop = this.TryFindResource("Storyboard5") as Storyboard;
                    }
                    else
                    {
                        if (this.uploadImage.Visibility != Visibility.Collapsed)
                            animationStop = this.TryFindResource("Storyboard6") as Storyboard;
                    }

                    if (animationStop != null)
                        animationStop.Begin();
                });
            }
        }

        private GridViewModel Viewmodel
        {
            get { return (GridViewModel)this.DataContext; }
        }

        List<DateTime> exitTouchUp = new List<DateTime>();
        private void Border_TouchUp(object sender, TouchEventArgs e)
        {
            if (MainWindowViewModel.Instance.ScreenType == ScreenType.Home)
            {
                if (exitTouchUp.Count == 0)
                {
                    exitTouchUp.Add(DateTime.UtcNow);
                }
                else if (exitTouchUp.Count > 0)
                {
                    // Each touch must come within one second of the previous one. For example,
                    // touches at 0, 0.5 and 0.9 s give a count of 3 and switch to Exit. A touch
                    // after a longer pause clears the list without being stored, so counting
                    // restarts at the next touch.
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
