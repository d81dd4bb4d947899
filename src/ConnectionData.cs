/*
 * Holds connection state for the whole process in one eagerly created instance: base domains, key
 * strings, a session Cookie, a device token fetched on first use, and fixed version and platform
 * strings. HttpConnection reads the Cookie through getInstance before each request and resets it
 * after responses, and getToClientString turns it into the text given to a CookieContainer.
 */
using System;
using System.Net;
using UnityEngine;



public class ConnectionData
{
	// singleton
	private static ConnectionData _instance = new ConnectionData();
	
	// クッキー
	private Cookie _cookie;
	
	public void setBaseDomain(string baseDomein){
		_baseDomein = baseDomein;
	}
	
	public string getBaseDomain(){
		return _baseDomein;
	}
	
	public void setResourceBaseDomein(string resourceBaseDomein)
	{
		_resourceBaseDomein = resourceBaseDomein;
	}
	
	public string getResourceBaseDomein()
	{
		return _resourceBaseDomein;
	}
	
	public static ConnectionData getInstance ()
	{
		return _instance;
	}
			
	// 暗号化、復号化用キー
	private string _publicKey = string.Empty;
	private string _privateKey = string.Empty;
	private string _hashKey = string.Empty;
	
	private DeviceInfo _deviceInfo = new DeviceInfo();
	private string _deviceToken = string.Empty;
	
	private string _baseDomein = string.Empty;
	private string _resourceBaseDomein = string.Empty;

	// コンストラクタ
	private ConnectionData ()
	{
	}
	
	
	public void init()
	{
		_deviceInfo.init();
	}
	
	public string getAppVersion()
	{
		return "1.2.7";
	}
	
	public string getPlatformId()
	{
		return 2.ToString();
	}
	
	
	public string getDeviceId()
	{
		string ret = PluginManager.Instance.getUIID();		
		return ret;
	}
	
	public string getPublicKey ()
	{
		Debug.Log ("*** pub = " + _publicKey);
		return _publicKey;
	}
	
	public string getPrivateKey ()
	{
		return _privateKey;
	}
	
	public void setPrivateKeyAndPublicKey (string privateKey, string publicKey)
	{
		_privateKey = privateKey;
		_publicKey = publicKey;
	}
	
	public string getHashKey ()
	{
		return _hashKey;
	}
	
	public void setHashKey (string str)
	{
		_hashKey = str;
	}
	

	public Cookie getCookie ()
	{
		return _cookie;
	}
	
	public void setCookie (Cookie cookie)
	{
		_cookie = cookie;
	}
	
	/// <summary>
	/// Requires a cookie to have been set, since Value is read from _cookie directly.
	/// </summary>
	public string getCookieToString ()
	{
		return _cookie.Value;
	}
	
	public string getOsVersion()
	{
		string ret = UtilityFunction.getOsVersion();
		return ret;
	}
	
	public string getDeviceToken()
	{
		
		// An empty token means none has been fetched, so it is read from _deviceInfo, copied into
		// DataManager's appInfo and cached; if that read is also empty, the next call fetches
		// again.
		if(_deviceToken == string.Empty) {
			DataManager.Instance.appInfo.deviceToken = _deviceInfo.getDeviceToken();
			setDeviceToken(DataManager.Instance.appInfo.deviceToken);
		}
		
		return _deviceToken;
	}
	
	public void setDeviceToken(string str)
	{
		_deviceToken = str;		
	}
	
	public string getRaceVersion()
	{
		return "107";
	}
	
	
	/// <summary>
	/// Builds a Cookie header value: an optional Version prefix, then Name=Value, then Path, Domain
	/// and Port only when non-empty. Example: Version 0, Name "sid", Value "abc", Path "/" gives
	/// "sid=abc;Path=/". A cookie with an empty Name yields an empty string.
	/// </summary>
	public string getToClientString ()
	{
		if (_cookie.Name.Length == 0) {
			return string.Empty;
		}
		
		string retString = string.Empty;
		
		if (_cookie.Version > 0) {
			retString += "Version=" + _cookie.Version + ";";
		}
		
		retString += _cookie.Name + "=" + _cookie.Value;
		
		if ((_cookie.Path != null) && (_cookie.Path.Length != 0)) {
			retString += ";Path=" + QuotedString(_cookie.Path);
		}
		
		if ((_cookie.Domain != null) && (_cookie.Domain.Length != 0)) {
			retString += ";Domain=" + QuotedString(_cookie.Domain);
		}
		
		if ((_cookie.Port != null) && (_cookie.Port.Length != 0)) {
			retString += ";Port=" + _cookie.Port;
		}
		
		return retString;
	}

	/// <summary>
	/// Path and Domain go out raw when the cookie is Version 0 or the value is a token; otherwise
	/// they are wrapped in double quotes with inner quotes backslash-escaped.
	/// </summary>
	private string QuotedString (string value)
	{
		if ((_cookie.Version == 0) || IsToken(value)) {
			return value;
		}
		return "\"" + value.Replace("\"", "\\\"") + "\"";
	}

	/// <summary>
	/// A value fails as a token when any character is below space, is 0x7F or above, or appears in
	/// tspecials.
	/// </summary>
	private bool IsToken (string value)
	{
		int length = value.Length;
		for (int i = 0; i < length; i = i + 1) {
			char ch = value[i];
			if ((ch < ' ') || (ch >= '\x007f') || (tspecials.IndexOf(ch) != -1)) {
				return false;
			}
		}
		return true;
	}
	
	private static string tspecials = string.Empty;
	
}
