/*
 * Detects when the horse carrying this component crosses the finish line, shows a placement
 * effect, then fades it out and notifies listeners. Awake puts an unparented marker object at the
 * finish position for the current track. Update tests the horse against a rectangle around that
 * marker each frame, and the first hit destroys the marker and builds the effect. A single
 * GachaTween first drives the effect's grow-in scale and, after fadeOutAndDie restarts it, the
 * shrink and alpha fade. When the fade reaches zero, DEATH_EVENT subscribers run and the component
 * destroys itself, and OnDestroy removes the effect and the tween.
 */
using System;
using System.Collections;
using UnityEngine;

// ========================================================================================
// !!! レース終着判定クラス
// ========================================================================================
public class RaceFinishLineTracker : MonoBehaviour
{
    public delegate void EventHandler();
    private const int FIRST_PLACE				= 1;
    private const int SECOND_PLACE				= 2;
	private const int THIRD_PLACE				= 3;
	private const int FOURTH_PLACE				= 4;
	private const int FIFTH_PLACE				= 5;
	private const int SIXTH_PLACE				= 6;
	private const int SEVENTH_PLACE				= 7;
	private const int EIGHTH_PLACE				= 8;
	private const int NINTH_PLACE				= 9;
	private const int TENTH_PLACE				= 10;
	private const int ELEVENTH_PLACE			= 11;
	private const int TWELFTH_PLACE				= 12;
    /// <summary>
    /// Frames to wait after the effect appears before enabling the tween; scaling from the tween
    /// value already starts after 5 frames, so the effect keeps its tiny starting scale until the
    /// tween runs.
    /// </summary>
    private const int EFFECT_ENABLED_BUFFER     = 15;
	
	private const float AREA_RADIUS				= 0.5f;
    /// <summary>
    /// Half-width of the finish rectangle along world x; its depth along z is fixed at 0.5 on each
    /// side in hitTestRectangle.
    /// </summary>
    private const float AREA_LENGTH             = 10.0f;
    private bool _timed                         = false;
    private bool startTween = false;
    /// <summary>
    /// Counts frames since the effect was created and keeps rising on every later frame.
    /// </summary>
    private int buffer = 0;
    // ゲート通過判定に必要な当たり判定オブジェクト格納変数
    private GameObject finishLine;
    private RaceHorse horseScript;
    // ゲート通過時に表示するエフェクト
    private GameObject rankEffect;
    // ゲート通過時に表示するエフェクトの速度制御
    private GachaTween tweener;
    // ゲート通過時に表示するエフェクトが終了したらtrueになるフラグ
    private bool endEffect    = false;
    // 時間指定したいときはこれをtrueにする
    private bool timedDeath   = false;
    /// <summary>
    /// Seconds since this component's first Update, not since the crossing; a timed fade can only
    /// begin once this passes 8.
    /// </summary>
    private float time = 0.0f;
    private EventHandler dl;

    /// <summary>
    /// Subscribers run once, when the fade-out tween reaches zero, just before the component
    /// destroys itself.
    /// </summary>
    public event EventHandler DEATH_EVENT{
        add{dl += value;}
        remove{dl -= value;}
    }

