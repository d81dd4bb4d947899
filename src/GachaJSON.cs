/// <summary>
/// Field readers for the status JSON the gacha pages hand over; a missing field gives 0 or null.
/// </summary>
public class GachaJSON
{
	public static int getByJsonToInteger(JSONObject json, string fieldname)
	{
		JSONObject field = json.GetField(fieldname);
		if (!field) {
			return 0;
		}
		return (int)field.n;
	}

	public static JSONObject getByJsonToJSONObject(JSONObject json, string fieldname)
	{
		return json.GetField(fieldname);
	}
}
