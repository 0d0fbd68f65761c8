// Stand-in for Unity: WWW runs real HTTP in the background (GET, or POST of a WWWForm's fields).
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal Dictionary<string, string> fields = new Dictionary<string, string>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
	}

	public class Texture2D : Object { }

	public class WWW
	{
		static HttpClient client = new HttpClient();
		public static int busy;
		volatile bool done;

		public WWW(string url, WWWForm form = null)
		{
			System.Threading.Interlocked.Increment(ref busy);
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await r.Content.ReadAsStringAsync();
					if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
				catch (System.Exception e) { error = e.Message; }
				done = true;
				System.Threading.Interlocked.Decrement(ref busy);
			});
		}

		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1 : 0; } }
		public float uploadProgress { get { return done ? 1 : 0; } }
		public string error { get; private set; }
		public string text { get; private set; }
		/// <summary>
		/// texture is always null in this stub, whereas Unity decodes the downloaded image into a
		/// Texture2D.
		/// </summary>
		public Texture2D texture { get { return null; } }
	}
}