    // 初期化
    void Awake()
    {
        var manager = GameObject.Find("horses").GetComponent<RaceManager>();
        horseScript = this.gameObject.GetComponent<RaceHorse>();

        // The marker is a separate root object, so it stays fixed in the world instead of
        // following the horse.
        finishLine = new GameObject();
        finishLine.transform.parent = null;
        finishLine.name = "finishLine";

        // Keys are a track name followed by a terrain value, matching the concatenation used at
        // the end of Awake.
        Hashtable trackLocation = new Hashtable();
        trackLocation["Sapporo0"] = new Vector3(-140.0f, 0.0f, 204.0f);
        trackLocation["Sapporo1"] = new Vector3(-114.5f, 0.0f, 204.0f);
        trackLocation["Nakayama0"] = new Vector3(-140.8f, 0.0f, 81.7f);
        trackLocation["Nakayama1"] = new Vector3(-106.8f, 0.0f, 81.7f);
        trackLocation["Hanshin0"] = new Vector3(-102.8f, 0.0f, 282.9f);
        trackLocation["Hanshin1"] = new Vector3(-75.9f, 0.0f, 280.7f);
        trackLocation["Hakodate0"] = new Vector3(-101.5f, 0.0f, 235.2f);
        trackLocation["Hakodate1"] = new Vector3(-75.1f, 0.0f, 235.2f);
        trackLocation["Tokyo0"] = new Vector3(-138.1f, 0.0f, -197.0f);
        trackLocation["Tokyo1"] = new Vector3(-112.0f, 0.0f, -193.0f);
        trackLocation["Kokura0"] = new Vector3(-127.7f, 0.0f, 176.9f);
        trackLocation["Kokura1"] = new Vector3(-103.8f, 0.0f, 173.9f);
        trackLocation["Fukushima0"] = new Vector3(-115.4f, 0.0f, 185.0f);
        trackLocation["Fukushima1"] = new Vector3(-91.5f, 0.0f, 182.3f);
        trackLocation["Chukyo0"] = new Vector3(-140.7f, 0.0f, -204.4f);
        trackLocation["Chukyo1"] = new Vector3(-114.3f, 0.0f, -202.1f);
        trackLocation["Niigata0"] = new Vector3(-128.5f, 0.0f, -153.9f);
        trackLocation["Niigata1"] = new Vector3(-103.9f, 0.0f, -153.9f);
        trackLocation["Kyoto0"] = new Vector3(-102.9f, 0.0f, 206.6f);
        trackLocation["Kyoto1"] = new Vector3(-75.7f, 0.0f, 202.2f);
        trackLocation["Meydan1"] = new Vector3(-132.6f, 0.0f, -54.3f);
        trackLocation["Meydan2"] = new Vector3(-132.6f, 0.0f, -54.3f);
        trackLocation["Longchamp0"] = new Vector3(-62.17f, 0.0f, 269.8f);
        trackLocation["Funabashi1"] = new Vector3(-112.2f, 0.0f, -116.8f);
        trackLocation["Kawasaki1"] = new Vector3(-43.50f, 0.0f, -87.35f);
        trackLocation["KawasakiNight1"] = new Vector3(-43.50f, 0.0f, -87.35f);
        trackLocation["Morioka1"] = new Vector3(-136.0f, 0.0f, 158.3f);
        trackLocation["Oi1"] = new Vector3(-95.8f, 0.0f, 118.0f);
        trackLocation["OiNight1"] = new Vector3(-95.8f, 0.0f, 118.0f);
        trackLocation["Urawa1"] = new Vector3(-115.9f, 0.0f, -78.30f);
        trackLocation["Seoul0"] = new Vector3(-90.8f, 0.0f, -170.8f);
        trackLocation["Seoul1"] = new Vector3(-121.8f, 0.0f, -172.03f);
        trackLocation["Pusan1"] = new Vector3(-159.5f, 0.0f, -202.1f);
        trackLocation["Jeju1"] = new Vector3(-100.0f, 0.0f, 107.0f);
        trackLocation["SeoulNight0"] = new Vector3(-90.8f, 0.0f, -170.8f);
        trackLocation["SeoulNight1"] = new Vector3(-121.8f, 0.0f, -172.03f);
        trackLocation["PusanNight1"] = new Vector3(-159.5f, 0.0f, -202.1f);
        trackLocation["JejuNight1"] = new Vector3(-100.0f, 0.0f, 107.0f);
        trackLocation["Santaanita0"] = new Vector3(-155.6f, 0.0f, -109.5f);
        trackLocation["Santaanita1"] = new Vector3(-181.0f, 0.0f, -109.5f);
        trackLocation["Shatin0"] = new Vector3(-121.99f, 0.0f, 224.42f);
        trackLocation["Ascot0"] = new Vector3(-90.8f, 0.0f, 427.75f);
        trackLocation["Happyvalley0"] = new Vector3(-81.24f, 0.0f, 161.86f);
        trackLocation["HappyvalleyNight0"] = new Vector3(-81.24f, 0.0f, 161.86f);

        Debug.Log (manager.track + "" + manager.terrain);
        // For example, track Tokyo with terrain 0 looks up Tokyo0; a key absent from the table
        // returns null, and the unboxing cast to Vector3 then throws.
        finishLine.transform.position = (Vector3)trackLocation[manager.track + "" + manager.terrain];
    }

    // ========
    // 当たり判定処理
    // ========
    void Update()
    {
        time += Time.deltaTime;

        if(horseScript == null) return;

        // Once the effect exists, the frame count first allows scaling (after 5 frames) and then
        // turns the tween on (after EFFECT_ENABLED_BUFFER frames).
        if(rankEffect != null){  
			buffer++;
            if (buffer > 5)
            	startTween  = true;
			if(buffer > EFFECT_ENABLED_BUFFER) tweener.enabled = true;
		}
		if(tweener != null && rankEffect != null && startTween){
			if( tweener.ended == false ) {
				// This also runs during the fade-out, because the same tweener is restarted, so
				// the effect shrinks from 1 to 0 while its alpha drops.
				rankEffect.transform.localScale = new Vector3(tweener.value, tweener.value, 1.0f);
			}
			else if( tweener.ended == true && timedDeath
                && time > 8.0f) {
                // Reached only when timed was set, the grow-in has ended and more than 8 seconds
                // have passed; clearing timedDeath stops the tween from being restarted on every
                // later frame.
                fadeOutAndDie();
                timedDeath  = false;
            }
		}
		
		// エフェクト終了したらゴール地点を消すようにする
		if(endEffect == true && tweener.ended == false){

		    // During the fade the tweener value runs from 1 to 0 and is copied to the placement
		    // sprite's alpha; if the effect object is already gone, the component just destroys
		    // itself.
		    if(rankEffect != null){
				var effect = rankEffect.transform.FindChild("placement");
				if(effect != null)
					effect.transform.GetComponent<UISprite>().alpha = tweener.value;
			}
			else Destroy(this);
			if(tweener.value <= 0){
                // Listeners are notified before the component removes itself, which in turn
                // triggers OnDestroy and removes the effect.
                if(dl != null) dl();
				Destroy(this);
			}
		}
		
		// 当たり判定処理
		if(hitTestRectangle())
		{	
			// Deletes this horse's own marker. Once it is gone, the hit test stays false and
			// the effect is added only once.
			Destroy (finishLine);
			addRankEffect ();
		}

    }
    
