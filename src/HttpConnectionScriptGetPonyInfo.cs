/*
 * Requests birth information and fills an extension flag, the eponym, the parents' and owner's
 * names, and a list of horse records. Each element of the "horse" array is re-parsed into a
 * Hashtable mapping keys to string values and appended to horse in array order.
 */
using System;
using System.Collections;
public class HttpConnectionScriptGetPonyInfo:HttpConnectionScriptBase {
	//
	// メンバ変数定義
	//
	public string extensionFlag;     // 拡張情報出力フラグ
	public string eponym;            // 産駒について
	public int eponymPos;            // 産駒縦軸
	public string motherName = string.Empty;        // 母の名前
	public string fatherName = string.Empty;        // 父の名前
	public string ownerName = string.Empty;         // オーナー名
	public ArrayList horse;          // 競作馬
	//
	// 初期設定
	//
	public bool initSendData() {
		setUrl( UtilityFunction.makeURL( "game", "born/ponyinfo" ) );

		Hashtable sendData = new Hashtable();
		// This method always sends -1 as horse_id.
		sendData.Add( "horse_id", -1 );

		setFormData( sendData );
		
		return true;            // 成功
	}
	
	
	//
	// 受信データの解析
	//   戻り値：判定が必要な情報
	//
	public override bool reciveResultData(Hashtable reciveData) {
		extensionFlag = ((JSONObject)reciveData["extension_flag"]).str;
		eponym = ((JSONObject)reciveData["eponym"]).str;
		eponymPos = int.Parse(((JSONObject)reciveData["eponym_pos"]).str);
	    // horse is replaced on every parse, so records from an earlier reply are dropped.
	    horse = new ArrayList();

		foreach(object obj in ((JSONObject)reciveData["horse"]).list) {
			// An element whose text is "null" returns true at once. Records after it are skipped,
			// and motherName, fatherName and ownerName keep their previous values, which are empty
			// strings on a new object.
			if(obj.ToString().CompareTo("null") == 0){
				return true;
			}
	    	// Each element is parsed again from its text, and a key repeated within one element
	    	// makes Hashtable.Add throw ArgumentException.
	    	JSONObject horseObj = new JSONObject( obj.ToString() );
	    	Hashtable thash=new System.Collections.Hashtable();
	    	for(int j = 0; j < horseObj.list.Count; j++)
	    	{
	            string key = (string)horseObj.keys[j];
	            string val = ((JSONObject)horseObj.list[j]).str;
	            thash.Add((object)key, (object)val);
	        }
	    	horse.Add(thash);
		}
		// Names are URL-unescaped, so "a%20b" becomes "a b".
		motherName = UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData["mother_name"]).str);
		fatherName = UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData["father_name"]).str);
		ownerName = UnityEngine.WWW.UnEscapeURL(((JSONObject)reciveData["owner_name"]).str);
		
	    return true;
	}
}
