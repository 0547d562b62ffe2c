// Stand-in for the JSON classes of the notification plugin, not the plugin itself: nodes that
// JsonUtils builds, each giving its JSON text.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UTNotifications
{
	public abstract class JSONNode
	{
		public abstract void Add (string key, JSONNode item);

		public void Add (JSONNode item)
		{
			Add (null, item);
		}

		public static implicit operator JSONNode (string value)
		{
			return new JSONData (value);
		}

		internal static string Quote (string value)
		{
			if (value == null) {
				return "null";
			}
			var json = new StringBuilder ("\"");
			foreach (char c in value) {
				switch (c) {
				case '"': json.Append ("\\\""); break;
				case '\\': json.Append ("\\\\"); break;
				case '\n': json.Append ("\\n"); break;
				case '\r': json.Append ("\\r"); break;
				case '\t': json.Append ("\\t"); break;
				default:
					json.Append (c < ' ' ? "\\u" + ((int)c).ToString ("x4") : c.ToString ());
					break;
				}
			}
			return json.Append ('"').ToString ();
		}
	}

	public class JSONData : JSONNode
	{
		string value;

		public JSONData (string value)
		{
			this.value = value;
		}

		public override void Add (string key, JSONNode item)
		{
		}

		public override string ToString ()
		{
			return Quote (value);
		}
	}

	public class JSONArray : JSONNode
	{
		List<JSONNode> items = new List<JSONNode> ();

		public override void Add (string key, JSONNode item)
		{
			items.Add (item);
		}

		public override string ToString ()
		{
			return "[" + string.Join (",", items.Select (i => i.ToString ())) + "]";
		}
	}

	public class JSONClass : JSONNode
	{
		List<KeyValuePair<string, JSONNode>> members = new List<KeyValuePair<string, JSONNode>> ();

		/// <summary>
		/// Items added with no key all share the null key, so each one replaces the one before;
		/// SimpleJSON's class node keeps each of them under a generated key.
		/// </summary>
		public override void Add (string key, JSONNode item)
		{
			members.RemoveAll (m => m.Key == key);
			members.Add (new KeyValuePair<string, JSONNode> (key, item));
		}

		public override string ToString ()
		{
			return "{" + string.Join (",", members.Select (m => Quote (m.Key) + ":" + m.Value)) + "}";
		}
	}
}
