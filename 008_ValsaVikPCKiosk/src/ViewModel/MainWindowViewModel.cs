/*
 * Holds the state of the single main window: the current screen, the idle screen, and a message
 * overlay that blurs the content. The ScreenType setter is the hub. Device server events, the
 * splash screen and the idle logic all switch screens through it, and it creates, caches or
 * disposes the matching view models under a lock. A one-second timer compares the last recorded
 * input against a 45-second limit to show or hide the idle screen and, in kiosk mode, to return to
 * Home. The message methods pump the dispatcher until a button sets the result or a timeout
 * passes.
 */
using ValsaVik.Common.MVVM;
using ValsaVik.Common.Logging;
using System;
using System.Windows.Media.Animation;
using ValsaVik.Common.Helpers;
using System.Windows;
using ValsaVik.PCKiosk.Model;
using System.Threading;
using System.Net.Mail;
using ValsaVik.Client;
using System.Net.Sockets;
using System.Security;
using System.Windows.Media;
using System.Windows.Threading;
using System.Security.Policy;
using System.Drawing.Printing;
using System.Timers;


namespace ValsaVik.PCKiosk.ViewModel
{
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for Instance; the object is created on the first read of Instance.
        /// </summary>
        static MainWindowViewModel instance = null;


        /// <summary>
        /// Ticks once a second on a pool thread; each tick stops the timer and restarts it at the
        /// end.
        /// </summary>
        System.Timers.Timer idleThankYouScreenTimer;

        /// <summary>
        /// Taken by the ScreenType setter so that two threads switching screens do not interleave
        /// the create and dispose steps.
        /// </summary>
        object syncRoot = new object();
        ScreenType screenType = ScreenType.None;

        /// <summary>
        /// Time of the last counted input; the idle check treats more than 45 seconds since then as
        /// idle.
        /// </summary>
        DateTime lastActivity = DateTime.UtcNow;
        /// <summary>
        /// UpdateLastActivity drops input until this time.
        /// </summary>
        DateTime ignoreLastActivityTill = DateTime.UtcNow;

        Visibility idleScreenVisibility = Visibility.Collapsed;
        public ViewModelBase Content { get; private set; }
        /// <summary>
        /// Earlier non-home screen, published just before it is disposed; null when the earlier
        /// screen was the home view.
        /// </summary>
        public ViewModelBase OldContent { get; private set; }
        /// <summary>
        /// Overlay that exists only while ScreenType is SharingScreen; Content stays unchanged
        /// beneath it.
        /// </summary>
        public ViewModelBase SharingScreen { get; private set; }
        public bool CloseRequested { get; private set; }

        public event EventHandler IdleScreenDisplayed;
        public event EventHandler IdleScreenHidden;
        public event EventHandler ScreenChanged;
        public static MainWindowViewModel Instance
        {
            get
            {
                if (instance == null)
                    instance = new MainWindowViewModel();

                return instance;
            }
        }

        Visibility visibility = Visibility.Visible;
        public Visibility Visibility
        {
            get
            {
                return visibility;
            }
            set
            {
                visibility = value;
                OnPropertyChanged("Visibility");
            }
        }
        public Visibility IdleScreenVisibility
        {
            get
            {
                return idleScreenVisibility;
            }
            // The displayed or hidden event fires on every assignment, before the field changes,
            // even when the value is the same.
            set
            {
                if (value == Visibility.Visible)
                    OnIdleScreenDisplayed();
                else
                    OnIdleScreenHidden();

                idleScreenVisibility = value;


                OnPropertyChanged("IdleScreenVisibility");
            }
        }
        public ImageBrush IdleScreen
        {
            get
            {
                // Read from ServiceProvider each time, so raising a change for IdleScreen is
                // enough to show a new image.
                return ServiceProvider.IdleScreen;
            }
        }
        bool topmost = false;
        public bool Topmost
        {
            get
            {
                return topmost;
            }
            set
            {
                topmost = value;
                OnPropertyChanged("Topmost");
            }
        }

