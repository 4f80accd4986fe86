/*
 * Reads a JObject property as its ToString text, or returns the given default when it is absent.
 */
using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    public static class JObjectExtensions
    {
        public static string GetValue(this JObject jobject, string propertyName, string defaultValue)
        {
            JToken value = jobject.GetValue(propertyName);

            return value != null ? value.ToString() : defaultValue;
        }
    }
}
