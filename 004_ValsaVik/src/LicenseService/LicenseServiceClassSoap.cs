namespace ValsaVik.LicenseService {
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.ssware.com/", ConfigurationName="LicenseService.LicenseServiceClassSoap")]
    public interface LicenseServiceClassSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/DeactivateLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DeactivateLicense(string licenseCode, string settingsFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/Settings", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Settings();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/SpeedTest", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool SpeedTest(string data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/AddLicensesToDatabase", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string AddLicensesToDatabase(string licenseCodes, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/SendUsageReport", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string SendUsageReport(string usageData, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/IsLicenseDisabled", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string IsLicenseDisabled(string licenseCode, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/ValidateSerial", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ValidateSerial(string serial, string machineCodeString, string userData, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/Activate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Activate(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/Deactivate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string Deactivate(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/ActivateRegisterFloatingLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ActivateRegisterFloatingLicense(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/ActivateDeregisterFloatingLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void ActivateDeregisterFloatingLicense(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/GetLicenseFromProfile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetLicenseFromProfile(string profileName, string userData, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/GetSerialFromProfile", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetSerialFromProfile(string profileName, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/RenewLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string RenewLicense(string licenseCode, string userData, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/UpdateLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string UpdateLicense(string licenseCode, string userData, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/NotifyValidated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string NotifyValidated(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/PingLicenseService", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string PingLicenseService(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/EnableLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string EnableLicense(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/DisableLicense", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DisableLicense(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/GetServerTime", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetServerTime(string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/GetCurrentActivationCount", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetCurrentActivationCount(string licenseCode, string machineCodeString, string settingsFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.ssware.com/IsMachineActivated", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string IsMachineActivated(string licenseCode, string machineCodeString, string settingsFilePath);
    }
}
