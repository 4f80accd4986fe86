/*
 * Holds the print dialog's choices, which SharingScreenViewModel turns into a PrintRequest from
 * Count and Emails once the dialog is Accepted. MoreCommand and LessCommand keep Count between one
 * and MaxPrints, with no upper bound when MaxPrints is zero or less. Validate checks the same
 * range again. When data capture is on, it also passes the e-mail rows to
 * EmailsViewModel.CheckEntries.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ValsaVik.Client.Data;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The print dialog: how many copies, up to the event's limit, and the guest's e-mail
    /// addresses when the event captures data with prints.
    /// </summary>
    public class PrintViewModel : DialogViewModel
    {
        /// <summary>
        /// Starts at one copy, the lowest value LessCommand allows.
        /// </summary>
        private int count = 1;
        private Command moreCommand = null;
        private Command lessCommand = null;
        private Command addCommand = null;

        public PrintViewModel()
        {
            // Starts with one empty row; rows left blank are dropped later by Emails.
            Entries = new ObservableCollection<EmailEntry> { new EmailEntry() };
        }

        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("Count");
            }
        }

        /// <summary>
        /// A limit of 0 means the event sets none.
        /// </summary>
        public int MaxPrints
        {
            get
            {
                // Read from the settings on every access, not cached.
                return ServiceProvider.Settings.Print.MaxPrints;
            }
        }

        public ObservableCollection<EmailEntry> Entries { get; private set; }

        public Visibility DataCaptureVisibility
        {
            get
            {
                return ServiceProvider.Settings.Print.DataCaptureEnabled ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public Command MoreCommand
        {
            get
            {
                // Enabled while there is no limit or Count is below it. With MaxPrints 3, Count
                // goes 1, 2, 3 and then the button is disabled; a limit below 0 counts as no
                // limit.
                if (moreCommand == null)
                    moreCommand = new Command((p) => Count++, (p) => MaxPrints <= 0 || Count < MaxPrints);
                return moreCommand;
            }
        }

        public Command LessCommand
        {
            get
            {
                // Disabled at 1, so the buttons never take Count below one copy.
                if (lessCommand == null)
                    lessCommand = new Command((p) => Count--, (p) => Count > 1);
                return lessCommand;
            }
        }

        public Command AddCommand
        {
            get
            {
                if (addCommand == null)
                    addCommand = new Command((p) => Entries.Add(new EmailEntry()));
                return addCommand;
            }
        }

        /// <summary>
        /// Null when the event does not capture data with prints.
        /// </summary>
        public EmailInfo[] Emails
        {
            get
            {
                if (!ServiceProvider.Settings.Print.DataCaptureEnabled)
                    return null;
                // Blank rows are skipped. Both fields are trimmed, and a null full name is sent as
                // an empty string.
                return Entries.Where(e => !string.IsNullOrWhiteSpace(e.Email))
                    .Select(e => new EmailInfo { Email = e.Email.Trim(), Full_Name = (e.FullName ?? string.Empty).Trim() })
                    .ToArray();
            }
        }

        protected override bool Validate()
        {
            string error = null;
            // Checked again because the public Count setter does not go through the command
            // limits. With MaxPrints 2, a Count of 3 fails; with MaxPrints 0, a Count of 3 passes.
            if (Count < 1 || (MaxPrints > 0 && Count > MaxPrints))
                error = "Please choose how many prints you want.";
            else if (ServiceProvider.Settings.Print.DataCaptureEnabled)
                error = EmailsViewModel.CheckEntries(Entries, false, false);
            // On success Error is set to empty, so an earlier message does not stay on screen.
            Error = error ?? string.Empty;
            return error == null;
        }
    }
}
