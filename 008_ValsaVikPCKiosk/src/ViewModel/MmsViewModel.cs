using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// One phone number row of the text message dialog.
    /// </summary>
    public class PhoneEntry
    {
        public string Number { get; set; } = string.Empty;
    }

    /// <summary>
    /// The text message dialog: one or more phone numbers. A number typed without "+" gets the
    /// country code, which starts as the event's default.
    /// </summary>
    public class MmsViewModel : DialogViewModel
    {
        private string countryCode;
        private Command addCommand = null;

        public MmsViewModel()
        {
            Entries = new ObservableCollection<PhoneEntry> { new PhoneEntry() };
            countryCode = ServiceProvider.Settings.MmsSharing.CountryDefault ?? string.Empty;
        }

        public ObservableCollection<PhoneEntry> Entries { get; private set; }

        public string CountryCode
        {
            get
            {
                return countryCode;
            }
            set
            {
                countryCode = value;
                OnPropertyChanged("CountryCode");
            }
        }

        public Command AddCommand
        {
            get
            {
                if (addCommand == null)
                    addCommand = new Command((p) => Entries.Add(new PhoneEntry()));
                return addCommand;
            }
        }

        /// <summary>
        /// The filled rows in international form: "+" and digits only.
        /// </summary>
        public string[] Numbers
        {
            get
            {
                return Entries.Where(e => !string.IsNullOrWhiteSpace(e.Number)).Select(e => Normalize(e.Number)).ToArray();
            }
        }

        private string Normalize(string number)
        {
            string digits = Digits(number);
            if (number.Trim().StartsWith("+"))
                return "+" + digits;
            return "+" + Digits(CountryCode) + digits;
        }

        /// <summary>
        /// Drops spaces, dashes, brackets and anything else that is not a digit.
        /// </summary>
        private static string Digits(string value)
        {
            var sb = new StringBuilder();
            foreach (char c in value ?? string.Empty)
                if (char.IsDigit(c))
                    sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// E.164 allows at most 15 digits with the country code; fewer than 7 is no phone number.
        /// </summary>
        protected override bool Validate()
        {
            var numbers = Numbers;
            string error = null;
            if (numbers.Length == 0)
                error = "Please enter a phone number.";
            else if (numbers.Any(n => n.Length - 1 < 7 || n.Length - 1 > 15))
                error = "Please check the phone numbers.";
            Error = error ?? string.Empty;
            return error == null;
        }
    }
}
