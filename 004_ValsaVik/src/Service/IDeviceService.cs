/*
 * Duplex WCF contract: a device client calls in to connect, log in, print, fetch settings and
 * files, share and run commands, and the service pushes image, settings and start/stop
 * notifications back through the callback contract, which needs a duplex-capable binding.
 */
namespace ValsaVik.Service
{
    using ValsaVik.SocialNetworking;
    using System.ServiceModel;


    [ServiceContract(CallbackContract = typeof(IDeviceServiceCallback))]
    public interface IDeviceService
    {
        /// <summary>
        /// Here and on Login, Print and ShareRequest, declared faults reach the client as
        /// FaultException of DeviceServiceFault; the other operations surface only untyped faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(DeviceServiceFault))]
        void Connect();

        /// <summary>
        /// One-way, so the client does not wait for a reply, and WCF allows no fault contract on
        /// it.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Disconnect();

        [OperationContract]
        bool KeepAlive(bool loggedIn);

        [OperationContract]
        [FaultContract(typeof(DeviceServiceFault))]
        void Login(string password, bool kioskMode);

        [OperationContract]
        [FaultContract(typeof(DeviceServiceFault))]
        void Print(string imageName);

        [OperationContract]
        bool IsStarted();

        [OperationContract]
        void GetNewFiles(string[] existingFiles);

        [OperationContract]
        void DataCapture(UserData userData);

        [OperationContract]
        DeviceServiceSettings GetSettings();

        [OperationContract]
        byte[] GetEventFile(string eventFile);

        [OperationContract]
        [FaultContract(typeof(DeviceServiceFault))]
        void ShareRequest(ShareRequest shareRequest);

        [OperationContract]
        string GetFileUrl(string file);

        [OperationContract]
        string Execute(string commands);
    }

    /// <summary>
    /// All callbacks are one-way, so the service never waits on the client to handle them.
    /// </summary>
    public interface IDeviceServiceCallback
    {
        [OperationContract(IsOneWay = true)]
        void ImageAdded(string name, byte[] image);

        [OperationContract(IsOneWay = true)]
        void ImageRemoved(string name);

        [OperationContract(IsOneWay = true)]
        void SettingsUpdated(DeviceServiceSettings settings);

        [OperationContract(IsOneWay = true)]
        void ServiceStarted();

        [OperationContract(IsOneWay = true)]
        void ServiceStopped();

        [OperationContract(IsOneWay = true)]
        void ExecuteCallback(string commands);
    }
}
