/*
 * Extension methods that encode to JSON and decode JSON text. The decoders use "as", so they
 * return null instead of throwing when the top-level value is not the requested type.
 */
using System.Collections;
using System.Collections.Generic;
using Norvivia.MiniJSON;

namespace Norvivia.MiniJSON{
	public static class MiniJsonExtensions {
	    public static string toJson( this Hashtable obj ) {
	        return Norvivia.MiniJSON.MiniJSON.jsonEncode( obj );
	    }
	    public static string toJson( this Dictionary<string,string> obj ) {
	        return Norvivia.MiniJSON.MiniJSON.jsonEncode( obj );
	    }
	    public static ArrayList arrayListFromJson( this string json ) {
	        return Norvivia.MiniJSON.MiniJSON.jsonDecode( json ) as ArrayList;
	    }
	    public static Hashtable hashtableFromJson( this string json ) {
			return Norvivia.MiniJSON.MiniJSON.jsonDecode( json ) as Hashtable;
	    }
	}
}