        /// <summary>
        /// The home or grid view model, created on the first switch to Home. It is kept across
        /// screens in kiosk mode and disposed on leaving Home otherwise.
        /// </summary>
        public ValsaVik.Common.MVVM.ViewModelBase homeViewModel = null;
        public ScreenType ScreenType
        {
            get
            {
                return screenType;
            }
            set
            {


                lock (syncRoot)
                {
                    // Assigning the current value does nothing, not even a Content notification.
                    if (screenType != value)
                    {

                        screenType = value;

                        // The sharing overlay is recreated on each entry and disposed on any exit;
                        // Content itself is not replaced.
                        if (screenType == ScreenType.SharingScreen)
                        {
                            SharingScreen = new SharingScreenViewModel();
                            OnPropertyChanged("SharingScreen");
                        }
                        else
                        {
                            if (SharingScreen != null)
                            {
                                SharingScreen.Dispose();
                                SharingScreen = null;
                                OnPropertyChanged("SharingScreen");
                            }
                            if (screenType == ScreenType.Home)
                            {

                                // Outside kiosk mode, connection changes stop driving screen
                                // switches once Home is reached.
                                if (!ServiceProvider.KioskMode)
                                    ServiceProvider.DeviceServer.ConnectionToServerChanged -= Instance_ConnectionToServerChanged;

                                // GridMode is read only when the home view model is created, so a
                                // later change has no effect until that object is dropped.
                                if (homeViewModel == null)
                                {
                                    if (ServiceProvider.GridMode)
                                        homeViewModel = new GridViewModel();
                                    else
                                        homeViewModel = new HomeViewModel();
                                }


                                Content = homeViewModel;
                            }
                            else
                            {

                                // On leaving Home in kiosk mode, removing the handler before
                                // adding it keeps repeated exits from stacking more copies of it.
                                if (Content == homeViewModel && ServiceProvider.KioskMode)
                                {
                                    ServiceProvider.DeviceServer.ConnectionToServerChanged -= Instance_ConnectionToServerChanged;
                                    ServiceProvider.DeviceServer.ConnectionToServerChanged += Instance_ConnectionToServerChanged;
                                }

                                // The outgoing screen is published as OldContent and then
                                // disposed. The home view model is never disposed here, and
                                // OldContent is cleared when leaving it.
                                if (Content != null && Content != homeViewModel)
                                {
                                    OldContent = Content;
                                    OnPropertyChanged("OldContent");
                                    OldContent.Dispose();
                                }
                                else
                                {
                                    OldContent = null;
                                    OnPropertyChanged("OldContent");
                                }

                                // Outside kiosk mode the home view model is discarded on every
                                // exit from Home, so the next visit builds a new one.
                                if (homeViewModel != null && !ServiceProvider.KioskMode)
                                {
                                    homeViewModel.Dispose();
                                    homeViewModel = null;
                                }

                                // Each remaining screen gets a new view model; Exit uses
                                // Login2ViewModel. A value with no case, such as None, leaves
                                // Content as it was.
                                switch (screenType)
                                {
                                    case ScreenType.SplashScreen:
                                        Content = new SplashViewModel();
                                        break;
                                    case ScreenType.Loading:
                                        Content = new LoadingViewModel();
                                        break;
                                    case ScreenType.WaitingOnService:
                                        Content = new WaitingOnServiceViewModel();
                                        break;
                                    case ScreenType.Login:
                                        Content = new LoginViewModel();
                                        break;
                                    case ScreenType.Exit:
                                        Content = new Login2ViewModel();
                                        break;
                                }

                                // ScreenChanged is raised only for these switches, not for Home or
                                // SharingScreen.
                                if (ScreenChanged != null)
                                    ScreenChanged(this, EventArgs.Empty);
                            }


                        }


                        // Raised for every real change, including a switch to or from
                        // SharingScreen where Content stays the same object.
                        OnPropertyChanged("Content");
                    }
                }
            }
        }

        public double BlurBitmapEffectRadius
        {
            get
            {
                // Radius for the blur binding: 10 while a message overlays the content, 0
                // otherwise.
                return BlurredContent ? 10 : 0;
            }
        }
        bool blurredContent = false;
        public bool BlurredContent
        {
            get
            {
                return blurredContent;
            }
            set
            {

                blurredContent = value;

                OnPropertyChanged("BlurredContent");
                OnPropertyChanged("BlurBitmapEffectRadius");

                // Pumps the dispatcher so the blur appears before a message loop starts; each
                // assignment therefore takes about 100 ms.
                DoEvents();
            }
        }

