/*
 * Status panel for a breeding horse, built on FarmStatusBase. setStatus sets the copulation
 * button's label, size and tint from the horse's breeding count and the calendar. The push
 * handlers either show a comment or fill DataManager's web view settings and push the web view
 * scene. Update keeps the command buttons in place by restoring any whose x scale is zero.
 */
using UnityEngine;

public class FarmStatusBreeding : FarmStatusBase {
	
	void Start () {
		initBase();
	}
	
	void Update() {
		
		// 親クラスの更新
		baseUpdate();

		// ボタン位置調整
		Transform cmdParent = transform.FindChild("Panel(Command)");

		// 交配ボタン
		Transform target = cmdParent.FindChild("Button(Copulation)");
		// A zero x scale resets the button to a fixed position and unit scale; the lookups and
		// this check run every frame.
		if(target.localScale.x == 0) {
			target.localPosition = new Vector3( 0, 0, 0);
			target.localScale = new Vector3( 1, 1, 1);
		}

		// インフォメーションボタン
		target = cmdParent.FindChild("Button(Info)");
		if(target.localScale.x == 0) {
			target.localPosition = new Vector3( 273, 95, 0);
			target.localScale = new Vector3( 1, 1, 1);
		}
	}
	
	// 競走馬の状態
	public override void setStatus(HorseBase horseInfo){
		Transform panelCmd = transform.FindChild("Panel(Command)");
		base.setStatus(horseInfo);

		// 交配ボタン
		HorseBase.STATUS _status = horseInfo.Status;
		string labelStr = Localiz.str[314];
		Vector3 scale = new Vector3( 45, 45, 1);
		Color color = new Color( 1.0f, 1.0f, 1.0f);
		// A zero breeding count replaces the label with a smaller countdown and greys the button.
		if ( _status.breedingCount == 0 )
		{
			// 交配可能になるまでの残り週を計算
			int nowWeek = DataManager.Instance.calender.date % 48;
			// A year is 48 date units, and the count runs down to unit 8 of the cycle. Date 100
			// gives nowWeek 4, restWeek 4 and a label of 1; date 60 gives nowWeek 12, restWeek 44
			// and a label of 11.
			int restWeek = (56 - nowWeek) % 48;
			labelStr = Localiz.str[315] + (int)(restWeek / 4) + Localiz.str[316];
			scale = new Vector3( 35, 35, 1);
			color = new Color( 0.5f, 0.5f, 0.5f);
		}

		GameObject label = panelCmd.FindChild("Button(Copulation)/Label").gameObject;
		label.transform.localScale = scale;
		UILabel textComponent = label.GetComponent<UILabel>();
		textComponent.text = labelStr;
		
		// カレンダーが春じゃなかったらボタンを暗くする
		if( DataManager.Instance.calender.month != 4 ){
			color = new Color( 0.5f, 0.5f, 0.5f);
		}

		GameObject btn = panelCmd.FindChild("Button(Copulation)").gameObject;
		NGUISupport.changeButtonColor(btn, color);
	}

	// インフォ
	public void pushButtonInfo()
	{
		if( touchIgnoreTime == 0 )
		{
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );
			Debug.Log("pushButtonInfo");

			DataManager.Instance.webView.titlName = Localiz.str[317];
			DataManager.Instance.webView.apps = "web";
			// The web view settings must be filled before the scene push, which opens the page
			// with them.
			DataManager.Instance.webView.page = "status/horseinformationbreeding" + "?horse_id=" + horseInfo.Status.Id;
			DataManager.Instance.webView.buttonClose = true;
			DataManager.Instance.webView.buttonBack = true;
			
			// シーン遷移
			SceneManager.Instance.disable();
			SceneManager.Instance.push("sceneWebView");
		}
	}

	// 交配
	public void pushButtonCopulation()
	{
		if( touchIgnoreTime == 0 )
		{
			SoundManager.playSe( SoundManager.SE.OK, 1.0f );

			string comment = null;

			// 指定した馬が交配中かどうかのチェック
			if ( horseInfo.Status.breedingCount == 0 )
			{
				// 相手の名前を出すためのHTTP通信
				HttpConnectionFarmGetHusbandName conn = new HttpConnectionFarmGetHusbandName();
				conn.initSendData( horseInfo.Status.Id );
				HttpConnection.CallBack callback = new HttpConnection.CallBack(recvHusbandName);
				LayerConnection.ConnectionStart(conn, callback);
				return;
			}

			// 馬の年齢が2歳以下
			if ( comment == null )
			{
				int age = UtilityProject.getHorseAge(horseInfo.Status.Age, DataManager.Instance.calender.date);
				
				// Ages 3 to 11 pass; ages 2 and under or 12 and over get a comment instead of the
				// breeding page.
				if (age <= 2)
				{
					comment = horseInfo.Status.Name + Localiz.str[318];
				}
				// 馬の年齢が12歳以上
				else if (age >= 12)
				{
					comment = horseInfo.Status.Name + Localiz.str[319];
				}
			}

			// 春以外はポップアップ
			if ( comment == null && DataManager.Instance.calender.month != 4 )
			{
				comment = Localiz.str[320];
			}

			if( comment != null )
			{
				string[] str = { comment };
				GameObject sObj = Comment.start(panelAnchorUp, -150.0f, str, "common_message_face_2_0", true);
				sObj.transform.localPosition = new Vector3(0, 700, -150);
			}
			else
			{
				// 交配先の選択シーンに遷移
				DataManager.Instance.webView.titlName = Localiz.str[321];
				DataManager.Instance.webView.apps = "web";
				DataManager.Instance.webView.page = "breed/index?mhid=" + horseInfo.Status.Id;
				DataManager.Instance.webView.buttonClose = true;
				DataManager.Instance.webView.buttonBack = true;
				
				// シーン遷移
				SceneManager.Instance.disable();
				SceneManager.Instance.push("sceneWebView");
			}
		}
	}
	
	// 交配受領相手の名前を取得
	private void recvHusbandName(HttpConnectionScriptBase script)
	{
		HttpConnectionFarmGetHusbandName conn = (HttpConnectionFarmGetHusbandName)script;
		// The partner name sits between two localized strings, shown in a comment placed at y 700
		// like the others.
		string comment = Localiz.str[322] + conn.husbandName + Localiz.str[323];
		string[] str = { comment };
		GameObject sObj = Comment.start(panelAnchorUp, -150.0f, str, "common_message_face_2_0", true);
		sObj.transform.localPosition = new Vector3(0, 700, -150);
	}
}
