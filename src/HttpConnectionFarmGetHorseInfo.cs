/// <summary>
/// A horse's information. RACE_JOIN_FLAG is the horse's race_join_flg: 1 once it has run this
/// month, so POSSIBLE (0) means it may still enter a race.
/// </summary>
public class HttpConnectionFarmGetHorseInfo : HttpConnectionScriptBase
{
	public enum RACE_JOIN_FLAG
	{
		POSSIBLE,
	}
}
