// A plain stand-in for the Unity engine, which is not rebuilt: only the members that this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour
	{
		// Runs the coroutine to its end at once.
		public void StartCoroutine(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
			}
		}

		// No scenes are loaded here, so there is nothing to keep alive.
		public static void DontDestroyOnLoad(object target)
		{
		}
	}

	public class GameObject
	{
		public GameObject(string name)
		{
		}

		// Makes the component and calls its Awake before returning it, as the engine does.
		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic);
			awake?.Invoke(component, null);
			return component;
		}
	}

	public class WWW
	{
		private static HttpClient m_Client = new HttpClient();

		public string text = "";
		public string error = null;

		// Makes the request at once: POST when postData is given, else GET.
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
				}
				foreach (KeyValuePair<string, string> header in headers)
				{
					// The Content-* headers go on the content.
					if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
					{
						request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
				}
				HttpResponseMessage response = m_Client.Send(request);
				text = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
				{
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public static string EscapeURL(string text)
		{
			return WebUtility.UrlEncode(text);
		}
	}

	public class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
