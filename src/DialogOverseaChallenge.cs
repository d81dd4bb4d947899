/*
 * Plays a scripted series of character comments for an overseas race, chosen by race id and by
 * whether race_count is 0. Show supplies the race info and starts playback, and Update dispatches
 * each frame to the matching routine. Each routine is a step machine: an even step shows a comment
 * and advances to an odd step that waits. Comment's callback, callBackNext, then moves to the next
 * even step, and the final step destroys the object. Whenever the object is destroyed, OnDestroy
 * sets the home update flag.
 */
using UnityEngine;
using System.Collections;

public class DialogOverseaChallenge : MonoBehaviour {

	private struct DialogTable{
		public string face;
		public string comment;

		public DialogTable(string f, string c){
			face    = f;
			comment = c;
		}
	}

	enum OverseaRace {
		ArcDeTriomphe,		// 凱旋門賞
		BreedersCupClassic,	// ブリーダーズカップクラシック
		Max
	}

	private string str;
	/// <summary>
	/// Even values show a comment and increment, odd values wait, and callBackNext increments
	/// again.
	/// </summary>
	private int step;
	private int commentIndex;
	/// <summary>
	/// 0 selects the first-time routines; any other count selects the shorter repeat routines.
	/// </summary>
	private int raceCount;
	private int raceId;
	private bool playFlag;
	private Hashtable raceInfo;
	private GameObject commentObj;
	private GameObject anchorUp;
	private Comment comment;
	private Vector3 commentPosition;

	private void Start() {
		commentPosition = new Vector3(0, 700, -150);

		// raceId comes from Show, so Show must be called before this object's first frame for the
		// check to see the real id.
		if(!RaceAllManager.isOverseaRace(raceId)) {
			GameObject.Destroy(this.gameObject);
		}
	}

	void OnDestroy() {
		// Runs on every destroy path, including an early destroy for an unsupported race.
		DataManager.Instance.appInfo.homeUpdateFlag = true;
	}

	// Update is called once per frame
	void Update () {
		// Nothing plays until Show sets playFlag.
		if(!playFlag)	return;

		if(raceCount == 0) {
			UpdateFirstTime();
		} else {
			UpdateNotFirstTime();
		}
	}

	/// <summary>
	/// Without a parent, the comment attaches to the layer passed to Show. Finishing it calls
	/// callBackNext on this object.
	/// </summary>
	void setComment(string[] strList, Vector3 pos, string character, Transform parent = null) {
		if(parent == null) {
			parent = anchorUp.transform;
		}
		commentObj = Comment.start(parent.gameObject, pos.z, strList, character, true);
		commentObj.transform.localPosition = pos;
		comment = commentObj.GetComponent<Comment>();
		comment.setCallBack(gameObject, "callBackNext");
	}

