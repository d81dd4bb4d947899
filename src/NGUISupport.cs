/*
 * Static helpers that enable, recolor and reskin NGUI buttons, sprites, labels and textures,
 * either through components on the given GameObject or through its children named "Background" and
 * "Label". getButtonStatus reads back the UIButton state that ButtonEnable sets. Most methods call
 * GetComponent without a null check, so the object must carry the expected component.
 */
using UnityEngine;

public class NGUISupport : MonoBehaviour {

	public static void ButtonEnable(GameObject buttonObject, bool flag){
		// Saved here and written back at the end, so the transform ends as it started whatever the
		// component toggles change.
		Vector3 pos = buttonObject.transform.localPosition;
		Vector3 scale = buttonObject.transform.localScale;

		// Each button component that is present is enabled or disabled to match flag, and missing
		// ones are skipped.
		UIButton script = buttonObject.GetComponent<UIButton>();
		if (script) {
			script.enabled = flag;
		}
		UIButtonScale scaleScript = buttonObject.GetComponent<UIButtonScale>();
		if(scaleScript){
			scaleScript.enabled = flag;
		}
		UIButtonOffset offsetScript = buttonObject.GetComponent<UIButtonOffset>();
		if(offsetScript){
			offsetScript.enabled = flag;
		}
		UIButtonSound soundScript = buttonObject.GetComponent<UIButtonSound>();
		if(soundScript){
			soundScript.enabled = flag;
		}
		UIButtonMessage messaScript = buttonObject.GetComponent<UIButtonMessage>();
		if(messaScript){
			messaScript.enabled = flag;
		}

		Transform bgp = buttonObject.transform.FindChild("Background"); 
		GameObject bgo;
		UIWidget wid;
		if (bgp) {
			bgo = bgp.gameObject;
			wid = bgo.GetComponent<UIWidget>();
			if(wid){
				// A disabled button gets a mid-grey background and a lighter grey label, and an
				// enabled one returns to white.
				if (false == flag){
					wid.color = new Color(0.5f, 0.5f, 0.5f);
				}else{
					wid.color = new Color(1.0f, 1.0f, 1.0f);
				}
			}
		}

		Transform lap = buttonObject.transform.FindChild("Label");
		if (lap){
			GameObject lao = lap.gameObject;
			UILabel lab = lao.GetComponent<UILabel>();
			if(lab){
				if (false == flag){
					lab.color = new Color(0.75f, 0.75f, 0.75f);
				}else{
					lab.color = new Color(1.0f, 1.0f, 1.0f);
				}
			}
		}

		buttonObject.transform.localPosition = pos;
		buttonObject.transform.localScale = scale;
	}
	
	public static bool getButtonStatus(GameObject buttonObject){
		// Stays false when there is no UIButton, so a plain object reads as disabled.
		bool flag = false;

		UIButton script = buttonObject.GetComponent<UIButton>();
		if (script) {
			flag = script.enabled;
		}

		return flag;
	}
	
	public static void changeButtonImage(GameObject buttonObject, string spriteName){
		UIImageButton buttonScript = buttonObject.GetComponent<UIImageButton>();
		buttonScript.normalSprite = spriteName;
		buttonScript.hoverSprite = spriteName;
		buttonScript.pressedSprite = spriteName;
		// All three states share one sprite, so the target shows it at once and is resized to the
		// sprite's native size.
		buttonScript.target.spriteName = buttonScript.normalSprite;
		buttonScript.target.MakePixelPerfect();
	}
	
	public static string getButtonImageName(GameObject buttonObject){
		UIImageButton buttonScript = buttonObject.GetComponent<UIImageButton>();
		return buttonScript.normalSprite;
	}
	
	public static void changeSpriteImage(GameObject spriteObject, string spriteName, string atlasPath = null){
		UISprite spriteScript = spriteObject.GetComponent<UISprite>();
		if (atlasPath != null) {
			Debug.Log(atlasPath);
			// Loads the atlas prefab by Resources path, instantiates it and parents the copy under
			// the sprite, while a null path keeps the current atlas.
			GameObject prefab = Instantiate(Resources.Load(atlasPath)) as GameObject;
			UIAtlas atlas = prefab.GetComponent<UIAtlas>();
			spriteScript.atlas = atlas;
			prefab.transform.parent = spriteObject.transform;
		}
		spriteScript.spriteName = spriteName;
		spriteScript.MakePixelPerfect();
	}
	
	public static void changeSpriteImage(GameObject spriteObject, string spriteName, GameObject atlasObj){
		UISprite spriteScript = spriteObject.GetComponent<UISprite>();
		// A null atlas object keeps the sprite's current atlas and changes only the sprite name.
		if (null != atlasObj) {
			UIAtlas atlas = atlasObj.GetComponent<UIAtlas>();
			spriteScript.atlas = atlas;
		}
		spriteScript.spriteName = spriteName;
		spriteScript.MakePixelPerfect();
	}
	
	public static void changeSimpleTextureImage(GameObject spriteObject, Texture tex){
		UITexture texScript = spriteObject.GetComponent<UITexture>();
		
		texScript.mainTexture = tex;
	}
	
	public static void changeSpriteColor(GameObject spriteObject, Color color){
		UISprite spriteScript = spriteObject.GetComponent<UISprite>();
		spriteScript.color = color;
	}
	
	public static void changeLabelColor(GameObject labelObject, Color color){
		UILabel labelScript = labelObject.GetComponent<UILabel>();
		labelScript.color = color;
	}

	public static void changeButtonColor(GameObject buttonObject, Color color){
		// Tints the Background child's sprite and the Label child's text with the same color, and
		// skips whichever child is absent.
		Transform bgp = buttonObject.transform.FindChild("Background"); 
		GameObject bgo;
		if (bgp) {
			bgo = bgp.gameObject;
			NGUISupport.changeSpriteColor(bgo, color);
		}
		Transform lap = buttonObject.transform.FindChild("Label");
		if (lap){
			GameObject lao = lap.gameObject;
			NGUISupport.changeLabelColor(lao, color);
		}
	}

	public static float getLabelWidth(GameObject labelObject){
		UILabel labelScript = labelObject.GetComponent<UILabel>();
		Vector2 v = labelScript.relativeSize;
		Vector3 scale = labelObject.transform.localScale;
		// Multiplies relativeSize by the local x scale, so a relative width of 4 at scale 20 gives
		// 80.
		float w = v.x * scale.x;
		return w;
	}
}
