/*
 * Appends text child elements to an XmlElement by name. Reads them back by name, parsed into bool,
 * int or DateTime with a default from the caller.
 */
using System;
using System.Xml;

namespace ValsaVik.Common.Helpers
{
    public static class XmlElementExtensions
    {
        public static XmlElement AppendChild(this XmlElement xmlElement, string elementName, string elementValue)
        {
            // Created from the owner document, so the child can be appended without importing.
            XmlElement test = xmlElement.OwnerDocument.CreateElement(elementName);
            test.InnerText = elementValue;
            xmlElement.AppendChild(test);
            return test;
        }

        public static string GetValue(this XmlElement xmlElement, string elementName)
        {
            // Finds the first child element with that name. An absent child reads as an empty
            // string, which every typed getter fails to parse and so replaces with its default.
            if (xmlElement[elementName] != null)
                return xmlElement[elementName].InnerText;
            return String.Empty;
        }

        public static bool GetBoolValue(this XmlElement xmlElement, string elementName, bool defaultValue)
        {
            bool result = defaultValue;
            string value = GetValue(xmlElement, elementName);
            if (!Boolean.TryParse(value, out result))
                result = defaultValue;
            return result;
        }

        public static int GetIntValue(this XmlElement xmlElement, string elementName, int defaultValue)
        {
            int result = defaultValue;
            string value = GetValue(xmlElement, elementName);
            if (!int.TryParse(value, out result))
                result = defaultValue;
            return result;
        }

        public static DateTime GetDateTimeValue(this XmlElement xmlElement, string elementName, DateTime defaultValue)
        {
            DateTime result = defaultValue;
            string value = GetValue(xmlElement, elementName);
            // Parsing follows the current culture, so the same text can yield different values on
            // machines with different regional settings.
            if (!DateTime.TryParse(value, out result))
                result = defaultValue;
            return result;
        }
    }
}
