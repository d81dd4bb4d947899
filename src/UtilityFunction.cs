using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// General helpers: server addresses, logs, the session's TripleDES, gzip, JSON and device
/// settings.
/// </summary>
public class UtilityFunction
{
	public enum QUALITY_LV
	{
		LOW,
		MIDDLE,
		HEIGHT,
	}

	/// <summary>
	/// The address of a server page. Game requests ("game") stay relative, as HttpConnection puts the
	/// server's base in front; pages for the web view are whole URLs.
	/// </summary>
	public static string makeURL(string apps, string page)
	{
		string url = apps + "/" + page;
		if (apps != "game") {
			url = ConfigLocalize.RUNNING_BASEDOMEIN + ConfigLocalize.PUBLIC_PATH + url;
		}
		return url;
	}

	public static void debugLog(string message)
	{
		Debug.Log(message);
	}

	public static void errorLog(string message)
	{
		Debug.LogError(message);
	}

	public static void systemLog(string message)
	{
		Debug.Log(message);
	}

	/// <summary>
	/// Encrypts with the hash key the server gave this session (session/create).
	/// </summary>
	public static string tdesEncrypt(string text)
	{
		return TripleDes.Encrypt(text, ConnectionData.getInstance().getHashKey());
	}

	public static string tdesDecrypt(string text)
	{
		return TripleDes.Decrypt(text, ConnectionData.getInstance().getHashKey());
	}

	public static byte[] gZipEncode(byte[] data)
	{
		MemoryStream memoryStream = new MemoryStream();
		using (GZipStream zip = new GZipStream(memoryStream, CompressionMode.Compress)) {
			zip.Write(data, 0, data.Length);
		}
		return memoryStream.ToArray();
	}

	public static string gZipDecode(Encoding enc, byte[] data)
	{
		using (StreamReader reader = new StreamReader(new GZipStream(new MemoryStream(data), CompressionMode.Decompress), enc)) {
			return reader.ReadToEnd();
		}
	}

	/// <summary>
	/// The top-level keys of a JSON object, each with its value (ToString gives a string's text or a
	/// number's digits).
	/// </summary>
	public static Hashtable jsonStringToHashtable(string json)
	{
		Hashtable table = new Hashtable();
		JsonData data = JsonMapper.ToObject(json);
		foreach (string key in data.Keys) {
			table[key] = data[key];
		}
		return table;
	}

	public static string StringConvertBase64Encode(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}

	/// <summary>
	/// Puts the object and everything under it on the layer.
	/// </summary>
	public static void setlayer(GameObject obj, int layer)
	{
		obj.layer = layer;
		foreach (Transform child in obj.transform) {
			setlayer(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Keeps the screen awake (スリープ無効), as the race screens ask when they start; setSleepNever
	/// gives the system's sleep setting back when they are left.
	/// </summary>
	public static void setSleepDefault()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public static void setSleepNever()
	{
		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}

	/// <summary>
	/// level is an index of the engine's quality levels (0 fastest to 5 best).
	/// </summary>
	public static void changeQuality(int level)
	{
		QualitySettings.SetQualityLevel(level);
	}

	/// <summary>
	/// Ages and dates count the same weeks, so a date of the horse's life is the age it has then.
	/// </summary>
	public static int getDateToAge(int date)
	{
		return date;
	}

	/// <summary>
	/// The cap colour of the runner with 1-based number in a field of horseCount: the 8 brackets are
	/// white, black, red, blue, yellow, green, orange and pink; past 8 runners the outer brackets take
	/// one horse more than the inner ones.
	/// </summary>
	public static string getHelmetColor(int number, int horseCount)
	{
		string[] colors = { "white", "black", "red", "blue", "yellow", "green", "orange", "pink" };
		int bracket = number - 1;
		if (horseCount > 8) {
			int size = horseCount / 8;
			int inner = (8 - horseCount % 8) * size;
			bracket = (bracket < inner) ? bracket / size : inner / size + (bracket - inner) / (size + 1);
		}
		return colors[bracket];
	}

	public static string getOsVersion()
	{
		return Environment.OSVersion.VersionString;
	}
}
