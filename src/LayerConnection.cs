/*
 * Sends queued HTTP requests one at a time from a static queue that all callers share.
 * ConnectionStart opens the connection layer if needed and appends a request. Update starts the
 * front request, runs its callback and removes it on success, and ends the connection once the
 * queue is empty. A session error inserts a hash-key request at the front, and its callback adds a
 * session-auth request behind it, so both run before the original is retried. Other errors show a
 * dialog and pause Update until a dialog callback resumes or clears the queue.
 */
using UnityEngine;
using System.Collections;

public class LayerConnection : LayerBase
{
	// 送りたいデータの入門
	static ArrayList _connectionArray = new ArrayList();
	
	// セッションコネクション用のコールバック
	static HttpConnection.CallBack _sessionConnectionCallback = null;
			
	// 最後尾にHttpConnection追加
	static void	connectionAddBack(System.Object obj)
	{
		_connectionArray.Add(obj);
	}

	static void	connectionAddTop(System.Object obj)
	{
		connectionAdd(obj, 0);
	}
	
	static void	connectionAdd(System.Object obj, int index)
	{
		_connectionArray.Insert(index, obj);
	}

	// 先頭のHttpConnection取得
	public static HttpConnection connectionGetTop()
	{
		if(_connectionArray.Count <= 0)
			return null;

		HttpConnection obj = (HttpConnection)_connectionArray[0];

		return (obj);
	}
	
	static void	connectionTopRemove()
	{
		// Throws on an empty queue. Update calls it only after finding a front request.
		_connectionArray.RemoveAt(0);
	}
	
	static int	connectionGetCount()
	{
		return(_connectionArray.Count);
	}
	
	public static void	connectionAllRemove()
	{
		_connectionArray.Clear();
	}

	public static void	ConnectionStart(HttpConnectionScriptBase script, HttpConnection.CallBack callBack = null)
	{
		// Opens the connection layer only when none exists, so later calls just join the queue.
		if((SceneManager.Instance.hasLayerConnection()) == false){
			SceneManager.Instance.connectionStart();
		}
		
		HttpConnection	new_connection = new HttpConnection();
		new_connection.setScript(script);
		new_connection.setCallBack(callBack);
		connectionAddBack(new_connection);
	}


	public static void	ConnectionStart(HttpConnection connection)
	{
		if((SceneManager.Instance.hasLayerConnection()) == false){
			SceneManager.Instance.connectionStart();
		}
		connectionAddBack(connection);
	}

