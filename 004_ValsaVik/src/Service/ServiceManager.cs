/*
 * Starts the WCF host for the device service over net.tcp on this machine's host name and the
 * configured port, and adds UDP discovery so clients on the network can find it. The DeviceService
 * object created here is the one instance every client talks to, and it stays reachable through
 * the DeviceService property.
 */
using ValsaVik.Classes;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Discovery;

namespace ValsaVik.Service
{
    internal static class ServiceManager
    {
        private static ServiceHost deviceServiceHost;

        public static DeviceService DeviceService { get; private set; }

        public static void StartDeviceService()
        {

            DeviceService = new DeviceService();
            string address = String.Format("net.tcp://{0}:{1}/ValsaVik/1.0", System.Net.Dns.GetHostName(), Properties.Settings.Default.ServicePort);
            // Hosting an instance rather than a type means all clients share this one
            // DeviceService.
            deviceServiceHost = new ServiceHost(DeviceService, new Uri(address));
            
            // 104857600 is 100 × 1024 × 1024 bytes, so buffered messages up to 100 MiB, such as
            // images, are accepted.
            var binding = new NetTcpBinding(SecurityMode.None)
            {
                TransferMode = TransferMode.Buffered,
                MaxReceivedMessageSize = 104857600,
                MaxBufferSize = 104857600
            };
            binding.ReaderQuotas.MaxDepth = 104857600;
            binding.ReaderQuotas.MaxStringContentLength = 104857600;
            binding.ReaderQuotas.MaxArrayLength = 104857600;
            binding.ReaderQuotas.MaxBytesPerRead = 104857600;
            binding.ReaderQuotas.MaxNameTableCharCount = 104857600;
            deviceServiceHost.AddServiceEndpoint(typeof(IDeviceService), binding, "DeviceService");
            deviceServiceHost.Description.Behaviors.Add(new ServiceDiscoveryBehavior());
            // UDP discovery endpoint that answers clients looking for the service on the local
            // network.
            deviceServiceHost.AddServiceEndpoint(new UdpDiscoveryEndpoint());
            deviceServiceHost.Open();
        }
    }
}
