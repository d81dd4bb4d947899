/*
 * On start, registers the "Anchor(Up)" child with ResolutionSupport and places a stretched,
 * black-tinted copy of a dummy prefab under it as a background. The anchor is unregistered again
 * on destroy.
 */
using UnityEngine;

public class StatusBarBase : MonoBehaviour {
	private GameObject panelAnchorUp;

	void Start () {
		panelAnchorUp = transform.FindChild("Anchor(Up)").gameObject;
		ResolutionSupport.entryAnchorUp(panelAnchorUp);

		//黒い背景
		GameObject background = (GameObject)Instantiate(Resources.Load("prefabs/layers/layerFarm/parts/FarmDummy"));
		background.transform.parent = panelAnchorUp.transform;
		// Stretches the dummy 90 times wide and 6 times tall, then places it 500 units up and at z
		// -1000 within the anchor.
		background.transform.localScale = new Vector3(90.0f, 6.0f, 1.0f);
		background.transform.localPosition = new Vector3(0.0f, 500.0f, -1000.0f);

		GameObject spriteBackground = background.transform.FindChild("Sprite (CommonDummy)").gameObject;
		NGUISupport.changeSpriteColor(spriteBackground, new Color(0,0,0,1));
	}

	void Update () {

	}

	void OnDestroy() {
		// panelAnchorUp is set only in Start, so this passes null if Start never ran.
		ResolutionSupport.clearAnchorUp(panelAnchorUp);
	}
}