	public static bool	isConnecting()
	{
		if(SceneManager.Instance.hasLayerConnection()){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// While true, Update does nothing. It is set whenever an error dialog is shown and cleared by
	/// callBackFuncRetry or a "success" session auth.
	/// </summary>
	private bool	_updateStop = false;
									
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		if (_updateStop) {
			return;
		}
		
		if (connectionGetCount() <= 0) {
			// 最後まで来たら抜ける
			SceneManager.Instance.connectionEnd();
			return;
		}

		HttpConnection	now_connection = connectionGetTop();

		if (now_connection == null) {
			return;
		}

		// The retry dialog increments the error count, so on the third failure (count above 2) the
		// queue is dropped instead of retried.
		if (2 < now_connection.getErrorCount()) {
			_updateStop = true;
			connectionAllRemove ();
			Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[698], "callBackFuncTitle", null);
			clearRsaKey();
			return;
		}
		
		// The start flag keeps the front request's coroutine from being started again on every
		// frame while its result is pending.
		if(now_connection.getStartFlg() == false){
			StartCoroutine(now_connection.SendStart(this));
		}

		switch(now_connection.getConnectionResult())
		{
		case		HttpConnection.E_CONNECTION_RESULT.NO:
			break;
		case		HttpConnection.E_CONNECTION_RESULT.SUCCESS:
			// The callback runs before removal, so callbacks that edit the queue still find this
			// request at index 0.
			now_connection.callBackExec();
			connectionTopRemove();
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_SESSION:
			connectionAddTop(CreateSessionConnection(new HttpConnection.CallBack(AuthCallBack)));// セッションが切れた場合はキューの先頭にcreatehashkey を差し込んで再送
			// The failed request stays queued behind the new hash-key request and is sent again
			// after re-authentication.
			now_connection.resetConnection();
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_MAINTENANCE:	// メンテナンス
			// When a web view is open, deleteWebView has already shown its own dialog and paused
			// Update, so this dialog is skipped.
			if (deleteWebView() == false) {
				Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[699], "callBackFuncMaintenance", null);
				_updateStop = true;
			}
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_TIMEOUT:	// タイムアウト
			if (deleteWebView() == false) {
				Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[700], "callBackFuncRetry", null);
				_updateStop = true;
			}
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_NORMAL:	// エラー
			if (deleteWebView() == false) {
				Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, now_connection.getConnectionMessage(), "callBackFuncRetry", null);
				_updateStop = true;
			}
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_GOTO_TITLE: // セッションIDの不整合 タイトルに戻る
			if (deleteWebView() == false) {
				Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[701], "callBackFuncTitle", null);
				clearRsaKey();
				_updateStop = true;
			}
			break;
		case		HttpConnection.E_CONNECTION_RESULT.ERROR_ANOTHER_USER: // ユーザ情報の不整合 タイトルに戻る
			if (deleteWebView() == false) {
				Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[702], "callBackFuncTitle", null);
				clearRsaKey();
				_updateStop = true;
			}
			break;
		}
	}

	/// <summary>
	/// If a web view instance exists, this drops the queue, clears the stored key and shows a
	/// dialog leading to the title. It then destroys the web view and returns true. Otherwise it
	/// changes nothing and returns false.
	/// </summary>
	private bool deleteWebView() {
		GameObject obj = GameObject.Find("sceneWebView(Clone)");
		if(obj != null){
			_updateStop = true;
			connectionAllRemove();
			Dialog.start(SceneManager.Instance.getLayerConnection(), -1, Dialog.STYLE.OK, Localiz.str[717], "callBackFuncTitle", null);
			clearRsaKey();
			DestroyObject(obj);
			return true;
		}
		return false;
	}
	
	// RSAキーのクリア
	void clearRsaKey() {
		UnityEngine.Debug.Log ("******** clear RSA key ********");
		PreviewLabs.PlayerPrefs.SetString("CNCT_DATA0", string.Empty);
		PreviewLabs.PlayerPrefs.SetString("CNCT_DATA1", string.Empty);
		PreviewLabs.PlayerPrefs.Flush();
	}

	void callBackFuncRetry(Dialog.BUTTON type)
	{
		// Resumes Update, counts one more error and resets the front request so it is sent again.
		// With an empty queue it takes the title route instead.
		_updateStop = false;
		HttpConnection	now_connection = connectionGetTop();
		if (now_connection == null) {
			callBackFuncTitle(Dialog.BUTTON.OK);
			return;
		}
		now_connection.addErrorCount();
		now_connection.resetConnection();
	}
	
	void callBackFuncTitle(Dialog.BUTTON type)
	{
		connectionAllRemove ();
		SceneManager.Instance.connectionEnd();
		SceneManager.Instance.popAll();
		SceneManager.Instance.push("SceneTitle");
	}
	
	/// <summary>
	/// Unlike the title route, this pops only the top scene before pushing the maintenance scene.
	/// </summary>
	void callBackFuncMaintenance(Dialog.BUTTON type)
	{
		connectionAllRemove ();
		SceneManager.Instance.connectionEnd();
		SceneManager.Instance.pop();
		SceneManager.Instance.push("SceneMaintenance");
	}
	
	public static HttpConnection CreateSessionConnection(
		HttpConnection.CallBack callBack)
	{
		// The callback is kept in a static field for the later session-auth request, so a second
		// call before auth finishes replaces it. The returned request is not queued; the caller
		// inserts it.
		_sessionConnectionCallback = callBack;
		
		ConnectionData	data = ConnectionData.getInstance();
		HttpConnectionScriptCreateHashKey		script_createhashkey = new HttpConnectionScriptCreateHashKey();
		
		string	createKey = UtilityFunction.StringConvertBase64Encode(data.getPublicKey());
		createKey = WWW.EscapeURL(createKey);
		script_createhashkey.initSendData(createKey);
		
		HttpConnection	new_connection = new HttpConnection();
		new_connection.setScript(script_createhashkey);
		new_connection.setCallBack(CreateHashKeyCallBack);
		
		return (new_connection);
		
	}
	
	/// <summary>
	/// Decodes the returned key with the private key and stores it as the hash key. It then builds
	/// a session-auth request from device and app details, encrypted and URL-escaped, and sets
	/// genuine to "1" when Application.genuine is false.
	/// </summary>
	private static void	CreateHashKeyCallBack(HttpConnectionScriptBase script)
	{
		ConnectionData	data = ConnectionData.getInstance();
		
		HttpConnectionScriptCreateHashKey script_createhashkey = (HttpConnectionScriptCreateHashKey)script;
		
		string reciveKey = script_createhashkey._resultString;
		string	genuine = "0";
		if(Application.genuine == false){
			genuine = "1";
		}
		
		// key
		string hashKey = RSA.Decoding(reciveKey, data.getPrivateKey());
		data.setHashKey(hashKey);

		JSONObject	auth = new JSONObject(JSONObject.Type.OBJECT);
		auth.AddField("platform_id",  data.getPlatformId());
		auth.AddField("device_id",    data.getDeviceId());
		auth.AddField("app_version",  data.getAppVersion());
		auth.AddField("os_version",   data.getOsVersion());
		auth.AddField("device_token", data.getDeviceToken());
		auth.AddField("genuine",      genuine);
		auth.AddField("race_version",      data.getRaceVersion());
		
		string authParameter = auth.print();
		string encodeAuthParameter = UtilityFunction.tdesEncrypt(authParameter);
		encodeAuthParameter = WWW.EscapeURL(encodeAuthParameter);

		HttpConnectionScriptSessionAuth script_sessionauth = new HttpConnectionScriptSessionAuth();
		script_sessionauth.initSendData(encodeAuthParameter);
		
		HttpConnection.CallBack connectionCallBack = _sessionConnectionCallback;
		
		HttpConnection	new_connection = new HttpConnection();
		new_connection.setScript(script_sessionauth);
		new_connection.setCallBack(connectionCallBack);
		
		// Index 1 is right behind the hash-key request, which is still at the front. Trace: [orig]
		// becomes [hash, orig], then [hash, auth, orig], and after the hash request is removed,
		// [auth, orig].
		connectionAdd(new_connection, 1);
		
	}
	
	void AuthCallBack(HttpConnectionScriptBase script)
	{
		// Results other than "success" leave _updateStop unchanged. The stored callback is cleared
		// in every case.
		HttpConnectionScriptSessionAuth script_sessionauth = (HttpConnectionScriptSessionAuth)script;
		
		string local_result = script_sessionauth._resultString;
		if (local_result.CompareTo ("success") == 0) {
			_updateStop = false;
		}
		if (local_result.CompareTo ("no_data") == 0) { // ユーザ情報不整合はタイトルに戻る
			// Keeps only the front request, which Update removes after this callback; the empty queue
			// then ends the connection.
			_connectionArray.RemoveRange(1, connectionGetCount() - 1);
			SceneManager.Instance.popAll ();
			SceneManager.Instance.push ("SceneTitle");
		}
		_sessionConnectionCallback = null;
	}
	
	public bool	GetUpdateStop()
	{
		return(_updateStop);
	}
}
