// Stand-in for MiniJSON (the JSON decoder the game uses): jsonDecode turns JSON into Hashtable (objects), ArrayList
// (arrays), string, double (every number), bool or null, and returns null for broken JSON; System.Text.Json parses.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			// Over 64 levels of nesting gives null here, unlike MiniJSON.
			using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
		}
		catch (JsonException) { return null; }
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				var table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				var list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
