using UnityEngine;

public class GA_base : MonoBehaviour {
	
	//for Android Tracking codes
	private const string android_tracking_code = "UA-XXXXXXXX-X";
	//for iOS Tracking codes
	private const string ios_tracking_code = "UA-XXXXXXXX-X"; // <-- use your tracking code here

	//fill in the remainder of the fields with appropriate values
	private const string productName = "馬場無敵威";
	private const string bundleIdentifier = "com.cytarex.derbyimpact2";
	private const string bundleVersion = "1.2.7";

	private const string other = "period:5,freq:100,logLv:Warning,sessTimeout:1800";

	public static GA_base instance;
	public GoogleAnalyticsV4 gA;
	
	public static GoogleAnalyticsV4 googleAnalytics;

	void Awake () {
        // Kept across scene loads so the static googleAnalytics stays set. Another copy in a later
        // scene would overwrite both statics.
        DontDestroyOnLoad(gameObject);
		instance = this;
        googleAnalytics = gA;
	}
}
