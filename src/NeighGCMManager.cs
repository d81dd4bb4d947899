/*
 * Keeps one persistent component that starts push registration on Android and stores the
 * registration ID that comes back. On Start it passes its object name and sendID to a Java bridge
 * class. The result arrives through OnRegistered and is read with getRegistrationId. Instance
 * finds or creates the holder object, parents it under "Managers" when that object exists, and
 * keeps it across scene loads.
 */
using UnityEngine;

/*
 * NeighGCMManager クラス
 */

public class NeighGCMManager : MonoBehaviour {
	string registrationId;	//登録ＩＤ
	AndroidJavaClass javaClassObject;

	/*
	 * シングルトンパターン
	 */
	static NeighGCMManager _Instance;
	/// <summary>
	/// Created lazily on first access. The holder is first looked up by name and only made if none
	/// exists, so a holder already in the scene is reused.
	/// </summary>
	public static NeighGCMManager Instance {
		//インスタンスを取得する
		get {
			if ( _Instance == null ) {
				if ( _Container == null ) {
					_Container = GameObject.Find( "singleton NeighGCMManager" );
					if ( _Container == null ) {
						_Container = new GameObject();
						_Container.name = "singleton NeighGCMManager";
					}
					_Instance = _Container.AddComponent<NeighGCMManager>();
				}

				//マネージャーが設定されていたら
				GameObject managerRoot = GameObject.Find( "Managers" );
				if ( managerRoot != null ) {
					//マネージャーの子に設定する
					_Container.transform.parent = managerRoot.transform;
				}

				//シーンが切り替わってもこのオブジェクトを消さない
				GameObject.DontDestroyOnLoad( _Container );
			}
			return _Instance;
		}
		private set {
			_Instance = value;
		}
	}
	
	public string sendID = "YOUR_GCM_SENDER_ID";
	static GameObject _Container;

	/*
	 * Start
	 */
	void Start () {
		//GCM認証を始める
		//JavaのGCMUnityPluginBridgeを実行する
		AndroidJavaClass nowClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = nowClass.GetStatic<AndroidJavaObject> ("currentActivity");
		
		javaClassObject = new AndroidJavaClass ("com.cytarex.derbyimpact2.GCMUnityPluginBridge");
		// Set before gcmRegistrar, so the Java side already holds this object's name when
		// registration begins.
		javaClassObject.CallStatic("setGameObject",this.name);
		javaClassObject.CallStatic("gcmRegistrar", currentActivity.Call<AndroidJavaObject> ("getApplicationContext"),sendID);
	}

    /*
     * Update
     */
    void Update () {
	}
	
	/*
	 * Destroy
	 */
	void OnDestroy() {
		if (javaClassObject != null) {
			// javaClassObject is only assigned in Start, so the release call is skipped if the
			// object is destroyed before Start has run.
			javaClassObject.CallStatic("releaseGameObject");
		}
	}

	//＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
	//公開関数
	
	//登録IDの受付
	public string getRegistrationId() {
		// Null until OnRegistered has been called.
		return registrationId;
	}
	//登録IDの受け取り用メソッド
	public void OnRegistered(string reg) {
		// Public so it can be invoked by name from outside. Each call replaces any earlier ID.
		registrationId = reg;
	}
}
