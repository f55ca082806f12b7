// Stand-in for Prime31's JSON helpers: hashtableFromJson parses with System.Text.Json; objects become
// Hashtable, arrays ArrayList, strings string, numbers double, true/false bool; bad JSON gives null.
using System.Collections;
using System.Text.Json;

public static class MiniJsonExtensions
{
	public static Hashtable hashtableFromJson(this string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json)) return Value(doc.RootElement) as Hashtable;
		}
		catch (JsonException) { return null; }
	}

	static object Value(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable h = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) h[p.Name] = Value(p.Value);
				return h;
			case JsonValueKind.Array:
				ArrayList a = new ArrayList();
				foreach (JsonElement x in e.EnumerateArray()) a.Add(Value(x));
				return a;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
