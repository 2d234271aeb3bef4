// Puts the manager on a GameObject, as a scene would; args: URL query CLASS KEY VALUE | URL get PATH | URL post PATH [KEY=VALUE ...]
using System;
using System.Collections.Generic;
using UnityEngine;

public class Program
{
	static void Print(int responseCode, string result)
	{
		Console.WriteLine(responseCode + " " + result);
	}

	public static void Main(string[] args)
	{
		NetworkManager manager = new GameObject("NetworkManager").AddComponent<NetworkManager>();
		manager.MAIN_URL = args[0];
		if (args[1] == "query")
		{
			manager.DoGetDataFromServer(args[2], args[3], args[4], Print);
		}
		else if (args[1] == "get")
		{
			manager.GET(args[0] + args[2], Print);
		}
		else if (args[1] == "post")
		{
			Dictionary<string, string> data = new Dictionary<string, string>();
			for (int i = 3; i < args.Length; i++)
			{
				int split = args[i].IndexOf('=');
				data.Add(args[i].Substring(0, split), args[i].Substring(split + 1));
			}
			manager.POST(args[0] + args[2], data, Print);
		}
	}
}
