/*
 * Plain value types describing a Facebook user and an app request.
 */
using UnityEngine;

public struct User
{
	public string fbid;
	public string fb_Name;
	public string fb_firstName;
	public string fb_lastName;
	public bool fb_installed;
	
	public User(string id, string fname, string lname, bool installed) {
		fbid = id;
		// Names are joined with a space, e.g. "Ann" and "Lee" give "Ann Lee"; a null part becomes
		// empty, e.g. null and "Lee" give " Lee".
		fb_Name = fname+" "+lname;
		fb_firstName = fname;
		fb_lastName = lname;
		fb_installed = installed;
	}
	 
};

public struct Request
{
	public object data;
	public string fromID;
	public string senderName;
	public string id;
	
	public Request(object optionalData, string rid, string fromid) {
		id = rid;
		fromID = fromid;
		// senderName is set to empty because a struct constructor must assign every field.
		senderName = string.Empty;
		data = optionalData;
	}

	public Request(object optionalData, string rid, string fromid, string sName) {
		id = rid;
		fromID = fromid;
		senderName = sName;
		data = optionalData;
	}
}
