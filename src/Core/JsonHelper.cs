using System.Data;
using Newtonsoft.Json;

namespace Ralvovo.Core
{
    /// <summary>
    /// JSON text to and from objects (Newtonsoft, names as written).
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// The rows of the table as JSON objects joined by commas, without the enclosing [ ]: the caller adds them.
        /// </summary>
        public static string DateTableToJsonStr(DataTable table)
        {
            if (table == null || table.Rows.Count == 0) return "";
            string array = JsonConvert.SerializeObject(table);
            return array.Substring(1, array.Length - 2);
        }

        /// <summary>
        /// Reads the JSON text as a T; throws when the text is not JSON of that shape.
        /// </summary>
        public static T JSONToObject<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}
