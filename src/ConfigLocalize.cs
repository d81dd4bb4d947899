using System;

/// <summary>
/// Where the game server is. The base comes from the GAME_SERVER_URL setting (this machine when it
/// is not set) until the version check hands over the server's own (ConnectionData.setBaseDomain).
/// </summary>
public class ConfigLocalize
{
	public const string PUBLIC_PATH = "/neigh/";

	public static string RUNNING_BASEDOMEIN {
		get {
			string domain = ConnectionData.getInstance().getBaseDomain();
			if (domain == string.Empty) {
				domain = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8080";
			}
			return domain.TrimEnd('/');
		}
	}
}
