/*
 * Runs one POST exchange for an HttpConnectionScriptBase request object. SendStart builds the body
 * from the script's form data, gzips it above 200 bytes, adds platform and version query
 * parameters and the stored session cookie, and allows up to three attempts when sending or
 * parsing fails. Response cookies go to Personalize by name. The body is un-gzipped when needed,
 * parsed to a Hashtable and handed to the script, and ConnectionManager then checks the server
 * result. The script must be set before SendStart runs; the result, message and callback are
 * exposed for the caller afterwards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Text;


public class HttpConnection
{
	/// <summary>
	/// Receives whatever script is attached through setScript at the time callBackExec runs.
	/// </summary>
	public delegate void CallBack (HttpConnectionScriptBase script);

	/// <summary>
	/// Outcome of an exchange on the client side; NO means nothing is recorded yet, and SendStart
	/// resets to NO at the start of each attempt.
	/// </summary>
	public enum E_CONNECTION_RESULT
	{
		NO = 0,
		SUCCESS,
		ERROR_SESSION,
		ERROR_MAINTENANCE,
		ERROR_TIMEOUT,
		ERROR_NORMAL,
		ERROR_GOTO_TITLE,
		ERROR_ANOTHER_USER,
	}
	
	private enum E_CONNECTION_SERVER_RESULT
	{
		// サーバーからの戻り値
		CONNECTION_SERVER_RESULT_SUCCESS = 1,          // 正常
		CONNECTION_SERVER_RESULT_ERROR_SESSION,        // セッションエラー
		CONNECTION_SERVER_RESULT_ERROR_MAINTENANCE,    // メンテナンス中
		CONNECTION_SERVER_RESULT_ERROR_OTHER,          // その他エラー(リトライだけで済む場合など)
		CONNECTION_SERVER_RESULT_ERROR_CRITICAL,       // 致命的なエラー(テーブルデータなど)
		CONNECTION_SERVER_RESULT_ERROR_ANOTHER_USER,   // 他人の編成が指定された。
	}
	
	/// <summary>
	/// Changed only by addErrorCount and setErrorCount; SendStart never touches it.
	/// </summary>
	private int _errorCount = 0;
	
	protected E_CONNECTION_RESULT _connectionResult;
	protected HttpConnectionScriptBase _script;

	private CallBack _callBack;
	/// <summary>
	/// Set true when SendStart begins and cleared only by resetConnection; finishing SendStart does
	/// not clear it.
	/// </summary>
	private bool _startFlg = false;

	protected string _connectionMessage = string.Empty;
	
	public HttpConnection()
	{
		
	}
	public bool getStartFlg()
	{
		return _startFlg;
	}
	
	private void Awake ()
	{
		_connectionResult= E_CONNECTION_RESULT.NO; 
		_startFlg = false;
		_script = null;
		_callBack = null;
		_errorCount = 0;
	}
	
	

	public E_CONNECTION_RESULT getConnectionResult()
	{
		return _connectionResult;
	}
	
	/// <summary>
	/// Uses a fixed entry of Localiz.str as the message.
	/// </summary>
	public void setConnectionResult(E_CONNECTION_RESULT result)
	{
		_connectionResult = result;
		_connectionMessage = Localiz.str[697];
	}
	public void setConnectionResult(E_CONNECTION_RESULT result, string message)
	{
		_connectionResult = result;
		_connectionMessage = message;
	}
	
	public void addErrorCount()
	{
		_errorCount++;
	}
	
	public void setErrorCount(int errorCount)
	{
		_errorCount = errorCount;
	}
	
	public int getErrorCount()
	{
		return _errorCount;
	}
	
	public string getConnectionMessage()
	{
		return _connectionMessage;
	}
	
	/// <summary>
	/// Clears only the start flag and the result; script, callback and error count keep their
	/// values.
	/// </summary>
	public void resetConnection()
	{
		_startFlg = false;
		_connectionResult = E_CONNECTION_RESULT.NO;
	}
	
	public CallBack getCallBack()
	{
		return _callBack;
	}
	
	public void setCallBack(CallBack callBack)
	{
		_callBack = callBack;
	}
	
	/// <summary>
	/// Passes the current script, so a callback run before setScript receives null.
	/// </summary>
	public void callBackExec()
	{
		// コールバック設定されていないときはなにもしない
		if(_callBack == null){
			return;
		}
		
		_callBack(getScript());
	}
	
	public HttpConnectionScriptBase getScript()
	{
		return _script;
	}
	
	public void setScript (HttpConnectionScriptBase script)
	{
		_script = script;
	}
	
	public string getURL ()
	{
		return _script.getUrl();
	}

	public IEnumerator SendStart (LayerBase layer)
	{
		_startFlg = true;
		Encoding enc = Encoding.GetEncoding ("UTF-8");

		// Query parameters come from AppInfo and DataManager and are built once, so every retry
		// sends the same query string.
		string sendSmartPhoneString = "pl_" + ((int)AppInfo.APP_PLATFORM_ID).ToString();
		string sendSmartPhoneVersionString = "v_" + AppInfo.APP_VERSION;
		string sendRaceVersionString = "rv_" + AppInfo.RACE_VERSION;
		string sendDataMode = "logmode_" + ((int)DataManager.Instance.commandBase.logMode);
		// Derived from this object's runtime type name, but appended to the URL only when the log
		// mode is 1 or 2.
		string sendCTString = AppInfo.anomalyDetection(this.GetType().ToString());
		
		bool doRetry = false;
		int retryCount = 0;
		Stream writeStream = null;
		Stream postStream = null;
		
		// retryCount lives outside this loop, so the three-attempt limit covers every rebuilt
		// request instead of restarting per request.
		do {
			doRetry = false;
			
			_connectionResult = E_CONNECTION_RESULT.NO;
	
			string postData = string.Empty;
			// Each entry becomes key=value through ToString, joined with &, in Hashtable
			// enumeration order rather than insertion order. Example: {week: 2, tutorial: 5} gives
			// "week=2&tutorial=5" or the reverse. Without form data the body is empty.
			if ((_script != null) && (_script.getFormData() != null)) {
				Hashtable formData = _script.getFormData();
				IDictionaryEnumerator enume = formData.GetEnumerator();
	        	while(enume.MoveNext() == true)
				{
					DictionaryEntry pair = (DictionaryEntry)enume.Current;
					
					if (postData.Length < 1) {
						postData = pair.Key.ToString () + "=" + pair.Value.ToString();
					} else {
						postData += "&" + pair.Key.ToString() + "=" + pair.Value.ToString();
					}
				}
				
								
			}
			
			Debug.Log ("*** postData = " + postData);

			// 送信するdataが200字以上だったらgzipで圧縮する。
			byte[] data = enc.GetBytes(postData);
			
			// The threshold applies to the UTF-8 byte count: a 201-byte body is compressed, a
			// 200-byte body is sent as is.
			if(data.Length > 200)
			{
				data = UtilityFunction.gZipEncode(enc.GetBytes(postData));
			}
			
			string url = ConfigLocalize.RUNNING_BASEDOMEIN + ConfigLocalize.PUBLIC_PATH + _script.getUrl();
			
			if ((sendDataMode == "logmode_1") || (sendDataMode == "logmode_2")) {
				url = url + "?" + sendSmartPhoneString + "&" + sendSmartPhoneVersionString + "&" + sendRaceVersionString + "&" + sendDataMode + "&" + sendCTString;
			} else {
				url = url + "?" + sendSmartPhoneString + "&" + sendSmartPhoneVersionString + "&" + sendRaceVersionString + "&" + sendDataMode;
			}
			
			
			Debug.Log ("URL = " + url);
				
			// アクセスするURL
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create (url);

			// Cookie設定
			if( ConnectionData.getInstance().getCookie() != null ){
				
				// A new container per request holds only the one stored cookie, scoped to the base
				// domain plus the public path.
				request.CookieContainer = new CookieContainer();
				
				string cookieStr = ConnectionData.getInstance().getToClientString();
				request.CookieContainer.SetCookies(
					new Uri(ConfigLocalize.RUNNING_BASEDOMEIN + ConfigLocalize.PUBLIC_PATH), 
					cookieStr);
			}
			 
			// 設定
			request.Method = "POST";
			request.ContentType = "application/x-www-form-urlencoded";
			if (_script.getHeaderData() != null) {
				foreach (DictionaryEntry header in _script.getHeaderData()) {
					request.Headers.Add(header.Key.ToString(), header.Value.ToString());
				}
			}
			
			
			// 圧縮データ送信する場合は、下記ヘッダが必要
			if (enc.GetByteCount(postData) > 200) request.Headers.Add( "Content-Encoding", "gzip" );
			// The Content-Encoding test above repeats the same byte-count check, so the header
			// always matches the compression; ContentLength is the length actually written, the
			// compressed size when gzip applied.
			request.ContentLength = data.Length;
	
			// Up to three tries in all. A GetResponse or parse failure breaks to the outer loop,
			// which builds a new request.
			while (retryCount < 3) {
				retryCount = retryCount + 1;
				
				// サーバーに送信
				writeStream = request.GetRequestStream ();
				writeStream.Write(data, 0, data.Length);
				
				// サーバーからの応答を受信するためのWebResponseを取得
				// ここでサーバーにデータが送信される
				HttpWebResponse response;
				
				try {
					// On a GetResponse failure at attempt one or two, doRetry is set, the write
					// stream is closed and control leaves for the outer loop. On attempt three the
					// coroutine ends, and the last setConnectionResult leaves ERROR_NORMAL with
					// the default message.
					response = (HttpWebResponse)request.GetResponse ();
				} catch (Exception e) {
					Debug.Log ("request.GetResponse status error " + e.ToString ());
					
					if (retryCount < 3) {
						// リトライする
						doRetry = true;
						
						
						writeStream.Close();
						if (writeStream != null) {
							writeStream.Dispose();
							writeStream = null;
						}
	
						break;
					}

					// タイムアウト
					_connectionResult = HttpConnection.E_CONNECTION_RESULT.ERROR_TIMEOUT;
		
					// とりあえず垢BANの時限をゼロにしておく
					DataManager.Instance.akabanTimeLimit = 0;
		
					// ネットワークチェックを出す
					// -------------------------------
					setConnectionResult(E_CONNECTION_RESULT.ERROR_NORMAL);
					yield break;
				}
				// データを受信
				try {
					
					// A failure while opening the response stream ends the coroutine at once with
					// ERROR_NORMAL, with no retry.
					postStream = response.GetResponseStream ();
					if (_script.isPostStreamReadLine() == true) {
						postStream = response.GetResponseStream ();
					}
	
					Debug.Log("postStream^^^ " + postStream);
					
				} catch (Exception e) {
					Debug.Log ("*** " + e.ToString ());
					_connectionResult = HttpConnection.E_CONNECTION_RESULT.ERROR_NORMAL;
		
					response.Close();
					if (response  != null) {
						((IDisposable)response).Dispose();
						response = null;
					}
	
					yield break;
				} 
	
				Debug.Log ("sendingUrl = " + url);
				
				// cookieが生成された場合は、保存しておく
				CookieCollection getCookieCollection = response.Cookies;
				// Each received cookie is routed by its exact name: one name to setLadyCookie,
				// another to setPlayerCookie, and any other name to setHorseCookie.
				int cookieCount = getCookieCollection.Count;
				for (int cookieNum = 0; cookieNum < cookieCount; cookieNum = cookieNum + 1) {
					Cookie getCookie = getCookieCollection[cookieNum];
					
					Debug.Log("set : " + getCookie.Name);
					// cookieの名前によって保存する場所を変更して保存する
					if (getCookie.Name == "gama_chan_woman_cookie") {
						// レディース
						Personalize.Instance.setLadyCookie (getCookie.Value);
					} else if (getCookie.Name == "GAMA_CHAN_PLAYER_ID") {
						// 馬主
						Personalize.Instance.setPlayerCookie (getCookie.Value);
					} else {
						// 馬事公苑
						Personalize.Instance.setHorseCookie (getCookie.Value);
					}
				}
				
				// The stored ConnectionData cookie is not filled from the response. When it is
				// missing or has an empty name or value, it becomes a fresh Cookie, whose empty
				// Name makes getToClientString return an empty string. Its expiry is then pushed
				// to 24 hours from now on every response.
				if( ConnectionData.getInstance().getCookie() == null
						|| ConnectionData.getInstance().getCookie().Name == ""
						|| ConnectionData.getInstance().getCookie().Value == ""){
					ConnectionData.getInstance().setCookie(new System.Net.Cookie());	
				}
				ConnectionData.getInstance().getCookie().Expires = DateTime.Now + new TimeSpan (24, 0, 0);
				
				StringBuilder encryptSb = new StringBuilder ();
				
				byte[] conresponsedBytes;
				// The whole body is read in 4096-byte chunks before decoding, so the gzip check
				// can inspect the raw bytes.
				using (MemoryStream memoryStream = new MemoryStream()) {
					byte[] buffer = new byte[4096];
					int readSize;
					while ((readSize = postStream.Read(buffer, 0, buffer.Length)) > 0) {
						memoryStream.Write(buffer, 0, readSize);
					}
					conresponsedBytes = memoryStream.ToArray();
				}
	     		// This raw UTF-8 text is used only in the failure logs below.
	     		string conresponseString = enc.GetString(conresponsedBytes);
				
				// gzip圧縮チェック
		      	if (conresponsedBytes.Length > 3 && conresponsedBytes[0] == 0x1f && conresponsedBytes[1] == 0x8b) {
					// The body counts as gzip when it is longer than three bytes and starts with
					// 0x1F 0x8B, the gzip magic bytes; otherwise it is decoded as plain UTF-8.
					string gzipConresponseString = UtilityFunction.gZipDecode(enc, conresponsedBytes);
					encryptSb.Append( gzipConresponseString );
				}
				else {
					encryptSb.Append( enc.GetString( conresponsedBytes ));
				}
				
				Hashtable receiveHashTable = null;
				
				// jsonParseにかける
				try{
					// A parse exception and a null result are handled alike. Attempts one and two
					// retry; on the third the coroutine ends with ERROR_NORMAL and the default
					// message.
					receiveHashTable = ConnectionManager.SaveJsonDecoder (encryptSb.ToString ());
				
				} catch (Exception e){
					{
						Debug.Log ("postString = " + "----" + conresponseString + "----");
						Debug.Log ("ErrorCaught");		
						
						_connectionResult = HttpConnection.E_CONNECTION_RESULT.ERROR_NORMAL;
						
						if (retryCount == 3) {
							
							//もし、サーバー側の設定でレスポンステキストの先頭の "\n" を除去していないなら、ここでリトライを打つ
							Debug.Log("第一次復号化処理失敗 後に例外処理");
							
							_connectionResult = HttpConnection.E_CONNECTION_RESULT.ERROR_TIMEOUT;
	
							// とりあえず垢BANの時限をゼロにしておく
							DataManager.Instance.akabanTimeLimit = 0;
	
							// ネットワークチェックを出す
							// -------------------------------
							setConnectionResult(E_CONNECTION_RESULT.ERROR_NORMAL);
							
							yield break;

						} else {
							Debug.Log(retryCount + "回目 処理失敗のためリトライ");
							// リトライする
							doRetry = true;
							break;
						}
					}
				}
	
				
				if (receiveHashTable == null) {
					Debug.Log ("----------------------------------------------");
					Debug.Log ("----------------------------------------------");
					Debug.Log ("postString = " + "----" + conresponseString + "----");
					Debug.Log ("ErrorCaught");		
	
					//Json parse errorの際にも、リトライすべき
					if (retryCount == 3) {
						_connectionResult = HttpConnection.E_CONNECTION_RESULT.ERROR_TIMEOUT;
	
						// とりあえず垢BANの時限をゼロにしておく
						DataManager.Instance.akabanTimeLimit = 0;
	
						// ネットワークチェックを出す
						// -------------------------------
						setConnectionResult(E_CONNECTION_RESULT.ERROR_NORMAL);
						yield break;
						
					} else {
						// リトライする
						doRetry = true;
						break;
					}
				}
				
				//レスポンスコードと、レスポンスのcookieをいれ、レスポンスが返ってきたかをみるフラグを保存しておく
				_script.setReceiveHashTable(receiveHashTable);
				
				
				// On success doRetry is still false, so this break also ends the outer loop.
				break;
			}
				
			
		}while(doRetry == true);
		// success エラーチェック
		if (ConnectionManager.ckeckServerResult (_script) == false) {
			// エラーで落ちてきたのでリターンする
			if (writeStream != null) {
				// Reached when ConnectionManager rejects the result; the streams are released the
				// same way as on the path that passes.
				writeStream.Close();
				writeStream.Dispose();
				writeStream = null;
			}			
			
			if(postStream != null){
				postStream.Close();
				postStream.Dispose();
				postStream = null;
			}
			yield break;
		}
		
		if (writeStream != null) {
			writeStream.Close();
			writeStream.Dispose();
			writeStream = null;
		}			
		
		if(postStream != null){
			postStream.Close();
			postStream.Dispose();
			postStream = null;
		}
			
		yield break;
	}
	
}
