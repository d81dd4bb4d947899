/*
 * Puts a spinning diamond marker above a race horse and colours it by the horse's pointer type,
 * always red for the player's horse. Start builds the marker, Update turns it, OnDestroy removes
 * it.
 */
using UnityEngine;

public class RaceHorseDiamond : MonoBehaviour {
	
	private GameObject pointer;
	
	/// <summary>
	/// Values of RaceHorse.pointerType; Start maps 1 to 6 to a texture and leaves 0 untextured.
	/// </summary>
	public const int DP_NONE = 0;
	public const int DP_PLAYER_RED = 1;
	public const int DP_LEGEND_YELLOW = 2;
	public const int DP_LEGEND_BLUE = 3;
	public const int DP_LEGEND_ALL_RED = 4;
	public const int DP_LEGEND_ALL_BLUE = 5;
	public const int DP_LEGEND_ALL_YELLOW = 6;
	
	void Start () {
		pointer = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/diamondPointer"));
		pointer.transform.parent = gameObject.transform.GetChild(0).transform;
		pointer.transform.localPosition = new Vector3(0, 2.5f,0);
		pointer.transform.localScale = new Vector3(1.5f, 2f, 2f);
		
		RaceHorse horse = gameObject.GetComponent<RaceHorse>();
		switch (horse.pointerType) {
			case 1: updateTexture("diamondPointerRedP"); break;
			case 2: updateTexture("diamondPointerYellowL"); break;
			case 3: updateTexture("diamondPointerBlueL"); break;
			case 4: updateTexture("diamondPointerAllRed"); break;
			case 5: updateTexture("diamondPointerAllBlue"); break;
			case 6: updateTexture("diamondPointerAllYellow"); break;
		}
		// Runs after the switch, so the player's red overrides any pointer type.
		if( gameObject.GetComponent<RaceHorse>().isPlayer )
        {
            updateTexture("diamondPointerRedP");
		}
		
	}
	
	/// <summary>
	/// Set once the pointer is found missing; Update then does nothing, so the warning logs only
	/// once.
	/// </summary>
	bool loggedWarning = false;
	
	void Update () {
    	
		if (loggedWarning) {
			return;
		}
		
		if (pointer != null) {
			// Turns 10 degrees per frame about y while holding x at -90.
			pointer.transform.eulerAngles = new Vector3(-90f, pointer.transform.eulerAngles.y + 10, 0);
		}
		else {
			Debug.LogWarning("(RaceHorseDiamond) : diamond pointer was null");
			loggedWarning = true;
		}
		
	}
    	
	void OnDestroy() {
		Destroy(pointer);
	}
	
	public void updateTexture (string textureName) {
		// Needs the pointer, so call it after Start; it sets the first material's main texture.
		Texture tex = (Texture)Resources.Load("textures/race/effects/" + textureName);
		pointer.renderer.materials[0].SetTexture("_MainTex" ,tex);
	}
}
