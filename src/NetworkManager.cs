/*
 * Sends HTTP requests to a REST backend with Unity's WWW class and reports each outcome through a
 * caller-supplied callback. DoGetDataFromServer builds a class query URL with a one-field filter
 * and hands it to GET. GET and POST attach the id and key headers, then start a coroutine that
 * waits for the request to finish. On success the coroutine parses the JSON reply and passes one
 * field back; on error it passes the error text. One instance is kept across scene loads through
 * Instance and Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class NetworkManager : MonoBehaviour
{
	public static int RESPONSECODE_NETWORK_SUCCESS = 1;
	public static int RESPONSECODE_NETWORK_ERROR = 2;

	/// <summary>
	/// On success, result is the JSON text of one reply field; on error, it is the WWW error
	/// message.
	/// </summary>
	public delegate void OnServerCallback(int responseCode, string result);

	private static NetworkManager m_Instance = null;
	public static NetworkManager Instance
	{
		get
		{
			// Until Awake has run, this puts a new component on a new GameObject.
			if (m_Instance == null)
			{
				m_Instance = new GameObject("NetworkManager").AddComponent<NetworkManager>();
			}
			return m_Instance;
		}
	}

	private string APPLICATION_ID = "YOUR_PARSE_APPLICATION_ID";
	private string REST_API_KEY = "YOUR_PARSE_REST_API_KEY";
	public string MAIN_URL = "https://api.parse.com";
	private string FUNCTION_GET_DATA_FROM_SERVER = "/1/classes/";
	
	void Awake()
	{
		// Whichever component awakens last becomes the stored instance.
		m_Instance = this;
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void DoGetDataFromServer
		( string className
		, string key
		, string value
		, OnServerCallback callback = null
		)
	{
		// For example, className "Score", key "name" and value "Ann" produce MAIN_URL +
		// "/1/classes/Score?&where=" followed by the escaped form of {"name":"Ann"}.
		string url = MAIN_URL + FUNCTION_GET_DATA_FROM_SERVER + className + "?";
		// The filter is built as a one-field JSON equality object and URL-escaped as a whole.
		url += "&where=" + WWW.EscapeURL("{\"" + EscapeJson(key) + "\":\"" + EscapeJson(value) + "\"}");
		GET(url, callback);
	}

	public void GET
		( string url
		, OnServerCallback callback
		)
	{
		Dictionary<string,string> headers = new Dictionary<string, string>();
		headers.Add("X-Parse-Application-Id", APPLICATION_ID);
		headers.Add("X-Parse-REST-API-Key", REST_API_KEY);
		headers.Add("Content-Type", "Application/json");  
		// A null body makes WWW send a GET rather than a POST.
		WWW www = new WWW(url, null, headers);  
		StartCoroutine(WaitFromServerGetData(www, callback)); 
	}

	public void POST
		( string url
		, Dictionary<string, string> data
		, OnServerCallback callback
		)
	{
		UTF8Encoding encoding = new UTF8Encoding();

		string postData = "{";
		if (data != null)
		{
			foreach (KeyValuePair<string, string> entry in data)
			{
				// Every value is sent as a JSON string, and each pair ends with a comma.
				postData = postData + "\"" + EscapeJson(entry.Key) + "\": \"" + EscapeJson(entry.Value) + "\"," ; 
			}
		}
		// Because "Data":0 is always appended, the Substring below always strips a real trailing
		// comma, even when data is null or empty.
		postData += "\"Data\":0," ; 
		postData = postData.Substring(0, postData.Length-1);
		postData += "}";

		Dictionary<string,string> headers = new Dictionary<string, string>();
		headers.Add("X-Parse-Application-Id", APPLICATION_ID);
		headers.Add("X-Parse-REST-API-Key", REST_API_KEY);
		headers.Add("Content-Type", "Application/json");  
		// This is the UTF-8 byte count, which exceeds the character count for non-ASCII text.
		headers.Add("Content-Length", encoding.GetBytes(postData).Length.ToString());
		WWW www = new WWW(url, encoding.GetBytes(postData), headers);  
		StartCoroutine(WaitFromServer(www, callback));  
	}

	// Escapes a backslash and a quote for a JSON string.
	private static string EscapeJson(string text)
	{
		return (text ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"");
	}

	IEnumerator WaitFromServer(WWW www, OnServerCallback callback)
	{
		// Yielding the WWW suspends the coroutine until the response arrives.
		yield return www;
		if (www.error == null)
		{
			if (callback != null)
			{
				SimpleJSON.JSONNode responseJson = SimpleJSON.JSONNode.Parse(www.text);
				callback(NetworkManager.RESPONSECODE_NETWORK_SUCCESS, responseJson["result"].ToString());
			}
		}
		else
		{
			Debug.Log("Error " + www.text.ToString() + " " + www.error.ToString());

			if (callback != null)
				callback(NetworkManager.RESPONSECODE_NETWORK_ERROR, www.error.ToString());
		}    
	}

	IEnumerator WaitFromServerGetData(WWW www, OnServerCallback callback)
	{
		yield return www;
		if (www.error == null)
		{
			if (callback != null)
			{
				SimpleJSON.JSONNode responseJson = SimpleJSON.JSONNode.Parse(www.text);
				// The query reply carries its matches under "results", not "result", which is why
				// this separate coroutine exists.
				callback(NetworkManager.RESPONSECODE_NETWORK_SUCCESS, responseJson["results"].ToString());
			}
		}
		else
		{
			Debug.Log("Error " + www + " " + www.text + " " + www.error.ToString());

			if (callback != null)
				callback(NetworkManager.RESPONSECODE_NETWORK_ERROR, www.error.ToString());
		}    
	}
}
