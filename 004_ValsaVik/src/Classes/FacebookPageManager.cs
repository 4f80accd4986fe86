using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking.Facebook;

namespace ValsaVik.Classes
{
    public delegate void FacebookPagesLoadedEventHandler(List<string> pages);

    public delegate void FacebookPagesNotLoadedEventHandler(string reason);

    /// <summary>
    /// Loads the names of the Facebook pages the client's account manages, for the fan page
    /// uploads. The client's access token is kept in the registry; the pages are loaded on a worker
    /// thread and the result is reported through PagesLoaded or PagesNotLoaded.
    /// </summary>
    public class FacebookPageManager
    {
        private const string AccessTokenKey = "FacebookClientAccessToken";

        private static FacebookPageManager instance;

        private FacebookPageManager()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static FacebookPageManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new FacebookPageManager();

                return instance;
            }
        }

        public event FacebookPagesLoadedEventHandler PagesLoaded;

        public event FacebookPagesNotLoadedEventHandler PagesNotLoaded;

        /// <summary>
        /// The client account's access token, stored encrypted.
        /// </summary>
        public string AccessToken
        {
            get { return RegistryHelper.GetFromRegistry(AccessTokenKey, string.Empty, true); }
            set { RegistryHelper.SaveToRegistry(AccessTokenKey, value, true); }
        }

        /// <summary>
        /// Asks for the access token of the client's Facebook account (one allowed to manage its
        /// pages) and stores it; false when the dialog is cancelled or left empty.
        /// </summary>
        public bool Login(IWin32Window owner)
        {
            using (var form = new Form { Text = "Facebook sign-in", Width = 460, Height = 150, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                var label = new Label { Text = "Access token of the Facebook account that manages the pages:", Left = 10, Top = 10, Width = 420 };
                var textBox = new TextBox { Left = 10, Top = 35, Width = 420 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 270, Top = 70 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 355, Top = 70 };
                form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                if (form.ShowDialog(owner) != DialogResult.OK || string.IsNullOrWhiteSpace(textBox.Text))
                    return false;

                AccessToken = textBox.Text.Trim();
                return true;
            }
        }

        /// <summary>
        /// Without a stored access token the pages are reported as not loaded.
        /// </summary>
        public void LoadClientPages()
        {
            string accessToken = AccessToken;
            ThreadPool.QueueUserWorkItem(p =>
            {
                try
                {
                    if (string.IsNullOrEmpty(accessToken))
                        throw new InvalidOperationException("No Facebook account is signed in.");

                    var pages = new FacebookManager(accessToken).GetPages();
                    PagesLoaded?.Invoke(pages.Select(page => page.PageName).ToList());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "FacebookPageManager: Loading the client's pages has failed");
                    PagesNotLoaded?.Invoke(ex.Message);
                }
            });
        }
    }
}
