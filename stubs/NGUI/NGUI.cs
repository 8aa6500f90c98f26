// Stand-in for the NGUI user-interface library, which can't be had here: widgets hold their text,
// sprite names and colours (no drawing); a button's click sends its message; JSON decoding is
// handed to System.Text.Json.
using System.Collections;
using System.Text.Json;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget { }

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class TweenColor : MonoBehaviour { }

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "";

	/// <summary>A click sends functionName to target (itself when unset) with the button's object, while enabled and active.</summary>
	public void OnClick()
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		(target != null ? target : gameObject).SendMessage(functionName, gameObject);
	}
}

public static class NGUIJson
{
	/// <summary>Arrays become ArrayList, objects Hashtable, numbers double.</summary>
	public static object jsonDecode(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json)) return Convert(doc.RootElement);
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
