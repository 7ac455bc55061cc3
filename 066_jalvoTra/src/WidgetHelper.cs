/*
 * Converts a string-to-string dictionary to and from JSON text with JavaScriptSerializer. A null
 * input gives null in both directions.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace jalvoTra
{
    class WidgetHelper
    {
        public static Dictionary<string, string> Deserialize(string parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            else
            {
                var serializer = new JavaScriptSerializer();
                
                // The text must be a JSON object whose values can be read as strings.
                return serializer.Deserialize<Dictionary<string, string>>(parameter);
            }
        }

        public static string Serialize(Dictionary<string, string> parameter)
        {
            if (parameter == null)
            {
                return null;
            }
            else
            {
                var serializer = new JavaScriptSerializer();

                return serializer.Serialize(parameter);
            }
        }
    }
}
