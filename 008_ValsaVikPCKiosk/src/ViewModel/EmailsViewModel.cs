using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Mail;
using System.Windows;
using ValsaVik.Client.Data;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// One recipient row of the e-mail and print dialogs.
    /// </summary>
    public class EmailEntry
    {
        public string Email { get; set; } = string.Empty;

        public string FullName { get; set; } = string.Empty;
    }

    /// <summary>
    /// The e-mail dialog: one or more recipients, with their names when the event asks for them.
    /// </summary>
    public class EmailsViewModel : DialogViewModel
    {
        private Command addCommand = null;
        private Command removeCommand = null;

        public EmailsViewModel()
        {
            Entries = new ObservableCollection<EmailEntry> { new EmailEntry() };
        }

        public ObservableCollection<EmailEntry> Entries { get; private set; }

        public bool AskName
        {
            get
            {
                return ServiceProvider.Settings.EmailSharing.AskName;
            }
        }

        public Visibility NameVisibility
        {
            get
            {
                return AskName ? Visibility.Visible : Visibility.Collapsed;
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
        /// The last row stays, so there is always one to type into.
        /// </summary>
        public Command RemoveCommand
        {
            get
            {
                if (removeCommand == null)
                    removeCommand = new Command((p) => Entries.Remove((EmailEntry)p), (p) => p is EmailEntry && Entries.Count > 1);
                return removeCommand;
            }
        }

        /// <summary>
        /// The rows with an address, trimmed; empty rows are left out.
        /// </summary>
        public EmailInfo[] Emails
        {
            get
            {
                return Entries.Where(e => !string.IsNullOrWhiteSpace(e.Email))
                    .Select(e => new EmailInfo { Email = e.Email.Trim(), Full_Name = (e.FullName ?? string.Empty).Trim() })
                    .ToArray();
            }
        }

        protected override bool Validate()
        {
            string error = CheckEntries(Entries, AskName, true);
            Error = error ?? string.Empty;
            return error == null;
        }

        /// <summary>
        /// Null when the rows are acceptable, else the message to show. Shared with the print
        /// dialog's data capture, where an address is not required.
        /// </summary>
        internal static string CheckEntries(ObservableCollection<EmailEntry> entries, bool nameRequired, bool emailRequired)
        {
            var filled = entries.Where(e => !string.IsNullOrWhiteSpace(e.Email)).ToList();
            if (emailRequired && filled.Count == 0)
                return "Please enter an e-mail address.";
            if (filled.Any(e => !IsValidEmail(e.Email.Trim())))
                return "Please check the e-mail addresses.";
            if (nameRequired && filled.Any(e => string.IsNullOrWhiteSpace(e.FullName)))
                return "Please enter a name for each e-mail address.";
            return null;
        }

        /// <summary>
        /// MailAddress also takes "Name &lt;a@b.c&gt;"; only a bare address is accepted here.
        /// </summary>
        internal static bool IsValidEmail(string email)
        {
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
        }
    }
}
