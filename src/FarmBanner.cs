/*
 * Shows one tappable banner whose picture comes from an asset bundle and whose tap opens a scene,
 * an in-app web page or an external link, depending on its url. setBunnerInfo starts the bundle
 * load and the loading indicator. The AssetBundleManager then calls setBannerTexture by name, and
 * that method applies the texture and ends the indicator. setDelayDestroy arms a short frame
 * countdown that Update turns into Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

public class FarmBanner : MonoBehaviour
{
	public int id;
	string titleName = string.Empty;
	string url = string.Empty;

	/// <summary>
	/// -1 means idle: Update only counts down positive values, so the banner is destroyed only
	/// after setDelayDestroy arms it.
	/// </summary>
	public int delayTime = -1;

	// Use this for initialization
	void Start ()
	{
		delayTime = -1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// One step per frame: after setDelayDestroy sets 3, the values go 3→2→1→0, and the object
		// is destroyed on the third Update.
		if (delayTime > 0){
			delayTime--;
			if (delayTime == 0){
				Destroy(gameObject);
			}
		}
	}

	public void setDelayDestroy()
	{
		delayTime = 3;
	}

	public void setBunnerInfo(Hashtable table)
	{
		// banner_id must be a numeric string, since int.Parse throws on anything else.
		id = int.Parse((string)table["banner_id"]);
		titleName = (string)table["title_name"];
		url = (string)table["url"];

		string bundleName = (string)table["asset_name"];
		ArrayList paraList = new ArrayList();
		paraList.Add(bundleName);
		// setBannerTexture is named as the callback and expects this list back with the loaded
		// AssetBundle at index 1.
		AssetBundleManager.Instance.loadAssetBundle(bundleName, paraList, this.gameObject, "setBannerTexture");

		// Paired with nowLoadingEnd in setBannerTexture.
		SceneManager.Instance.nowLoadingStart();
	}

	void setBannerTexture(ArrayList paraList)
	{
		string bundleName = (string)paraList[0];
		AssetBundle bundle = (AssetBundle)paraList[1];

		string fileName = AssetBundleManager.Instance.getFileName(bundleName);

		// Looks up the file name first and falls back to the bundle name.
		Texture tex = (Texture)bundle.Load(fileName, typeof(Texture));
		if (tex == null){
			tex = (Texture)bundle.Load(bundleName, typeof(Texture));
		}

		GameObject texObj = transform.FindChild ("Button/Texture").gameObject;
		NGUISupport.changeSimpleTextureImage(texObj, tex);
		// Fixed display size, whatever the texture's own size.
		texObj.transform.localScale = new Vector3 (550.0f, 115.0f, 1.0f);

		SceneManager.Instance.nowLoadingEnd();
	}

	void pushButtonBanner()
	{
		SoundManager.playSe(SoundManager.SE.OK, 1.0f);

		// An empty url only plays the sound. Prefixes are tested in order: the two race prefixes,
		// then any non-http path opens in the in-app web view, and http links go to the system
		// browser.
		if (url.CompareTo(string.Empty) != 0){
			if (url.StartsWith("online")){
				DataManager.Instance.online_race_type = 2;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("SceneOnlineRaceMain");
			}
			else if (url.StartsWith("ev_ghk_online")){
				DataManager.Instance.online_race_type = 9;
				SceneManager.Instance.disable();
				SceneManager.Instance.push("SceneOnlineRaceMain");
			}
			else if (url.StartsWith("http") == false){
				DataManager.Instance.webView.titlName = titleName;
				DataManager.Instance.webView.apps = "web";
				DataManager.Instance.webView.page = url;
				DataManager.Instance.webView.buttonClose = true;
				DataManager.Instance.webView.buttonBack = true;
				DataManager.Instance.webView.socialNetworkFlag = false;
				// Only this exact path enables the social network flag.
				if (url == "social/index"){
					DataManager.Instance.webView.socialNetworkFlag = true;
				}
				
				SceneManager.Instance.disable();
				SceneManager.Instance.push("sceneWebView");
			}
			else{
				Application.OpenURL(url);
			}
		}
	}

	public void enableButton(bool flag)
	{
		GameObject buttonObj = transform.FindChild ("Button").gameObject;
		NGUISupport.ButtonEnable(buttonObj, flag);
	}

}
