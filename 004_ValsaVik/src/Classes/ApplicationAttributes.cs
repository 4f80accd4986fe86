/*
 * Reads the product name and version from the assembly that holds this class, anew on every
 * property read.
 */
using System.Reflection;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The program's product name and version, read from its assembly attributes.
    /// </summary>
    public static class ApplicationAttributes
    {
        public static string AssemblyProduct
        {
            get
            {
                var attribute = (AssemblyProductAttribute)System.Attribute.GetCustomAttribute(typeof(ApplicationAttributes).Assembly, typeof(AssemblyProductAttribute));
                // An assembly without the product attribute gives the empty string instead of
                // null.
                return attribute != null ? attribute.Product : string.Empty;
            }
        }

        public static string AssemblyVersion
        {
            get { return typeof(ApplicationAttributes).Assembly.GetName().Version.ToString(); }
        }
    }
}