	void UpdateFirstTime() {
		// Ids 30101 and 30109 share one routine, and 30104–30107 share another; any other id
		// destroys the dialog.
		switch(raceId) {
		case 30100 : UpdateTriompheFirstTime();  break; // 凱旋門賞
		case 30103 : UpdateBreedersCupClassicFirstTime(); break; // ブリーダーズカップクラシック
		case 30101 :
		case 30109 : UpdateDubaiWorldCupFirstTime(); break; // ドバイ
		case 30104 :
		case 30105 :
		case 30106 :
		case 30107 : UpdateHongkongFirstTime(); break;
		case 30108 : UpdateKGVIQESFirstTime(); break;
		default:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	void UpdateNotFirstTime() {
		switch(raceId) {
		case 30100 : UpdateTriompheNotFirstTime();        break; // 凱旋門賞
		case 30103 : UpdateBreedersCupClassicNotFirstTime(); break; // ブリーダーズカップクラシック
		case 30101 :
		case 30109 : UpdateDubaiWorldCupNotFirstTime();      break; // ドバイ
		case 30104 :
		case 30105 :
		case 30106 :
		case 30107 : UpdateHongkongNotFirstTime(); break;
		case 30108 : UpdateKGVIQESNotFirstTime(); break;
		default:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	/// <summary>
	/// Trace: step 0 shows a comment and goes to 1. The callback moves it to 2, which plays a
	/// sound, shows a comment and goes to 3. The callback moves it to 4, which shows a comment and
	/// goes to 5. The last callback moves it to 6, which destroys the object.
	/// </summary>
	void UpdateTriompheFirstTime() {
		string comment;
		string face;
		switch(step) {
		case 0:
			comment  = Localiz.str[743];
			face     = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			SoundManager.playSe(SoundManager.SE.JOCKEY_APPEAR);
			string hoseName = (string)raceInfo["horse_name"];
			// The colour tag makes only the horse name green up to the next tag.
			comment = "[00FF00]" + hoseName + Localiz.str[744];
			face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 3:
			break;
		case 4:
			comment  = Localiz.str[745];
			face     = "common_message_face_0_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 5:
			break;
		case 6:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	/// <summary>
	/// One comment at step 0; after its callback, step 2 destroys the object.
	/// </summary>
	void UpdateTriompheNotFirstTime() {
		switch(step) {
		case 0:
			string name = (string)raceInfo["horse_name"];
			string raceName = getRaceName(raceId);
			string comment = Localiz.str[746] + name + Localiz.str[747] + raceName + Localiz.str[748];
			string face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	/// <summary>
	/// Same three-comment sequence and sound timing as the Arc de Triomphe routine, with different
	/// texts.
	/// </summary>
	void UpdateBreedersCupClassicFirstTime() {
		string comment;
		string face;
		switch(step) {	
		case 0:
			comment  = Localiz.str[749];
			face     = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			SoundManager.playSe(SoundManager.SE.JOCKEY_APPEAR);
			string name = (string)raceInfo["horse_name"];
			comment = "[00FF00]" + name + Localiz.str[750];
			face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 3:
			break;
		case 4:
			comment  = Localiz.str[751];
			face     = "common_message_face_0_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 5:
			break;
		case 6:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	void UpdateBreedersCupClassicNotFirstTime() {
		switch(step) {
		case 0:
			string name = (string)raceInfo["horse_name"];
			string raceName = getRaceName(raceId);
			string comment = Localiz.str[752] + name + Localiz.str[753] + raceName + Localiz.str[754];
			string face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	/// <summary>
	/// Here the horse name is in the first comment, and the sound plays with the second.
	/// </summary>
	void UpdateDubaiWorldCupFirstTime() {
		string comment;
		string face;
		switch(step) {	
		case 0:
			string name = (string)raceInfo["horse_name"];
			comment  = Localiz.str[755] + name + Localiz.str[756];
			face     = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			SoundManager.playSe(SoundManager.SE.JOCKEY_APPEAR);
			comment = Localiz.str[757];
			face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 3:
			break;
		case 4:
			comment  =  Localiz.str[758];
			face     = "common_message_face_0_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 5:
			break;
		case 6:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}
	void UpdateDubaiWorldCupNotFirstTime() {
		switch(step) {
		case 0:
			string name = (string)raceInfo["horse_name"];
			string comment = Localiz.str[759] + name + Localiz.str[760];
			string face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}


	/// <summary>
	/// race_count and race_id must be numeric strings; int.Parse throws otherwise, before playFlag
	/// has any effect.
	/// </summary>
	public void Show(GameObject layer, Hashtable overseaRaceInfo) {
		raceInfo   = overseaRaceInfo;
		playFlag   = true;
		anchorUp   = layer;
		raceCount  = int.Parse((string)overseaRaceInfo["race_count"]);
		raceId     = int.Parse((string)overseaRaceInfo["race_id"]);
		Debug.Log("raceId=" + raceId + ",raceCount=" + raceCount);
	}

	void UpdateHongkongFirstTime() {
		string comment;
		string face;
		// The race name is looked up on every frame this routine runs, since the id covers four
		// races.
		string raceName = getRaceName(raceId);
		switch(step) {
		case 0:
			SoundManager.playSe(SoundManager.SE.JOCKEY_APPEAR);
			string name = (string)raceInfo["horse_name"];
			comment = Localiz.str[768] + name + Localiz.str[769] + raceName + Localiz.str[770];
			face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			GameObject.Destroy(this.gameObject);
			break;						
		}
	}

	void UpdateHongkongNotFirstTime() {
		// Repeat visits play the same single comment as the first visit.
		UpdateHongkongFirstTime();
	}

	/// <summary>
	/// Four comments at steps 0, 2, 4 and 6; step 8 destroys the object.
	/// </summary>
	void UpdateKGVIQESFirstTime() {
		string name = (string)raceInfo["horse_name"];
		string comment;
		string face;
		switch(step) {	
		case 0:
			comment  = Localiz.str[839];
			face     = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			SoundManager.playSe(SoundManager.SE.JOCKEY_APPEAR);
			comment = Localiz.str[840] + name + Localiz.str[841];
			face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 3:
			break;
		case 4:
			comment  = Localiz.str[842];
			face     = "common_message_face_0_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 5:
			break;
		case 6:
			comment  = Localiz.str[843];
			face     = "common_message_face_0_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 7:
			break;
		case 8:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	void UpdateKGVIQESNotFirstTime() {
		switch(step) {
		case 0:
			string name = (string)raceInfo["horse_name"];
			string comment = Localiz.str[840] + name + Localiz.str[81];
			string face    = "common_message_face_1_0";
			setComment(new string[]{comment}, commentPosition, face);
			++step;
			break;
		case 1:
			break;
		case 2:
			GameObject.Destroy(this.gameObject);
			break;
		}
	}

	/// <summary>
	/// Registered through setComment. Each finished comment moves a waiting odd step to the next
	/// even step.
	/// </summary>
	void callBackNext() {
		++commentIndex;
		++step;
	}

	/// <summary>
	/// 30101 and 30109 map to the same name; an unknown id returns an empty string.
	/// </summary>
	string getRaceName(int raceId) {
		string ret = string.Empty;

		switch(raceId) {
		case 30100 : ret = Localiz.str[761]; break;
		case 30103 : ret = Localiz.str[762]; break;
		case 30101 : ret = Localiz.str[763]; break;
		case 30109 : ret = Localiz.str[763]; break;
		case 30104 : ret = Localiz.str[764]; break;
		case 30105 : ret = Localiz.str[765]; break;
		case 30106 : ret = Localiz.str[766]; break;
		case 30107 : ret = Localiz.str[767]; break;
		case 30108 : ret = Localiz.str[848];  break;
		default: break;
		}

		return ret;
	}
}
