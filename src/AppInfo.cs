using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// What the app tells the server about itself on every request.
/// </summary>
public class AppInfo
{
	public const int APP_PLATFORM_ID = Define.PLATFORM_ID;
	public const string APP_VERSION = Define.APP_VERSION;
	public const string RACE_VERSION = Define.RACE_VERSION;

	/// <summary>
	/// The check token sent with the query in the log modes: "ct_" and the MD5 of the sending class
	/// and the app version, which a changed client would not give.
	/// </summary>
	public static string anomalyDetection(string className)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(className + APP_VERSION));
		return "ct_" + BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
	}
}
