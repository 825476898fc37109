// Stands in for MiniJSON, the JSON helper the game calls: hands on to System.Text.Json.
// JsonDecode gives Hashtable (objects), ArrayList (arrays), double, string, bool or null; "" or invalid text gives null.
using System.Collections;
using System.Text.Json;

public static class MiniJSON
{
	public static string JsonEncode(object json)
	{
		return JsonSerializer.Serialize(json);
	}

	public static object JsonDecode(string json)
	{
		if(string.IsNullOrEmpty(json))
			return null;
		try
		{
			using(JsonDocument doc = JsonDocument.Parse(json))
				return ToObject(doc.RootElement);
		}
		catch(JsonException)
		{
			return null;
		}
	}

	static object ToObject(JsonElement e)
	{
		switch(e.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach(JsonProperty p in e.EnumerateObject())
				table[p.Name] = ToObject(p.Value);
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach(JsonElement item in e.EnumerateArray())
				list.Add(ToObject(item));
			return list;
		case JsonValueKind.Number: return e.GetDouble();
		case JsonValueKind.String: return e.GetString();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
