/*
 * Drives the loading layer: it cycles a horse sprite through five frames and keeps the bottom
 * anchor at the current slide value. Unless a long load is flagged or the connection layer reports
 * a stop, it counts updates, and at 36000 it offers a dialog whose OK returns to the title scene.
 * addCount and removeCount keep a counter that other code reads through getCount.
 */
using UnityEngine;

public class LayerNowLoading : MonoBehaviour {
	private int count = 0;
	private UISprite sprite;
	private int drawNumber;
	private int drawWaitCount;
	private int timeCount;

	private GameObject panelAnchorBottom = null;
	private GameObject panelButton = null;
	
	void Awake()
	{
		GameObject obj = GameObject.Find("layerNowLoading(Clone)/panel/Anchor(Down)");
		if (obj != null) {
			panelAnchorBottom = GameObject.Find("layerNowLoading(Clone)/panel/Anchor(Down)").gameObject;
			panelAnchorBottom.transform.localPosition = new Vector3(0, ResolutionSupport.Instance().anchorBottomSlideValue, 0);
		}
	}
	
	void Start () {
		sprite = GameObject.Find("HorseAnimartion").GetComponent<UISprite>();
		this.drawNumber = 0;
		drawWaitCount = 1;
		
		// 画面が広い場合にはスライドさせる.
		Vector3 basepos = sprite.transform.localPosition;
		// Scales the x offset to a 640-wide layout; for example basepos.x 300 on a 1280-wide
		// screen gives 150, half the difference, 75, is slid off, and the sprite ends at 225.
		float calcin2ovear = 640 / (float) Screen.width * basepos.x;
		float calcin3ovear = (basepos.x - calcin2ovear) / 2; // 画面消去の関係上、全体の半分だけスライド.
		// A negative slide is clamped to zero, so the sprite is never moved the other way.
		if(calcin3ovear < 0)
		{
			calcin3ovear = 0;
		}
		sprite.transform.localPosition = new Vector3(basepos.x - calcin3ovear, basepos.y, basepos.z);
		
		sprite.spriteName = "CommonNormalNowloading0" + (this.drawNumber + 1);
	}
	void Update () {
		// drawWaitCount toggles between 0 and 1, so the frame advances every second Update;
		// drawNumber runs 0 to 4, naming frames 01 to 05.
		this.drawWaitCount = (this.drawWaitCount + 1) % 2;
		if (this.drawWaitCount == 0)
		{
			this.drawNumber = (this.drawNumber + 1) % 5;
			if(sprite != null){
				sprite.spriteName = "CommonNormalNowloading0" + (this.drawNumber + 1);
				sprite.MakePixelPerfect();
			}else{
				sprite = GameObject.Find("HorseAnimartion").GetComponent<UISprite>();
			}
		}

		if (panelAnchorBottom != null) {
			panelAnchorBottom.transform.localPosition = new Vector3(0, ResolutionSupport.Instance().anchorBottomSlideValue, 0);
		} else {
			panelAnchorBottom = GameObject.Find("layerNowLoading(Clone)/panel/Anchor(Down)").gameObject;
		}

		if(DataManager.Instance.longLoadingFlag == false)
		{
			bool updateStopFlag = false;
			GameObject lcon = SceneManager.Instance.getLayerConnection();
			if( lcon != null )
			{
				LayerConnection use_lcon = lcon.GetComponent<LayerConnection>();
				if(use_lcon != null)
				{
					updateStopFlag = use_lcon.GetUpdateStop();
				}
			}

			if(updateStopFlag == false)
			{
				timeCount ++;
				// The equality test fires on exactly one count, and timeCount is never reset, so
				// the dialog is offered at most once.
				if(timeCount == 36000)
				{
					GameObject findWeb = GameObject.Find("sceneWebView(Clone)");
					if(findWeb == null)
					{
						Dialog.start(this.gameObject, -950f, Dialog.STYLE.OK, Localiz.str[807], "goTitleCallBack", null);
					}
				}
			}
		}
	}
	void OnDestroy()
	{

	}

	public void goTitleCallBack(Dialog.BUTTON type)
	{
		if(type == Dialog.BUTTON.OK)
		{
			SceneManager.Instance.nowLoadingEndForce();
			LayerConnection.connectionAllRemove();
			SceneManager.Instance.connectionEnd();
			SceneManager.Instance.popAll();
			SceneManager.Instance.push("SceneTitle");
		}
	}
	public void addCount()
	{
		count ++;
	}
	public void removeCount()
	{
		count --;
	}
	public int getCount()
	{
		return count;
	}
	public void setPosZ(float z)
	{
		Transform panel = transform.FindChild( "panel" );
		panel.localPosition = new Vector3( 0, 0, z );
	}
	public void setBackdroundEnabled(bool flag)
	{
		// The button is looked up by path once and cached for later calls.
		if (panelButton == null) {
			panelButton = GameObject.Find("layerNowLoading(Clone)/panel/Button").gameObject;
		}
		if( panelButton )
		{
			panelButton.SetActive(flag);
		}

	}
}
