// Stand-in for LogicNP CryptoLicensing's CryptoLicense (the library is not served): the members
// ValsaVik calls. No licence server or signing key is available, so every licence is refused:
// Load() finds no valid licence and a licence code never validates. Nothing here grants a feature.
using System;

namespace LogicNP.CryptoLicensing
{
    /// <summary>
    /// Where a loaded licence code is kept.
    /// </summary>
    public enum LicenseStorageMode
    {
        None,
        ToRegistry,
        ToFile
    }

    /// <summary>
    /// The result of validating a licence code.
    /// </summary>
    public enum LicenseStatus
    {
        NotValidated,
        Valid,
        InValid
    }

    /// <summary>
    /// The feature flags a licence code can carry.
    /// </summary>
    public enum LicenseFeatures
    {
        Feature1 = 1,
        Feature2,
        Feature3,
        Feature4,
        Feature5,
        Feature6,
        Feature7,
        Feature8,
        Feature9,
        Feature10
    }

    /// <summary>
    /// A licence checked with a validation key. This stand-in has no way to verify a code, so
    /// every code is invalid and a refused licence carries no features, activations or dates.
    /// </summary>
    public class CryptoLicense
    {
        private string licenseCode = string.Empty;

        public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
        {
            StorageMode = storageMode;
            ValidationKey = validationKey ?? string.Empty;
            Status = LicenseStatus.NotValidated;
        }

        public LicenseStorageMode StorageMode { get; set; }

        public string ValidationKey { get; private set; }

        public string LicenseServiceURL { get; set; }

        /// <summary>
        /// Setting a code validates it; without a way to check it, the code is refused.
        /// </summary>
        public string LicenseCode
        {
            get { return licenseCode; }
            set
            {
                licenseCode = value ?? string.Empty;
                Status = LicenseStatus.InValid;
            }
        }

        public LicenseStatus Status { get; private set; }

        /// <summary>
        /// Loads and validates the stored licence. No licence is ever valid, so this is false.
        /// </summary>
        public bool Load()
        {
            Status = LicenseStatus.InValid;
            return false;
        }

        /// <summary>
        /// Only a valid licence is stored; a refused one is not, so this is false.
        /// </summary>
        public bool Save()
        {
            return Status == LicenseStatus.Valid;
        }

        public bool HasFeatures
        {
            get { return Status == LicenseStatus.Valid; }
        }

        public bool IsFeaturePresent(LicenseFeatures feature, bool checkValidity)
        {
            return Status == LicenseStatus.Valid;
        }

        public int GetCurrentActivationCount()
        {
            return 0;
        }

        public int ID
        {
            get { return 0; }
        }

        public string UserData
        {
            get { return string.Empty; }
        }

        public DateTime DateGenerated
        {
            get { return DateTime.MinValue; }
        }

        public DateTime DateExpires
        {
            get { return DateTime.MinValue; }
        }
    }
}
