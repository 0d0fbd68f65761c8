/*
 * Runs a single Graph API HTTP request through Unity's WWW class and exposes its progress and
 * result. The constructor starts the coroutine on the shared GraphObjectSurrogate, because this
 * class cannot run coroutines itself. Callers poll isDone and then read error, or read text and
 * texture. Passing a form turns the request into a POST.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Norvivia.MiniJSON;
using Norvivia.Exceptions;

public class GraphObject 
{
	/// <summary>
	/// The field is static, so changing it affects every request started afterwards.
	/// </summary>
	public static string graphURL = "https://graph.facebook.com/v2.0/";

	public float progress { get; private set; }

	public float uploadProgress { get; private set; }

	public bool isDone { get; private set; }

	public string error { get; private set; }

	public string text { get; private set; }

	public Texture2D texture { get; private set; }

	/// <summary>
	/// A null path throws before any request is started.
	/// </summary>
	public GraphObject(string graphPath)
	{
		if (graphPath==null) {
			throw new FacebookException("graphPath is null");
		}

		GraphObjectSurrogate.Instance.StartCoroutine(_Graph(graphPath));
	}

	/// <summary>
	/// Path and form are packed as [path, form] to pick the list overload of _Graph, which unpacks
	/// them in that order.
	/// </summary>
	public GraphObject(string graphPath, WWWForm form)
	{
		List<object> param = new List<object>();

		if (graphPath!=null) {
			param.Add(graphPath);
		} else {
			throw new FacebookException("graphPath is null");
		}
		
		if (form!=null) {
			param.Add(form);
		} else {
			throw new FacebookException("form is null");
		}
		
		GraphObjectSurrogate.Instance.StartCoroutine(_Graph(param));
	}

	IEnumerator _Graph(string graphPath) {
		string path = graphURL + graphPath;

		WWW w = new WWW(path);

		while(!w.isDone) {
			progress = w.progress;
			uploadProgress = w.uploadProgress;
			yield return new WaitForEndOfFrame();
		}
		
		// For a GET, text and texture stay null on error; the form overload assigns them whether
		// or not there is an error.
		if(w.error!=null) {
			error = w.error;
		} else {
			error = null;
			text = w.text;
			texture = w.texture;
		}

		// isDone is set last, so a poller sees error and text already assigned.
		isDone = w.isDone;
	}
	
	IEnumerator _Graph(List<object> param) {
		string path = graphURL + (string)param[0];
		WWWForm form = (WWWForm)param[1];

		WWW w = new WWW(path, form);
		
		while(!w.isDone) {
			progress = w.progress;
			uploadProgress = w.uploadProgress;
			yield return new WaitForEndOfFrame();
		}
		
		if(w.error!=null) {
			error = w.error;
		} else {
			error = null;
		}

		text = w.text;
		texture = w.texture;
		
		isDone = w.isDone;
	}
	
}