        string message;
        public string Message
        {
            get
            {
                return message;
            }
            private set
            {
                message = value;
                OnPropertyChanged("Message");
            }
        }

        Visibility messageVisibility = Visibility.Collapsed;
        public Visibility MessageVisibility
        {
            get
            {
                return messageVisibility;
            }
            set
            {
                messageVisibility = value;
                OnPropertyChanged("MessageVisibility");
            }
        }

        Visibility okButtonVisibility = Visibility.Collapsed;
        public Visibility OkButtonVisibility
        {
            get
            {
                return okButtonVisibility;
            }
            private set
            {
                okButtonVisibility = value;
                OnPropertyChanged("OkButtonVisibility");
            }
        }
        Visibility cancelButtonVisibility = Visibility.Collapsed;

        public Visibility CancelButtonVisibility
        {
            get
            {
                return cancelButtonVisibility;
            }
            private set
            {
                cancelButtonVisibility = value;
                OnPropertyChanged("CancelButtonVisibility");
            }
        }

        /// <summary>
        /// None while a closable message waits; the OK and Cancel actions set it, which ends the
        /// wait loop in DisplayClosableMessage.
        /// </summary>
        MessageBoxResult messageResult = MessageBoxResult.None;

        ValsaVik.Common.MVVM.Command okButtonCommand = null;
        public ValsaVik.Common.MVVM.Command OkButtonCommand
        {
            get
            {
                if (okButtonCommand == null)
                {
                    okButtonCommand = new Common.MVVM.Command((p) => OkButtonCommandAction(),
                        (p) => CanExecuteOkButtonCommand());
                }

                return okButtonCommand;
            }
        }

        /// <summary>
        /// Clears the overlay and records OK so that the waiting loop stops.
        /// </summary>
        void OkButtonCommandAction()
        {
            this.Message = string.Empty;
            this.MessageVisibility = Visibility.Collapsed;
            this.OkButtonVisibility = Visibility.Collapsed;
            this.CancelButtonVisibility = Visibility.Collapsed;

            messageResult = MessageBoxResult.OK;


            this.BlurredContent = false;

        }

        private bool CanExecuteOkButtonCommand()
        {
            return true;
        }


        ValsaVik.Common.MVVM.Command cancelButtonCommand = null;
        public ValsaVik.Common.MVVM.Command CancelButtonCommand
        {
            get
            {
                if (cancelButtonCommand == null)
                {
                    cancelButtonCommand = new Common.MVVM.Command((p) => CancelButtonCommandAction(),
                        (p) => CanExecuteCancelButtonCommand());
                }

                return cancelButtonCommand;
            }
        }

        /// <summary>
        /// Same teardown as OK but records Cancel. Both answers end the wait the same way, and the
        /// optional action still runs.
        /// </summary>
        void CancelButtonCommandAction()
        {
            this.Message = string.Empty;
            this.MessageVisibility = Visibility.Collapsed;
            this.OkButtonVisibility = Visibility.Collapsed;
            this.CancelButtonVisibility = Visibility.Collapsed;

            messageResult = MessageBoxResult.Cancel;

            this.BlurredContent = false;
        }

        private bool CanExecuteCancelButtonCommand()
        {
            return true;
        }



        /// <summary>
        /// Starts on the splash screen, whose own timer later moves to Loading. It then subscribes
        /// to the device server's events and starts the idle timer.
        /// </summary>
        private MainWindowViewModel()
        {
            this.ScreenType = ScreenType.SplashScreen;
            ServiceProvider.DeviceServer.ConnectionToServerChanged += Instance_ConnectionToServerChanged;
            ServiceProvider.DeviceServer.Started += DeviceService_Started;
            ServiceProvider.DeviceServer.Resumed += DeviceServer_Resumed;
            ServiceProvider.DeviceServer.Stopped += DeviceService_Stopped;
            ServiceProvider.DeviceServer.NewSettings += DeviceServer_NewSettings;
            ServiceProvider.DeviceServer.NewLoggingNeeded += DeviceServer_NewLoggingNeeded;

            idleThankYouScreenTimer = new System.Timers.Timer(1000);
            idleThankYouScreenTimer.Elapsed += idleThankYouScreenTimer_Elapsed;

            idleThankYouScreenTimer.Start();


        }

