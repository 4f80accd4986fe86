namespace ValsaVik.LicenseService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LicenseServiceClassSoapClient : System.ServiceModel.ClientBase<ValsaVik.LicenseService.LicenseServiceClassSoap>, ValsaVik.LicenseService.LicenseServiceClassSoap {
        
        public LicenseServiceClassSoapClient() {
        }
        
        public LicenseServiceClassSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseServiceClassSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseServiceClassSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseServiceClassSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool DeactivateLicense(string licenseCode, string settingsFile) {
            return base.Channel.DeactivateLicense(licenseCode, settingsFile);
        }
        
        public string Settings() {
            return base.Channel.Settings();
        }
        
        public bool SpeedTest(string data) {
            return base.Channel.SpeedTest(data);
        }
        
        public string AddLicensesToDatabase(string licenseCodes, string settingsFilePath) {
            return base.Channel.AddLicensesToDatabase(licenseCodes, settingsFilePath);
        }
        
        public string SendUsageReport(string usageData, string settingsFilePath) {
            return base.Channel.SendUsageReport(usageData, settingsFilePath);
        }
        
        public string IsLicenseDisabled(string licenseCode, string settingsFilePath) {
            return base.Channel.IsLicenseDisabled(licenseCode, settingsFilePath);
        }
        
        public string ValidateSerial(string serial, string machineCodeString, string userData, string settingsFilePath) {
            return base.Channel.ValidateSerial(serial, machineCodeString, userData, settingsFilePath);
        }
        
        public string Activate(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.Activate(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string Deactivate(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.Deactivate(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string ActivateRegisterFloatingLicense(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.ActivateRegisterFloatingLicense(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public void ActivateDeregisterFloatingLicense(string licenseCode, string machineCodeString, string settingsFilePath) {
            base.Channel.ActivateDeregisterFloatingLicense(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string GetLicenseFromProfile(string profileName, string userData, string machineCodeString, string settingsFilePath) {
            return base.Channel.GetLicenseFromProfile(profileName, userData, machineCodeString, settingsFilePath);
        }

		public string GetSerialFromProfile(string profileName, string settingsFilePath) {
			return base.Channel.GetSerialFromProfile(profileName, settingsFilePath);
		}

		public string RenewLicense(string licenseCode, string userData, string machineCodeString, string settingsFilePath) {
            return base.Channel.RenewLicense(licenseCode, userData, machineCodeString, settingsFilePath);
        }
        
        public string UpdateLicense(string licenseCode, string userData, string machineCodeString, string settingsFilePath) {
            return base.Channel.UpdateLicense(licenseCode, userData, machineCodeString, settingsFilePath);
        }
        
        public string NotifyValidated(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.NotifyValidated(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string PingLicenseService(string settingsFilePath) {
            return base.Channel.PingLicenseService(settingsFilePath);
        }
        
        public string EnableLicense(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.EnableLicense(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string DisableLicense(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.DisableLicense(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string GetServerTime(string settingsFilePath) {
            return base.Channel.GetServerTime(settingsFilePath);
        }
        
        public string GetCurrentActivationCount(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.GetCurrentActivationCount(licenseCode, machineCodeString, settingsFilePath);
        }
        
        public string IsMachineActivated(string licenseCode, string machineCodeString, string settingsFilePath) {
            return base.Channel.IsMachineActivated(licenseCode, machineCodeString, settingsFilePath);
        }
    }
}
