// Stand-in for the JSON plugin: hands on to Newtonsoft.Json. Decoding gives ArrayList, Hashtable,
// double, string, bool and null.
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSON {
    public static string JsonEncode(object json) {
        return JsonConvert.SerializeObject(json);
    }

    public static object JsonDecode(string json) {
        return Decode(JToken.Parse(json));
    }

    static object Decode(JToken token) {
        switch(token.Type) {
            case JTokenType.Array:
                ArrayList list = new ArrayList();
                foreach(JToken item in token) {
                    list.Add(Decode(item));
                }
                return list;
            case JTokenType.Object:
                Hashtable table = new Hashtable();
                foreach(JProperty property in token) {
                    table[property.Name] = Decode(property.Value);
                }
                return table;
            case JTokenType.Integer:
            case JTokenType.Float:
                return token.Value<double>();
            default:
                return ((JValue) token).Value;
        }
    }
}
