using System.Collections;
using System.Text.Json;

namespace Norvivia.MiniJSON{
	/// <summary>
	/// Decodes JSON to Hashtable, ArrayList, string, double, bool or null, and encodes them back;
	/// text that is not JSON decodes to null.
	/// </summary>
	public class MiniJSON {
		public static object jsonDecode( string json ) {
			try {
				using( JsonDocument doc = JsonDocument.Parse( json ) )
					return toObject( doc.RootElement );
			}
			catch( JsonException ) {
				return null;
			}
		}

		public static string jsonEncode( object json ) {
			return JsonSerializer.Serialize( json );
		}

		static object toObject( JsonElement e ) {
			switch( e.ValueKind ) {
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach( JsonProperty p in e.EnumerateObject() )
					table[p.Name] = toObject( p.Value );
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach( JsonElement item in e.EnumerateArray() )
					list.Add( toObject( item ) );
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
			}
		}
	}
}
