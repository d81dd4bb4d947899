/*
 * Builds the starting gate model for a race and plays its opening animation. setGate picks a gate
 * prefab from the track ID and places it beside a reference horse. It registers the prefab's open
 * animation under the gate name and, for the shared gate model, swaps in a texture for the track.
 * openGate depends on that registration because it plays the clip named after the model, and
 * destroyGate removes the whole object holding the gate.
 */
using UnityEngine;

public class RaceGate : SuperGameObject
{
    // ゲートモデル
    private GameObject gateModel  = null;

    /// <summary>
    /// Returns the chosen prefab name whether or not it could be instantiated; tracks 11, 12 and 26
    /// to 30 have their own models, and every other ID uses the shared model with useCommon set.
    /// </summary>
    public string setGate(int raceTrackID, float gateAngle, RaceHorse horseZero)
    {
        string gateName;
        bool useCommon  = false;

        switch(raceTrackID)
        {
        case 11://Maydan turf
            gateName = "gateMaydan";
            break;
        case 12://Longchamp turf
            gateName = "gateLongChamp";
            break;
        case 26:
            gateName = "gateSantaanita";
            break;
        case 27:
            gateName = "gateShatin";
            break;
        case 28:
            gateName = "gateAscot";
            break;
        case 29:
        case 30:
            gateName = "gateHappyvalley";
            break;
        default:
            gateName = "gateJapan";
            useCommon   = true;
            break;
        }
        
        gateModel = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/gates/" + gateName));

        if( gateModel != null )
        {
            // The name is reset to the prefab name so openGate can rebuild the clip name from it,
            // since Instantiate would otherwise append (Clone).
            gateModel.name = gateName;
            // Parenting to this object means destroyGate also removes the model.
            gateModel.transform.parent	= this.gameObject.transform;
            gateModel.transform.localScale	= new Vector3(0.735f,0.9f,1.0f);
            // y is turned 90 degrees so the gate lies across the track.
            gateModel.transform.eulerAngles	= new Vector3( horseZero.gameObject.transform.eulerAngles.x, 	// x
                                                         horseZero.gameObject.transform.eulerAngles.y + 90,	// y
                                                         horseZero.gameObject.transform.eulerAngles.z);	// z
            // The gate starts at the reference horse's position and is then moved along its own
            // rotated axes, 5.5 units to one side and 1.5 along local z; horses marked inverse get
            // the mirrored side.
            gateModel.transform.position	= horseZero.gameObject.transform.position;
            if(horseZero.inverse)gateModel.transform.Translate(new Vector3(-5.5f,0,1.5f));
            else gateModel.transform.Translate(new Vector3(5.5f,0,1.5f));
            // The clip is loaded by the gate name plus Open and registered under that same key.
            gateModel.transform.animation.AddClip(Resources.Load("animations/gate/" + gateName + "Open") as AnimationClip, gateName + "Open");
            
            // テクスチャ変更
            if(useCommon)
            {
                string kaisai = string.Empty;
                switch(raceTrackID)
                {
                case 0:     kaisai  = "sapporo";        break;
                case 1:     kaisai  = "hakodate";       break;
                case 2:     kaisai  = "fukushima";      break;
                case 3:     kaisai  = "niigata";        break;
                case 4:     kaisai  = "tokyo";          break;
                case 5:     kaisai  = "nakayama";       break;
                case 6:     kaisai  = "chukyo";         break;
                case 7:     kaisai  = "kyoto";          break;
                case 8:     kaisai  = "hanshin";        break;
                case 9:     kaisai  = "kokura";         break;
                case 18:    kaisai  = "morioka";        break;
                case 16:
                case 17:    kaisai  = "kawasaki";       break;
                case 13:    kaisai  = "hunabashi";      break;
                case 14:
                case 15:    kaisai  = "oimati";         break;
                case 19:    kaisai  = "urawa";          break;
                case 20:
                case 23:    kaisai  = "seoul";          break;
                case 21:
                case 24:    kaisai  = "pusan";          break;
                case 22:
                case 25:    kaisai  = "jeju";           break;
                case 26:    kaisai  = "santaanita";     break;
                case 27:    kaisai  = "shatin";         break;
                case 28:    kaisai  = "ascot";          break;
                case 29:
                case 30:    kaisai  = "happyvalley";    break;
                default:    break;
                }

                // For example, ID 4 loads textures/gate/rt_gate03_tokyo, which replaces the main
                // texture of the first material on the child polySurface820.
                Texture gateTexture = Resources.Load("textures/gate/rt_gate03_" + kaisai) as Texture;
                Transform gate = gateModel.transform.FindChild("polySurface820");
                gate.renderer.materials[0].SetTexture("_MainTex", gateTexture);
            }
        }

        return gateName;
    }
    
    // ゲートテクスチャ変更
    public void changeTexture()
    {
        
    }

    // ゲートを開く
    public void openGate()
    {
        // Plays the clip registered by setGate; with no gate only a warning is logged, but the
        // gate sound plays in both cases.
        if(gateModel != null)
        {
            gateModel.transform.animation.Play(gateModel.name + "Open");
        }
        else
        {
            Debug.LogWarning("(RaceGate : No animation played because there was no gate)");
        }
        SoundManager.playSe(SoundManager.SE.GATE_OPEN);
    }
	
	// ゲートを消す
	public void destroyGate()
    {
		// Destroys the GameObject carrying this component, which also removes the parented gate
		// model.
		Destroy (this.gameObject);
 	}
}
