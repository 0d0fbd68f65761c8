// Stand-in for the Facebook Graph API server, a sign-in and social service not rebuilt: users kept by access token,
// served over HTTP on 127.0.0.1 with a free port.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class GraphApiServer
{
	public class User
	{
		public string id, first_name, last_name;
		public List<User> friends = new List<User>();
		public List<Dictionary<string, object>> apprequests = new List<Dictionary<string, object>>();
		public List<Dictionary<string, string>> feed = new List<Dictionary<string, string>>();
	}

	public Dictionary<string, User> users = new Dictionary<string, User>();
	public string url;
	HttpListener listener = new HttpListener();
	int posts;

	public GraphApiServer()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/v2.0/";
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () => { while (true) Answer(await listener.GetContextAsync()); });
	}

	public User AddUser(string token, string id, string first, string last)
	{
		return users[token] = new User { id = id, first_name = first, last_name = last };
	}

	void Answer(HttpListenerContext c)
	{
		var fields = c.Request.QueryString;
		if (c.Request.HttpMethod == "POST")
			fields = System.Web.HttpUtility.ParseQueryString(new StreamReader(c.Request.InputStream).ReadToEnd());
		string[] path = c.Request.Url.AbsolutePath.Substring("/v2.0/".Length).Split('/');
		string edge = path.Length > 1 ? path[1] : "";
		User u;
		object reply;
		int status = 200;
		if (fields["access_token"] == null || !users.TryGetValue(fields["access_token"], out u))
		{
			status = 400;
			reply = new { error = new { message = "Invalid OAuth access token.", type = "OAuthException", code = 190 } };
		}
		else if (path[0] != "" && path[0] != "me" && path[0] != u.id)
		{
			status = 404;
			reply = new { error = new { message = "Unknown path components: /" + path[0], type = "OAuthException", code = 2500 } };
		}
		else if (edge == "friends")
			reply = new { data = u.friends.Select(f => new { f.id, f.first_name, f.last_name, picture = new { data = new { url = url + f.id + "/picture" } } }) };
		else if (edge == "apprequests")
			reply = new { data = u.apprequests };
		else if (edge == "feed" && c.Request.HttpMethod == "POST")
		{
			u.feed.Add(fields.AllKeys.Where(k => k != "access_token").ToDictionary(k => k, k => fields[k]));
			reply = new { id = u.id + "_" + ++posts };
		}
		else
			reply = new { u.id, name = u.first_name + " " + u.last_name, u.first_name, u.last_name };
		byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
		c.Response.StatusCode = status;
		c.Response.ContentType = "application/json";
		c.Response.OutputStream.Write(body, 0, body.Length);
		c.Response.Close();
	}
}
