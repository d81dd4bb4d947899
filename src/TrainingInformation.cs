/*
 * Shows a training result panel with a rank and an arrow for each stat, and animates the ranks
 * that changed. Awake builds the panel off screen, finds its rank and arrow objects by name and
 * starts a coroutine. setDefaultHorseParam then fills in the before ranks and the arrows and keeps
 * both the before and after values. Two seconds after Awake the coroutine moves the panel into
 * view and scales it in. If powerUpFlag is set, it also swaps in the after rank for each changed
 * stat and enables that rank's scale tween. All values arrive as strings in Hashtables keyed by
 * stat name.
 */
using UnityEngine;
using System.Collections;

public class TrainingInformation : MonoBehaviour {
	private const int RANK_D = 0;
	private const int RANK_D_PLUS = 1;
	private const int RANK_C = 2;
	private const int RANK_C_PLUS = 3;
	private const int RANK_B = 4;
	private const int RANK_B_PLUS = 5;
	private const int RANK_A = 6;
	private const int RANK_AA = 7;
	private const int RANK_A_PLUS = 8;
	private const int RANK_S = 9;
	private const int RANK_SPLUS = 10;
	private const int RANK_SS = 11;
	private const int RANK_P = 12;
	
	private const int ARROW_OFF = 0;
	private const int ARROW_YELLOW = 1;
	private const int ARROW_ORANGE = 2;
	private const int ARROW_RED = 3;

	/// <summary>
	/// Replaced in Awake by the scene object named Anchor(Up), which becomes the panel's parent.
	/// </summary>
	public GameObject anchorUpObj = null;

	//Home引数
	public bool powerUpFlag = true;
	
	/// <summary>
	/// Map each stat name to its arrow or rank object and are filled in Awake; the distance entry
	/// in ranks is a label, not a sprite.
	/// </summary>
	System.Collections.Hashtable arrows = new System.Collections.Hashtable();
	System.Collections.Hashtable ranks = new System.Collections.Hashtable();

	GameObject informationWindow = null;

	/// <summary>
	/// Hold the strings passed to setDefaultHorseParam; changeIconCoroutine compares them per stat,
	/// so they must be filled before it runs.
	/// </summary>
	Hashtable beforeRank = new Hashtable();
	Hashtable afterRank = new Hashtable();

