// Stand-in for System.Web.Script.Serialization.JavaScriptSerializer (System.Web.Extensions, .NET Framework only).
// Only the member this project calls; the work is handed on to Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace System.Web.Script.Serialization
{
    /// <summary>
    /// JSON (de)serializer: property names are matched without regard to case, as the original did
    /// </summary>
    public class JavaScriptSerializer
    {
        /// <summary>
        /// To read an object from a JSON text
        /// </summary>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <param name="input">The JSON text</param>
        /// <returns>The object</returns>
        public T Deserialize<T>(string input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            return JsonConvert.DeserializeObject<T>(input);
        }
    }
}
