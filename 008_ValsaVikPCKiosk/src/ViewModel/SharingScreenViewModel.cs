using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ValsaVik.Client.Data;
using ValsaVik.Common.Logging;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;
using ValsaVik.PCKiosk.View;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The sharing screen over Home, for the files marked there (ServiceProvider.SelectedFiles).
    /// A service button opens that service's dialog, then the event's survey when it has one
    /// (before or after the dialog, as the survey says), and sends the matching share request to
    /// the device server. Files are named by their server IDs, which are the local file names.
    /// </summary>
    public class SharingScreenViewModel : ViewModelBase
    {
        private Command emailCommand = null;
        private Command mmsCommand = null;
        private Command printCommand = null;
        private Command facebookCommand = null;
        private Command twitterCommand = null;
        private Command instagramCommand = null;
        private Command backCommand = null;

        public SharingScreenViewModel()
        {
            SharingStarted = false;
            Files = ServiceProvider.SelectedFiles.Select(f => Path.GetFileName(f.DataPath)).ToArray();
            Images = ServiceProvider.SelectedFiles.Select(f => f.ImagePath).ToArray();
        }

        /// <summary>
        /// True from a service button until its share has been sent or given up; the idle
        /// screen leaves the sharing screen alone meanwhile.
        /// </summary>
        public static bool SharingStarted { get; private set; }

        public string[] Files { get; private set; }

        /// <summary>
        /// The marked pictures, or for videos their still images, to show.
        /// </summary>
        public string[] Images { get; private set; }

        public Brush Background
        {
            get
            {
                if (ServiceProvider.SharingScreenBackground != null)
                    return ServiceProvider.SharingScreenBackground;
                return ServiceProvider.CustomColorTertiary;
            }
        }

        public Visibility EmailVisibility { get { return ToVisibility(ServiceProvider.Settings.EmailSharing.Enabled); } }

        public Visibility MmsVisibility { get { return ToVisibility(ServiceProvider.Settings.MmsSharing.Enabled); } }

        public Visibility PrintVisibility { get { return ToVisibility(ServiceProvider.Settings.Print.Enabled); } }

        public Visibility FacebookVisibility { get { return ToVisibility(ServiceProvider.Settings.FacebookSharing.Enabled); } }

        public Visibility TwitterVisibility { get { return ToVisibility(ServiceProvider.Settings.TwitterSharing.Enabled); } }

        public Visibility InstagramVisibility { get { return ToVisibility(ServiceProvider.Settings.InstagramSharing.Enabled); } }

        public Command EmailCommand
        {
            get
            {
                if (emailCommand == null)
                    emailCommand = new Command((p) => Share(() =>
                    {
                        var view = new EmailsView();
                        view.ShowDialog();
                        return view.ViewModel.Accepted ? new EmailShareRequest { Emails = view.ViewModel.Emails } : null;
                    }));
                return emailCommand;
            }
        }

        public Command MmsCommand
        {
            get
            {
                if (mmsCommand == null)
                    mmsCommand = new Command((p) => Share(() =>
                    {
                        var view = new MmsView();
                        view.ShowDialog();
                        return view.ViewModel.Accepted ? new MMSShareRequest { Numbers = view.ViewModel.Numbers } : null;
                    }));
                return mmsCommand;
            }
        }

        public Command PrintCommand
        {
            get
            {
                if (printCommand == null)
                    printCommand = new Command((p) => Share(() =>
                    {
                        var view = new PrintView();
                        view.ShowDialog();
                        return view.ViewModel.Accepted ? new PrintRequest { Count = view.ViewModel.Count, Emails = view.ViewModel.Emails } : null;
                    }));
                return printCommand;
            }
        }

        public Command FacebookCommand
        {
            get
            {
                if (facebookCommand == null)
                    facebookCommand = new Command((p) => Share(() =>
                    {
                        var view = new FacebookSharingView(Files);
                        view.ShowDialog();
                        return view.ViewModel.Accepted ? new FacebookShareRequest { AccessToken = view.ViewModel.OAuth.AccessToken } : null;
                    }));
                return facebookCommand;
            }
        }

        /// <summary>
        /// The web sign-in needs the redirect address the event's Twitter app is registered
        /// with; without one the user name and password dialog is used.
        /// </summary>
        public Command TwitterCommand
        {
            get
            {
                if (twitterCommand == null)
                    twitterCommand = new Command((p) => Share(() =>
                    {
                        if (!string.IsNullOrEmpty(ServiceProvider.Settings.TwitterSharing.RedirectUrl))
                        {
                            var webView = new TwitterWebLoginView();
                            webView.ShowDialog();
                            var token = webView.ViewModel.AccessToken;
                            return webView.ViewModel.Accepted ? new TwitterShareRequest { AccessToken = token.Token, TokenSecret = token.TokenSecret, Username = token.ScreenName, Message = webView.ViewModel.Message } : null;
                        }

                        var view = new TwitterLoginView();
                        view.ShowDialog();
                        var accessToken = view.ViewModel.AccessToken;
                        return view.ViewModel.Accepted ? new TwitterShareRequest { AccessToken = accessToken.Token, TokenSecret = accessToken.TokenSecret, Username = accessToken.ScreenName ?? view.ViewModel.Username.Trim(), Message = view.ViewModel.Message } : null;
                    }));
                return twitterCommand;
            }
        }

        public Command InstagramCommand
        {
            get
            {
                if (instagramCommand == null)
                    instagramCommand = new Command((p) => Share(() =>
                    {
                        var view = new InstagramLoginView();
                        view.ShowDialog();
                        return view.ViewModel.Accepted ? new InstagramShareRequest { Username = view.ViewModel.Username.Trim(), Password = view.ViewModel.EncryptedPassword, Message = view.ViewModel.Message } : null;
                    }));
                return instagramCommand;
            }
        }

        /// <summary>
        /// Back to Home with the marks kept.
        /// </summary>
        public Command BackCommand
        {
            get
            {
                if (backCommand == null)
                    backCommand = new Command((p) => MainWindowViewModel.Instance.ScreenType = ScreenType.Home);
                return backCommand;
            }
        }

        private static Visibility ToVisibility(bool enabled)
        {
            return enabled ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// dialog returns the request, or null when the guest cancelled. A skipped survey
        /// sends no answers; a cancelled mandatory one stops the share. After a share the marks
        /// are cleared and Home is shown again.
        /// </summary>
        private void Share(Func<ShareRequest> dialog)
        {
            SharingStarted = true;
            try
            {
                var survey = ServiceProvider.DeviceServer.Survey;
                bool surveyAfter = survey != null && string.Equals(survey.ShowOn, "after_sharing", StringComparison.OrdinalIgnoreCase);
                SurveyScreenViewModel answers = null;

                if (survey != null && !surveyAfter && !RunSurvey(out answers))
                    return;

                var request = dialog();
                if (request == null)
                    return;

                if (surveyAfter && !RunSurvey(out answers))
                    return;

                request.Files = Files;
                request.Metadata = "false";
                request.SurveyAnswers = answers?.GetResponse(request.Type);

                MainWindowViewModel.Instance.DisplayMessage("Sharing...");
                ServiceProvider.DeviceServer.ShareRequest(request);
                MainWindowViewModel.Instance.DisplayClosableMessage("Thank you! Your share is on its way.", true);

                var home = MainWindowViewModel.Instance.homeViewModel as HomeViewModel;
                if (home != null)
                    home.DeselectPictures();
                MainWindowViewModel.Instance.ScreenType = ScreenType.Home;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Sharing has failed.");
                MainWindowViewModel.Instance.DisplayClosableMessage("Sharing has failed. Please try again.");
            }
            finally
            {
                SharingStarted = false;
            }
        }

        /// <summary>
        /// False only when a mandatory survey was not completed; answers is null when skipped.
        /// </summary>
        private static bool RunSurvey(out SurveyScreenViewModel answers)
        {
            var view = new SurveyScreenView();
            view.ShowDialog();
            answers = view.ViewModel.Accepted ? view.ViewModel : null;
            return answers != null || !view.ViewModel.Survey.Mandatory;
        }
    }
}
