/// <summary>
/// What the winners-circle screen shows of the winning player horse and its race.
/// </summary>
public class WinnersCircleDataCommon
{
	public int raceID;
	public string raceName;
	public int raceRank;
	public string horseName;
	public int sex;
	public int age;
	public int raceTotalCount;
	public int winCount;
	public int money;
	public string ownerName;
	public int jockeyID;
	public string jockeyName;
}
