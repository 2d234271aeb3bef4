/*
 * Integration tests that drive the NetworkManager singleton against a server on localhost port
 * 1337 and check the code and text it hands back. The constructor sets the base URL before each
 * test. Keep is the callback and stores both values in fields, which the asserts read right after
 * each call, so they rely on the callback having run by then.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Xunit;

public class NetworkManagerTests
{
	private static string m_Url = "http://localhost:1337";
	private int m_Code;
	private string m_Result;

	public NetworkManagerTests()
	{
		NetworkManager.Instance.MAIN_URL = m_Url;
	}

	private void Keep(int responseCode, string result)
	{
		m_Code = responseCode;
		m_Result = result;
	}

	[Fact]
	public void QueryFindsOnlyTheObjectWhoseFieldEqualsTheValue()
	{
		string suffix = Guid.NewGuid().ToString();
		// The quote and backslash check that the value survives escaping into the query, and the
		// fresh Guid suffix stops objects from earlier runs from matching.
		string name = "O\"Brien\\" + suffix;
		NetworkManager.Instance.POST(m_Url + "/1/classes/GameScore", new Dictionary<string, string> { { "playerName", name } }, Keep);
		// This second object shares the suffix but not the name, so Assert.Single shows that the
		// query filters on the value.
		NetworkManager.Instance.POST(m_Url + "/1/classes/GameScore", new Dictionary<string, string> { { "playerName", "Other" + suffix } }, Keep);
		NetworkManager.Instance.DoGetDataFromServer("GameScore", "playerName", name, Keep);
		Assert.Equal(NetworkManager.RESPONSECODE_NETWORK_SUCCESS, m_Code);
		JsonArray results = JsonNode.Parse(m_Result).AsArray();
		Assert.Single(results);
		Assert.Equal(name, (string)results[0]["playerName"]);
	}

	[Fact]
	public void PostToCloudFunctionGivesItsResult()
	{
		NetworkManager.Instance.POST(m_Url + "/1/functions/echo", new Dictionary<string, string> { { "level", "3" } }, Keep);
		Assert.Equal(NetworkManager.RESPONSECODE_NETWORK_SUCCESS, m_Code);
		Assert.Equal("{\"level\":\"3\",\"Data\":0}", m_Result);
	}

	[Fact]
	public void FailedRequestReportsErrorText()
	{
		NetworkManager.Instance.DoGetDataFromServer("", "playerName", "x", Keep);
		Assert.Equal(NetworkManager.RESPONSECODE_NETWORK_ERROR, m_Code);
		Assert.Equal("404 Not Found", m_Result);
	}
}
