/*
 * Converts an object to an XML string and back with XmlSerializer. Serializing uses the runtime
 * type of the object; deserializing uses the type the caller passes.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ValsaVik.Common.Helpers
{
    public static class XmlSerializationHelper
    {
        public static string XmlSerializeToString(object objectInstance)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            var serializer = new XmlSerializer(objectInstance.GetType());
            StringBuilder sb = new StringBuilder();
            // A StringWriter reports UTF-16, so the XML declaration names that encoding whatever
            // encoding the string is later saved in.
            using (StringWriter textWriter = new StringWriter(sb))
            {
                serializer.Serialize(textWriter, objectInstance, ns);
            }
            return sb.ToString();
        }

        public static object XmlDeserializeFromString(string objectData, System.Type type)
        {
            var serializer = new XmlSerializer(type);
            object result;

            using (StringReader reader = new StringReader(objectData))
            {
                result = serializer.Deserialize(reader);
            }

            return result;
        }
    }
}
