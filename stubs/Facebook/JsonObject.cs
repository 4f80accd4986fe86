// Stand-in for the Facebook C# SDK's JsonObject and JsonArray (the package is not served): a Graph
// API JSON object as a dictionary that can also be read by position, and a JSON array as a list.
using System.Collections.Generic;
using System.Linq;

namespace Facebook
{
    /// <summary>
    /// A JSON object; its values are JsonObject, JsonArray, string, long, double, bool or null.
    /// </summary>
    public class JsonObject : Dictionary<string, object>
    {
        /// <summary>
        /// The value at the given position, in the order the reply listed them.
        /// </summary>
        public object this[int index]
        {
            get { return Values.ElementAt(index); }
        }
    }

    /// <summary>
    /// A JSON array.
    /// </summary>
    public class JsonArray : List<object>
    {
    }
}
