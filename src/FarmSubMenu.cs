/*
 * Handles the farm sub menu buttons. Each handler closes the menu first. Most then fill
 * DataManager's webView title, app, page and button fields before disabling SceneManager and
 * pushing the web view scene, and the option button pushes its own scene instead. Most handlers
 * play the OK sound, but pushButtonHorseSell, pushButtonLobi and pushButtonBack do not.
 */
using UnityEngine;

public class FarmSubMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every web view handler follows this order: sound, close, the webView fields, then disable
	/// and push.
	/// </summary>
	public	void	pushButtonFriend(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		// close runs before the web view is set up, so the menu has been told to close before the
		// new scene is pushed.
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[352];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "friend/list" ;
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonShop(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[353];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "shop/index?version=1.2.7" ;
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
		return;
	}
	
	public	void	pushButtonHelp(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[354];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "help/index";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonHorseMix(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[355];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "fusion/index";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
		return;
	}

	/// <summary>
	/// Unlike most handlers, no sound plays here.
	/// </summary>
	public	void	pushButtonHorseSell(){
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[356];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "horse/index";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
		return;
	}
	
	public	void	pushButtonItem(){

		Debug.Log("pushButtonItem");
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[357];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "item/index";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
		return;
	}
	
	/// <summary>
	/// Option pushes SceneOption directly and sets no webView fields.
	/// </summary>
	public	void	pushButtonOption(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "SceneOption" );
	}

	public	void	pushButtonLobi(){
		Debug.Log("pushButtonLobi");
		close();
		// This title is a fixed string rather than a Localiz entry, and no sound plays in this
		// handler.
		DataManager.Instance.webView.titlName	= "名人堂";
		DataManager.Instance.webView.apps		= "web";	
		DataManager.Instance.webView.page		= "fb/HallOfFame";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );	
	}

	public	void	pushButtonOwner(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[358];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "status/ownerinformation";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonTrophy(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[359];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "trophy/index";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonExtension(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		DataManager.Instance.webView.titlName	= Localiz.str[360];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= "extension/farm";
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonPresent(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		
		string	strPath		= string.Empty;
		// An appleCheckFlag of false opens the campaign page and true opens the present page; both
		// share the same title.
		if( DataManager.Instance.appInfo.appleCheckFlag == false ){
			strPath = "campaign/index";
		}else{
			strPath		= "present/index";
		}
		DataManager.Instance.webView.titlName	= Localiz.str[361];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= strPath;
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}
	
	public	void	pushButtonInfo(){
		SoundManager.playSe( SoundManager.SE.OK, 1.0f );
		close();
		
		string	strPath		= string.Empty;
		// Same switch as pushButtonPresent: false opens info_menu/index and true opens info/index.
		if( DataManager.Instance.appInfo.appleCheckFlag == false ){
			strPath = "info_menu/index";
		}else{
			strPath		= "info/index";
		}
		DataManager.Instance.webView.titlName	= Localiz.str[362];
		DataManager.Instance.webView.apps		= "web";
		DataManager.Instance.webView.page		= strPath;
		DataManager.Instance.webView.buttonClose	= true;
		DataManager.Instance.webView.buttonBack			= true;
		SceneManager.Instance.disable();
		SceneManager.Instance.push( "sceneWebView" );
	}

	/// <summary>
	/// Back only closes the menu; no sound plays and no scene is pushed.
	/// </summary>
	public	void	pushButtonBack(){
		close();
		return;
	}

	private	void	close(){
		// The menu's grandparent receives closeSubMenu, so this script must sit two levels below
		// the object that handles it. SendMessage with no options requires a receiver, so that
		// object must define closeSubMenu.
		Transform	parent	= this.transform.parent.parent;
		parent.gameObject.SendMessage( "closeSubMenu" );
	}
}
