/// <summary>
/// The cookies the server sets, kept by kind: the ladies' pages, the owner (player) and the others.
/// </summary>
public class Personalize
{
	private static Personalize _Instance = new Personalize();

	public string ladyCookie = string.Empty;
	public string playerCookie = string.Empty;
	public string horseCookie = string.Empty;

	public static Personalize Instance {
		get {
			return _Instance;
		}
	}

	public void setLadyCookie(string cookie)
	{
		ladyCookie = cookie;
	}

	public void setPlayerCookie(string cookie)
	{
		playerCookie = cookie;
	}

	public void setHorseCookie(string cookie)
	{
		horseCookie = cookie;
	}
}
