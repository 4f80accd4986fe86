/*
 * WCF data contract for a fault whose only member is the UserMessage text.
 */
namespace ValsaVik.Service
{
    using System.Runtime.Serialization;

    [DataContract]
    public class DeviceServiceFault
    {
        public DeviceServiceFault()
        {
        }

        public DeviceServiceFault(string userMessage)
        {
            UserMessage = userMessage;
        }

        [DataMember]
        public string UserMessage { get; set; }
    }
}