    // ====
    // 終着エフェクト削除
    // ====
    void OnDestroy()
    {
        // Destroying the component also removes the effect object and the tween it created.
        Destroy(rankEffect);
        Destroy(tweener);
    }

    // ====
    // 終着エフェクト設定
    // ====
    private void addRankEffect()
	{
		rankEffect = (GameObject)Instantiate(Resources.Load("prefabs/race/raceSceneObjects/raceFinishLineEffect"));
		
		if(rankEffect != null)
		{
            // The effect is parented under whichever race layer is present, the offline layer
            // first and then the online one.
            var parent = GameObject.Find("layerRaceRace(Clone)");
            if(parent == null) parent = GameObject.Find("layerOnlineRaceSceneRace(Clone)");

            rankEffect.transform.parent = parent.transform;

            // ゲージをマンボウみたいに迫り出して表示するように
            rankEffect.transform.localScale = new Vector3(0.01f, 0.01f, 1.0f);
            
            var effect = rankEffect.transform.FindChild("placement");
            if(effect != null) {
                effect.localScale = new Vector3(283, 184, 1);
                // The tween runs from 0.01 to 1.0, matching the starting scale, but stays disabled
                // until Update enables it after EFFECT_ENABLED_BUFFER frames.
                tweener = rankEffect.AddComponent<GachaTween>();
                tweener.tween(50, 0.01f, 1.0f, GachaTween.TweenType.EASE_OUT);
                tweener.enabled = false;

                var manager = parent.GetComponent<RaceAllManager>();
                // The texture is set on the atlas's material, so it changes every sprite drawn
                // with that material, not only this one.
                if (manager != null && manager.placeTexture != null) {
                    var sprite = effect.GetComponent<UISprite>();
                    sprite.atlas.spriteMaterial.SetTexture("_MainTex", manager.placeTexture);
                }
            }
        }
    }

    /// <summary>
    /// Reads an asset bundle from the list's second element and puts its main asset on the
    /// placement sprite's atlas material; the loading state ends even when no effect exists yet.
    /// </summary>
    private void setPlaceTexture(ArrayList paraList)
    {
        var bundle = (AssetBundle)paraList [1];
        if (rankEffect != null)
        {
            var effect = rankEffect.transform.FindChild("placement");
            if (effect != null) {
                var sprite = effect.GetComponent<UISprite>();
                sprite.atlas.spriteMaterial.SetTexture("_MainTex", (Texture)bundle.mainAsset);
            }
        }

        SceneManager.Instance.nowLoadingEnd();
    }
    
    // ====
    // 終着エフェクトのフェードアウト
    // ====
    public void fadeOutAndDie()
	{
		// Restarts the same tweener from 1 to 0 linearly and sets endEffect so Update switches to
		// the fade; without a tween it does nothing.
		if(tweener != null){
			tweener.tween(100, 1.0f, 0.0f, GachaTween.TweenType.LINEAR);
			endEffect = true;
		}
	}
	
    /// <summary>
    /// Setting true arms the timed fade in Update; setting false later does not disarm it, because
    /// timedDeath is cleared only once the fade starts.
    /// </summary>
    public bool timed {
        get{ return _timed; }
        set{
            _timed  = value;
            if (value)
                timedDeath  = true;
        }
    }

    // 円形の当たり判定
    private bool hitTestCircle()
    {
        if(finishLine == null) return false;

        // True when the 3D distance to the marker is under 0.5 units, and false once the marker is
        // gone.
        if(Vector3.Distance(this.gameObject.transform.position, finishLine.transform.position) < AREA_RADIUS)
        {
            return true;
        }
        return false;
    }

    // 矩形の当たり判定
    private bool hitTestRectangle()
    {
        if(finishLine == null) return false;

        var input = this.gameObject.transform.position;
        var pos   = finishLine.transform.position;
        
        // The test is an axis-aligned box in world x and z that ignores height and heading: with
        // the marker at (-140, 0, 204), a horse at (-135, 3, 204.3) is inside, but one at z 204.6
        // is not, and a point exactly on an edge misses.
        float pxMin = pos.x - AREA_LENGTH;
        float pxMax = pos.x + AREA_LENGTH;
        float pzMin = pos.z - 0.5f;
        float pzMax = pos.z + 0.5f;

        if(pxMin < input.x && input.x < pxMax &&
           pzMin < input.z && input.z < pzMax) 
        {
            return true;
        }
        return false;
    }
}