        /// <summary>
        /// Clears the cached home view when the device server starts; before Home has been shown
        /// there is nothing to clear.
        /// </summary>
        void DeviceService_Started(object sender, EventArgs e)
        {
            if (homeViewModel != null)
                ((HomeViewModel)Instance.homeViewModel).ClearView();
        }

        /// <summary>
        /// Called when the server requested a logging
        /// </summary> 
        void DeviceServer_NewLoggingNeeded()
        {
            // Goes straight to the login screen, disposing whatever non-home screen was shown.
            this.ScreenType = ScreenType.Login;
        }


        void DeviceServer_Resumed(object sender, EventArgs e)
        {

        }

        void DeviceService_Stopped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-raises IdleScreen so that bindings pick up the image from the new settings.
        /// </summary>
        void DeviceServer_NewSettings(object sender, EventArgs e)
        {
            OnPropertyChanged("IdleScreen");
        }

        /// <summary>
        /// Losing the server goes back to Loading, which polls until it finds the server again;
        /// gaining it shows WaitingOnService.
        /// </summary>
        void Instance_ConnectionToServerChanged(bool connectedToServer)
        {
            if (!connectedToServer)
                this.ScreenType = PCKiosk.ViewModel.ScreenType.Loading;
            else
                this.ScreenType = PCKiosk.ViewModel.ScreenType.WaitingOnService;
        }


