/*
 * Asks the server for pending invite and message counts, and related limits, for a Facebook id and
 * a scoped id, and parses the reply into public fields. Both methods log their inputs and each
 * parsed value through UnityEngine.Debug.Log, so the log shows every field in the order it is
 * read. The fields hold their defaults (0 or null) until reciveResultData runs.
 */
using System.Collections;
/**
 * FacebookID用未送状態チェッククラス
 */
public class HttpConnectionScriptGetFacebookInviteNum : HttpConnectionScriptBase
{
	/**
     * 通信結果
     */
	public int connectionResult;

	/**
     * 結果区分　0:プレイヤー、1:未送物あり、2:未読物あり
     */
	public int resultType;

	/**
     * 未送数
     */
	public int inviteNum;

	/**
     * 未読数
     */
	public int messageNum;
	
	/**
     * 未送非チェック数(手渡し送付数は除く)
     */
	public int inviteHide;
	
	/**
     * 未読非チェック数
     */
	public int messageHide;

	/**
     * 削除依頼一覧
     */
	public string deleteList;

	/**
     * 相手検索回数上限
     */
	public int searchLimit;

	/**
     * 送信回数上限
     */
	public int sendLimit;

	/**
     * 除外回数上限
     */
	public int excludeLimit;		

	/**
     * コンストラクタ
     */
	public HttpConnectionScriptGetFacebookInviteNum()
	{
	}

	/**
     * 未送取得Check情報送信
     */
	public bool initSendData(string facebookId, string scopedId)
	{
		UnityEngine.Debug.Log("HttpConnectionScriptGetFacebookInviteNum initSendData");
		UnityEngine.Debug.Log("initSendData receiver_facebook_id : " + facebookId);
		UnityEngine.Debug.Log("initSendData receiver_scoped_id : " + scopedId);
		
		setUrl( UtilityFunction.makeURL( "game", "invite/getfacebookinvitenum" ) );

		Hashtable sendData = new Hashtable();
		// Both ids are sent exactly as passed in, under the receiver_ keys.
		sendData.Add( "receiver_facebook_id", facebookId );
		sendData.Add( "receiver_scoped_id", scopedId );

		setFormData( sendData );
		
		return true;
	}
	
	/**
     * 未送取得Check結果受信
     */
	public override bool reciveResultData(Hashtable reciveData)
	{
		UnityEngine.Debug.Log("HttpConnectionScriptGetFacebookInviteNum reciveResultData");
		
		// Fields are parsed in sequence, so a missing key or non-numeric value throws at that
		// point and leaves later fields unchanged. For example, a bad message_num leaves inviteNum
		// updated but messageNum through excludeLimit holding their previous values.
		this.connectionResult = int.Parse(((JSONObject)reciveData["connection_result"]).str);
		UnityEngine.Debug.Log("this.connectionResult : " + this.connectionResult);
		
		this.resultType = int.Parse(((JSONObject)reciveData["result_type"]).str);
		UnityEngine.Debug.Log("this.resultType : " + this.resultType);
		
		this.inviteNum = int.Parse(((JSONObject)reciveData["invite_num"]).str);
		UnityEngine.Debug.Log("this.inviteNum : " + this.inviteNum);
		
		this.messageNum = int.Parse(((JSONObject)reciveData["message_num"]).str);
		UnityEngine.Debug.Log("this.messageNum : " + this.messageNum);
		
		this.inviteHide = int.Parse(((JSONObject)reciveData["invite_hide"]).str);
		UnityEngine.Debug.Log("this.inviteHide : " + this.inviteHide);
		
		this.messageHide = int.Parse(((JSONObject)reciveData["message_hide"]).str);
		UnityEngine.Debug.Log("this.messageHide : " + this.messageHide);
		
		// Kept as the raw string; no splitting or unescaping is done here.
		this.deleteList = ((JSONObject)reciveData["delete_list"]).str;
		UnityEngine.Debug.Log("this.deleteList : " + this.deleteList);

		this.searchLimit = int.Parse(((JSONObject)reciveData["search_limit"]).str);
		UnityEngine.Debug.Log("this.searchLimit : " + this.searchLimit);

		this.sendLimit = int.Parse(((JSONObject)reciveData["send_limit"]).str);
		UnityEngine.Debug.Log("this.sendLimit : " + this.sendLimit);

		this.excludeLimit = int.Parse(((JSONObject)reciveData["exclude_limit"]).str);
		UnityEngine.Debug.Log("this.excludeLimit : " + this.excludeLimit);		

	    // Returns true once every field has parsed, so failures surface as exceptions rather than
	    // as false.
	    return true;
	}
}
