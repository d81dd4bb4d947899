using System.Collections;

/// <summary>
/// Reads the server's replies: the JSON object into a table of its top-level keys, and the result
/// code ("connection_result") that says how the request went.
/// </summary>
public class ConnectionManager
{
	/// <summary>
	/// Each top-level key of the reply with its value as a JSONObject; null when the reply is not an
	/// object.
	/// </summary>
	public static Hashtable SaveJsonDecoder(string text)
	{
		JSONObject json = new JSONObject(text);
		if (json.type != JSONObject.Type.OBJECT) {
			return null;
		}
		Hashtable table = new Hashtable();
		for (int i = 0; i < json.keys.Count; i++) {
			table[json.keys[i]] = json.list[i];
		}
		return table;
	}

	/// <summary>
	/// Sets the result of the connection being sent (the front of LayerConnection's queue) from the
	/// reply's result code (HttpConnection.E_CONNECTION_SERVER_RESULT) and hands a successful reply to
	/// the script. True when the script read it, so its callback may run. Code 4 (a retry is enough)
	/// and a reply the script cannot read are ERROR_NORMAL.
	/// </summary>
	public static bool ckeckServerResult(HttpConnectionScriptBase script)
	{
		Hashtable table = script.getReceiveHashTable();
		HttpConnection.E_CONNECTION_RESULT result = HttpConnection.E_CONNECTION_RESULT.ERROR_NORMAL;
		switch (int.Parse(((JSONObject)table["connection_result"]).str)) {
		case 1:	// CONNECTION_SERVER_RESULT_SUCCESS
			if (script.reciveResultData(table)) {
				result = HttpConnection.E_CONNECTION_RESULT.SUCCESS;
			}
			break;
		case 2:	// CONNECTION_SERVER_RESULT_ERROR_SESSION
			result = HttpConnection.E_CONNECTION_RESULT.ERROR_SESSION;
			break;
		case 3:	// CONNECTION_SERVER_RESULT_ERROR_MAINTENANCE
			result = HttpConnection.E_CONNECTION_RESULT.ERROR_MAINTENANCE;
			break;
		case 5:	// CONNECTION_SERVER_RESULT_ERROR_CRITICAL
			result = HttpConnection.E_CONNECTION_RESULT.ERROR_GOTO_TITLE;
			break;
		case 6:	// CONNECTION_SERVER_RESULT_ERROR_ANOTHER_USER
			result = HttpConnection.E_CONNECTION_RESULT.ERROR_ANOTHER_USER;
			break;
		}
		LayerConnection.connectionGetTop().setConnectionResult(result);
		return result == HttpConnection.E_CONNECTION_RESULT.SUCCESS;
	}
}