        internal void ShowIdleScreen()
        {
            // Runs on the UI thread because the caller is the idle timer's pool thread; Invoke
            // blocks the timer until the work is done.
            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Shown only when an idle image exists and is not already visible.
                if (ServiceProvider.IdleScreen != null && IdleScreenVisibility != Visibility.Visible)
                {
                    // Blocks UpdateLastActivity for one second. Example: if the idle screen is
                    // shown at t, input at t+0.6 s is dropped and input at t+1.2 s counts.
                    ignoreLastActivityTill = DateTime.UtcNow + TimeSpan.FromSeconds(1);
                    IdleScreenVisibility = Visibility.Visible;
                    OnPropertyChanged("IdleScreen");
                    if (ServiceProvider.KioskMode)
                        MainWindowViewModel.Instance.Visibility = Visibility.Visible;
                }

                // In kiosk mode with a HomeViewModel cached (not the grid), going idle on any
                // other screen returns to Home and clears the selection.
                if (ServiceProvider.KioskMode && homeViewModel != null && homeViewModel is HomeViewModel)
                {
                    if (MainWindowViewModel.Instance.ScreenType != ScreenType.Home)
                    {
                        // Resetting the clock restarts the 45-second count, so the next ticks do
                        // not repeat this return.
                        lastActivity = DateTime.UtcNow;

                        // Outside debug mode the window is hidden unless the idle screen is on it.
                        if (ServiceProvider.DebugMode == false)
                            if (IdleScreenVisibility != Visibility.Visible)
                                MainWindowViewModel.Instance.Visibility = Visibility.Collapsed;

                        ((HomeViewModel)Instance.homeViewModel).DeselectPictures();
                        MainWindowViewModel.Instance.ScreenType = ScreenType.Home;
                    }
                }

            }));
        }



        /// <summary>
        /// Example: with the last input at t, a tick at t+46 s is past the limit and shows the idle
        /// screen when Home is shown or when the sharing screen has not started sharing. A tick at
        /// t+30 s with the idle screen up hides it instead.
        /// </summary>
        void idleThankYouScreenTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            idleThankYouScreenTimer.Stop();
            try
            {
                if (lastActivity < DateTime.UtcNow - TimeSpan.FromSeconds(45))
                {
                    {
                        if ((MainWindowViewModel.Instance.ScreenType == ScreenType.SharingScreen && !SharingScreenViewModel.SharingStarted)
                            || MainWindowViewModel.Instance.ScreenType == ScreenType.Home
                            )
                        {
                            ShowIdleScreen();
                        }
                    }
                }
                else
                {
                    if (IdleScreenVisibility != Visibility.Collapsed)
                    {
                        // Waits 200 ms on the timer thread before hiding. lastActivity is reset so
                        // the next ticks start a fresh 45-second count.
                        System.Threading.Thread.Sleep(200);

                        this.lastActivity = DateTime.UtcNow;

                        // In kiosk mode the idle screen stays up over Home even after recent
                        // input; it is hidden only on other screens.
                        if (ServiceProvider.KioskMode)
                        {
                            if (MainWindowViewModel.Instance.ScreenType != ScreenType.Home)
                                IdleScreenVisibility = Visibility.Collapsed;
                        }
                        else
                        {
                            IdleScreenVisibility = Visibility.Collapsed;
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed so that the restart below still runs and the checks
                // continue.
                Logger.Error(ex, "idleThankYouScreenTimer_Elapsed");
            }
            idleThankYouScreenTimer.Start();


        }

        void OnIdleScreenDisplayed()
        {
            if (IdleScreenDisplayed != null)
                IdleScreenDisplayed(this, EventArgs.Empty);
        }

        void OnIdleScreenHidden()
        {
            if (IdleScreenHidden != null)
                IdleScreenHidden(this, EventArgs.Empty);
        }


        /// <summary>
        /// Callers report input here; during the window set by ShowIdleScreen the report is
        /// dropped.
        /// </summary>
        public void UpdateLastActivity()
        {

            if (ignoreLastActivityTill < DateTime.UtcNow)
            {

                lastActivity = DateTime.UtcNow;


            }

        }



        /// <summary>
        /// CloseRequested is already true while the main window is closing.
        /// </summary>
        public void CloseApp()
        {
            this.CloseRequested = true;
            App.Current.MainWindow.Close();
        }

        /// <summary>
        /// Shows a message with no buttons and blurs the content without blocking; the message
        /// stays until a later closable message replaces it.
        /// </summary>
        public void DisplayMessage(string message)
        {
            this.Message = message;
            this.MessageVisibility = Visibility.Visible;
            this.OkButtonVisibility = Visibility.Collapsed;
            this.CancelButtonVisibility = Visibility.Collapsed;
            this.BlurredContent = true;
            DoEvents();
        }

        public void DisplayClosableMessage(string message)
        {

            DisplayClosableMessage(message, false);
        }
        public void DisplayClosableMessage(string message, bool autoClose)
        {
            DisplayClosableMessage(message, autoClose, false);
        }
        public void DisplayClosableMessage(string message, bool autoClose, bool showCancel)
        {
            DisplayClosableMessage(message, autoClose, showCancel, null);
        }
        /// <summary>
        /// Blocks the caller, pumping the dispatcher about every 100 ms, until OK or Cancel is
        /// pressed or, with autoClose, three seconds pass (about 30 passes). In every case the blur
        /// is removed and action runs afterwards, whatever the answer.
        /// </summary>
        public void DisplayClosableMessage(string message, bool autoClose, bool showCancel, Action action)
        {
            this.BlurredContent = true;
            // MaxValue makes the wait end only on a button press.
            DateTime cancelCloseTime = DateTime.MaxValue;
            if (autoClose)
                cancelCloseTime = DateTime.UtcNow + TimeSpan.FromSeconds(3);

            // Reset so that an answer from an earlier message does not end this wait at once.
            messageResult = MessageBoxResult.None;

            this.Message = message;
            this.MessageVisibility = Visibility.Visible;
            this.OkButtonVisibility = Visibility.Visible;
            if (showCancel)
                this.CancelButtonVisibility = Visibility.Visible;
            else
                this.CancelButtonVisibility = Visibility.Collapsed;

            while (messageResult == MessageBoxResult.None && DateTime.UtcNow < cancelCloseTime)
            {
                DoEvents();
            };

            // Timed out with no answer: the button actions never ran, so the overlay is cleared
            // here.
            if (messageResult == MessageBoxResult.None)
            {
                this.Message = string.Empty;
                this.MessageVisibility = Visibility.Collapsed;
                this.OkButtonVisibility = Visibility.Collapsed;
                this.CancelButtonVisibility = Visibility.Collapsed;
            }

            this.BlurredContent = false;

            if (action != null)
            {
                action();
            }
        }


        /// <summary>
        /// Invoking an empty delegate at Background priority lets the dispatcher first run pending
        /// work of higher priority, such as rendering and input; the sleep then paces the callers'
        /// loops. Returns false if the call throws, for example when no application is running.
        /// </summary>
        protected bool DoEvents()
        {
            try
            {
                Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(delegate { }));
                System.Threading.Thread.Sleep(100);
                return true;
            }
            catch
            {
                return false;
            }
        }







    }
}
