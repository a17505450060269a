using System.Data;
using Newtonsoft.Json;

namespace Ralvovo.Core
{
    public static class JsonTableHelper
    {
        /// <summary>
        /// The table as a JSON array of row objects.
        /// </summary>
        public static string ToJson(DataTable table) => JsonConvert.SerializeObject(table);
    }
}
