/*
 * Builds the same training panel as TrainingInformation but fills it at once in Awake with fixed
 * ranks and arrows instead of values passed in. It places the panel at full scale at its on-screen
 * position, finds the rank and arrow objects by name and gives each arrow a TrainingArrowEffect.
 * It then sets the sprites through swapRank and swapArrow, which both route through swapTexture.
 */
using UnityEngine;
using System.Collections;

public class TrainingInformation_old : MonoBehaviour {
	/// <summary>
	/// These rank codes run from 0 to 12, only index getRankTexture in this class and differ from
	/// the numbering in TrainingInformation.
	/// </summary>
	private const int RANK_A = 0;
	private const int RANK_AA = 1;
	private const int RANK_A_PLUS = 2;
	private const int RANK_B = 3;
	private const int RANK_B_PLUS = 4;
	private const int RANK_C = 5;
	private const int RANK_C_PLUS = 6;
	private const int RANK_D = 7;
	private const int RANK_D_PLUS = 8;
	private const int RANK_P = 9;
	private const int RANK_S = 10;
	private const int RANK_SPLUS = 11;
	private const int RANK_SS = 12;
	
	private const int ARROW_OFF = 0;
	private const int ARROW_YELLOW = 1;
	private const int ARROW_ORANGE = 2;
	private const int ARROW_RED = 3;
	
	System.Collections.Hashtable arrows = new System.Collections.Hashtable();
	System.Collections.Hashtable ranks = new System.Collections.Hashtable();
	
	void Awake() {
		// The panel is only a local variable here; just the hashtables keep references to its
		// parts.
		GameObject informationWindow = (GameObject)Instantiate((GameObject) Resources.Load("prefabs/training/trainingInformation"));
		GameObject uI_Root =  GameObject.Find("Anchor(Up)").gameObject;
		informationWindow.transform.parent = uI_Root.transform;

		informationWindow.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		informationWindow.transform.localPosition = new Vector3(0.0f,-370.0f,0.0f);
		
		ranks["speed"] = GameObject.Find("speedRank");
		ranks["stamina"] = GameObject.Find("staminaRank");
		ranks["explosiveness"] = GameObject.Find("explosivenessRank");
		ranks["nature"] = GameObject.Find("natureRank");
		ranks["temperament"] = GameObject.Find("temperamentRank");
		ranks["gate"] = GameObject.Find("gateRank");
		// Distance is found as distanceRank and gets a rank sprite, unlike the text label used in
		// TrainingInformation.
		ranks["distance"] = GameObject.Find("distanceRank");
		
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
		
		// Each rank object is activated and given a sprite; for example, RANK_SS is 12, which
		// getRankTexture maps to rankSS.
		swapRank((GameObject)ranks["speed"],RANK_SS);
		swapRank((GameObject)ranks["stamina"],RANK_D);
		swapRank((GameObject)ranks["explosiveness"],RANK_C_PLUS);
		swapRank((GameObject)ranks["nature"],RANK_B);
		swapRank((GameObject)ranks["temperament"],RANK_A);
		swapRank((GameObject)ranks["gate"],RANK_A);
		swapRank((GameObject)ranks["distance"],RANK_P);
		
		// ARROW_OFF hides the speed and temperament arrows; the other arrows are shown with a
		// colored arrow sprite.
		swapArrow((GameObject)arrows["speed"],ARROW_OFF);
		swapArrow((GameObject)arrows["stamina"],ARROW_YELLOW);
		swapArrow((GameObject)arrows["explosiveness"],ARROW_ORANGE);
		swapArrow((GameObject)arrows["nature"],ARROW_RED);
		swapArrow((GameObject)arrows["temperament"],ARROW_OFF);
		swapArrow((GameObject)arrows["gate"],ARROW_YELLOW);
		swapArrow((GameObject)arrows["distance"],ARROW_ORANGE);
	}
	
	private void swapTexture(GameObject gameObject,string textureName) {
		// The name "off" deactivates the object and returns early; a null name still activates it.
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
	
	/// <summary>
	/// The arrow code is copied to TrainingArrowEffect.arrowType even when the arrow is hidden.
	/// </summary>
	private void swapArrow(GameObject gameObject,int textureName) {
		swapTexture(gameObject,getArrowTexture(textureName));
		TrainingArrowEffect trainingArrowEffect = gameObject.transform.GetComponent<TrainingArrowEffect>();
		
		if(trainingArrowEffect != null) {
			trainingArrowEffect.arrowType = textureName;
		}
	}
	
	private void swapRank(GameObject gameObject,int textureName) {
		swapTexture(gameObject,getRankTexture(textureName));
	}
	
	
	private string getArrowTexture(int textureInt) {
		switch(textureInt) {
		case ARROW_OFF:return "off";
		case ARROW_YELLOW:return "arrowYellow";
		case ARROW_ORANGE:return "arrowOrange";
		case ARROW_RED:return "arrowRed";
		}
		return null;
	}
	
	/// <summary>
	/// Unknown codes return null, which swapTexture treats as visible with a null sprite name.
	/// </summary>
	private string getRankTexture(int textureInt) {
		switch(textureInt) {
		case RANK_A:return "rankA";
		case RANK_AA:return "rankAA";
		case RANK_A_PLUS:return "rankAPlus";
		case RANK_B:return "rankB";
		case RANK_B_PLUS:return "rankBPlus";
		case RANK_C:return "rankC";
		case RANK_C_PLUS:return "rankCPlus";
		case RANK_D:return "rankD";
		case RANK_D_PLUS:return "rankDPlus";
		case RANK_P:return "rankP";
		case RANK_S:return "rankS";
		case RANK_SPLUS:return "rankSPlus";
		case RANK_SS:return "rankSS";
		}
		return null;
	}
}