	void Awake() {
		// The panel starts at half scale, far outside the view, and stays hidden until
		// initCoroutine moves it.
		informationWindow = (GameObject)Instantiate((GameObject) Resources.Load("prefabs/training/trainingInformation"));
		anchorUpObj = GameObject.Find("Anchor(Up)").gameObject;
		informationWindow.transform.parent = anchorUpObj.transform;

		informationWindow.transform.localScale = new Vector3(0.5f,0.5f,1.0f);
		informationWindow.transform.localPosition = new Vector3(-1000.0f,-1000.0f,0.0f);
		
		// GameObject.Find searches every active object in the scene by name, so these lookups
		// depend on the panel just instantiated holding these names.
		ranks["speed"] = GameObject.Find("speedRank");
		ranks["stamina"] = GameObject.Find("staminaRank");
		ranks["explosiveness"] = GameObject.Find("explosivenessRank");
		ranks["nature"] = GameObject.Find("natureRank");
		ranks["temperament"] = GameObject.Find("temperamentRank");
		ranks["gate"] = GameObject.Find("gateRank");
		ranks["distance"] = GameObject.Find("distanceLabel");
		
		arrows["speed"] = GameObject.Find("speedArrow");
		arrows["stamina"] = GameObject.Find("staminaArrow");
		arrows["explosiveness"] = GameObject.Find("explosivenessArrow");
		arrows["nature"] = GameObject.Find("natureArrow");
		arrows["temperament"] = GameObject.Find("temperamentArrow");
		arrows["gate"] = GameObject.Find("gateArrow");
		arrows["distance"] = GameObject.Find("distanceArrow");
		

		((GameObject)arrows["speed"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["stamina"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["explosiveness"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["nature"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["temperament"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["gate"]).AddComponent<TrainingArrowEffect>();
		((GameObject)arrows["distance"]).AddComponent<TrainingArrowEffect>();

		// Started by name. Its 2-second wait leaves time for setDefaultHorseParam to be called
		// before the after ranks are read.
		base.StartCoroutine("initCoroutine");
	}

	/// <summary>
	/// Every value must be a string. Ranks and arrows go through int.Parse, which throws on null or
	/// non-numeric text, while distance is shown as it is. Rank sprites are found under the panel
	/// by child name, and an arrow code of 0 hides that arrow.
	/// </summary>
	public void setDefaultHorseParam(Hashtable before,Hashtable upArrow,Hashtable after) {
		setRankSprite(int.Parse(before["speed"]as string),informationWindow.transform,"speedRank","sdf");
		setRankSprite(int.Parse(before["stamina"]as string),informationWindow.transform,"staminaRank","sdf");
		setRankSprite(int.Parse(before["explosiveness"]as string),informationWindow.transform,"explosivenessRank","sdf");
		setRankSprite(int.Parse(before["nature"]as string),informationWindow.transform,"natureRank","sdf");
		setRankSprite(int.Parse(before["temperament"]as string),informationWindow.transform,"temperamentRank","sdf");
		setRankSprite(int.Parse(before["gate"]as string),informationWindow.transform,"gateRank","sdf");
		
		GameObject tmpRankObj = (GameObject)ranks["distance"];
		tmpRankObj.GetComponent<UILabel>().text = before["distance"]as string;

		//上向き矢印
		swapArrow((GameObject)arrows["speed"],int.Parse(upArrow["speed"]as string));
		swapArrow((GameObject)arrows["stamina"],int.Parse(upArrow["stamina"]as string));
		swapArrow((GameObject)arrows["explosiveness"],int.Parse(upArrow["explosiveness"]as string));
		swapArrow((GameObject)arrows["nature"],int.Parse(upArrow["nature"]as string));
		swapArrow((GameObject)arrows["temperament"],int.Parse(upArrow["temperament"]as string));
		swapArrow((GameObject)arrows["gate"],int.Parse(upArrow["gate"]as string));
		swapArrow((GameObject)arrows["distance"],int.Parse(upArrow["distance"]as string));

		// Only the raw strings are kept here; they are parsed again when the change check runs.
		beforeRank["speed"]			= before["speed"];
		beforeRank["stamina"]		= before["stamina"];
		beforeRank["explosiveness"]	= before["explosiveness"];
		beforeRank["nature"]		= before["nature"];
		beforeRank["temperament"]	= before["temperament"];
		beforeRank["gate"]			= before["gate"];
		beforeRank["distance"]		= before["distance"];

		afterRank["speed"]			= after["speed"];
		afterRank["stamina"]		= after["stamina"];
		afterRank["explosiveness"]	= after["explosiveness"];
		afterRank["nature"]			= after["nature"];
		afterRank["temperament"]	= after["temperament"];
		afterRank["gate"]			= after["gate"];
		afterRank["distance"]		= after["distance"];
	}

	private IEnumerator initCoroutine() {

        // If powerUpFlag is set and setDefaultHorseParam has not run by the end of this wait,
        // parsing the empty afterRank entries throws.
        yield return new WaitForSeconds( 2.0f );

		//画面外からメインカメラ内に(-370)にもってくる
		//大きくしながらTweenで出す
		informationWindow.transform.localPosition = new Vector3(0.0f,-370.0f,0.0f);
		// The TweenScale is added with its default settings and only its duration is changed.
		TweenScale scale = informationWindow.AddComponent<TweenScale>();
		scale.duration = 0.55f; //出す時間、ゆっくりか法都さを選べる(SlidinTime)

		// Runs synchronously despite its name, since it is a plain method and not an iterator.
		if(powerUpFlag)changeIconCoroutine();
		yield break;
	}

	private void changeIconCoroutine() {
			//関数でまとめるより似ている構造にして自由に触れるようにしておいた方が良い。

		GameObject rankTmp1 = (GameObject)ranks["speed"];

		GameObject rankTmp2 = (GameObject)ranks["stamina"];
		
		GameObject rankTmp3 = (GameObject)ranks["explosiveness"];
		
		GameObject rankTmp4 = (GameObject)ranks["nature"];
		
		GameObject rankTmp5 = (GameObject)ranks["temperament"];
		
		GameObject rankTmp6 = (GameObject)ranks["gate"];
		
		GameObject rankTmp7 = (GameObject)ranks["distance"];

		//上昇があったステータスのランクを何かにしてそれをアニメーションさせる...らしい
		if (int.Parse(afterRank["speed"]as string) != int.Parse(beforeRank["speed"]as string)) {
			setRankSprite(int.Parse(afterRank["speed"]as string),informationWindow.transform,"speedRank","sdf");
			rankTmp1.GetComponent<TweenScale>().enabled = true;
		}

		if (int.Parse(afterRank["stamina"]as string) != int.Parse(beforeRank["stamina"]as string)) {
			setRankSprite(int.Parse(afterRank["stamina"]as string),informationWindow.transform,"staminaRank","");
			rankTmp2.GetComponent<TweenScale>().enabled = true;
		}

		if (int.Parse(afterRank["explosiveness"]as string) != int.Parse(beforeRank["explosiveness"]as string)) {
			setRankSprite(int.Parse(afterRank["explosiveness"]as string),informationWindow.transform,"explosivenessRank","");
			rankTmp3.GetComponent<TweenScale>().enabled = true;
		}

		if (int.Parse(afterRank["nature"]as string) != int.Parse(beforeRank["nature"]as string)) {
			setRankSprite(int.Parse(afterRank["nature"]as string),informationWindow.transform,"natureRank","");
			rankTmp4.GetComponent<TweenScale>().enabled = true;
		}

		if (int.Parse(afterRank["temperament"]as string) != int.Parse(beforeRank["temperament"]as string)) {
			setRankSprite(int.Parse(afterRank["temperament"]as string),informationWindow.transform,"temperamentRank","");
			rankTmp5.GetComponent<TweenScale>().enabled = true;
		}

		if (int.Parse(afterRank["gate"]as string) != int.Parse(beforeRank["gate"]as string)) {
			setRankSprite(int.Parse(afterRank["gate"]as string),informationWindow.transform,"gateRank","");
			rankTmp6.GetComponent<TweenScale>().enabled = true;
		}

		//stringだからCompareToを使うのがよいと思った(遠目表示があるから)
		if ((afterRank["distance"]as string).CompareTo(beforeRank["distance"]as string) != 0) {
			GameObject tmpRankObj = (GameObject)ranks["distance"];
		tmpRankObj.GetComponent<UILabel>().text = afterRank["distance"]as string;
			rankTmp7.GetComponent<TweenScale>().enabled = true;
		}



	}

	private void swapTexture(GameObject gameObject,string textureName) {
		// The string "off" hides the object. Any other name, including null from an unknown arrow
		// code, shows the object and assigns the name if it has a UISprite.
		if(textureName == "off") {
			gameObject.SetActive(false);
			return;
		}

		else gameObject.SetActive(true);
		UISprite sprite = gameObject.GetComponent<UISprite>();
		if(sprite != null) {
			sprite.spriteName = textureName;
		}
	}
	
	private void swapArrow(GameObject gameObject,int textureName) {
		swapTexture(gameObject,getArrowTexture(textureName));

		//開始する黄色い矢印番号（例えば黄色で勝手に光る）を設定してる

		TrainingArrowEffect trainingArrowEffect = gameObject.transform.GetComponent<TrainingArrowEffect>();
		
		if(trainingArrowEffect != null) {
			trainingArrowEffect.arrowType = textureName;
		}
	}
	
	
	private string getArrowTexture(int textureInt) {
		// Codes 0 to 3 map to off or one of three arrow sprites; any other code returns null.
		switch(textureInt) {
		case ARROW_OFF:return "off";
		case ARROW_YELLOW:return "TrainingSelectArrow1";
		case ARROW_ORANGE:return "TrainingSelectArrow2";
		case ARROW_RED:return "TrainingSelectArrow3";
		}
		return null;
	}
	
	private string getRankTexture(int textureInt) {
		// Maps only the two-digit codes listed to FarmStatusRank sprite names; any other code
		// returns null.
		switch(textureInt) {
		//aup++
		case 40:return "FarmStatusRankA";
		case 42:return "FarmStatusRankAA";
		case 41:return "FarmStatusRankAPlus";
		//sup++
		case 50:return "FarmStatusRankS";
		case 51:return "FarmStatusRankSPlus";
		case 52:return "FarmStatusRankSS";	
		
		//bup
		case 30:return "FarmStatusRankB";
		case 31:return "FarmStatusRankBPlus";
		
		//cup
		case 20:return "FarmStatusRankC";
		case 21:return "FarmStatusRankCPlus";
		
		//dup
		case 10:return "FarmStatusRankD";
		case 11:return "FarmStatusRankDPlus";
		
		//pup++
		case 0:return "FarmStatusRankP";
		}
		return null;
	}

	protected void setRankSprite( int para , Transform panelPara, string spriteBase, string spritePlus ) {
		if ( panelPara == null) return;
		// The sprite name comes from UtilityProject.getRankSpriteName, and an empty result leaves
		// the sprite as it is.
		string spriteStr = UtilityProject.getRankSpriteName( para );
		if ( spriteStr.CompareTo( string.Empty ) != 0 )
		{
			// spriteBase is a child name under panelPara; if FindChild finds nothing, reading
			// .gameObject throws.
			GameObject rankSprite = panelPara.FindChild( spriteBase ).gameObject as GameObject;
			NGUISupport.changeSpriteImage( rankSprite, spriteStr );
		}
	}
}
