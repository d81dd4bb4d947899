/*
 * Returns the StreamingAssets folder path for the running platform with a trailing slash, and
 * gives the editor and unlisted platforms the relative path Assets/StreamingAssets/.
 */
using UnityEngine;

public class ResourcePath {
	public static string getStreamingAssetsPath() {
		string path = null;
		if (false == Application.isEditor) {
			switch(Application.platform){
			case RuntimePlatform.Android:
				path = Application.dataPath + "/StreamingAssets/";
				break;
			case RuntimePlatform.IPhonePlayer:
				path = Application.dataPath + "/Raw/";
				break;
			case RuntimePlatform.PS3:
			case RuntimePlatform.XBOX360:
			default:
				path = "Assets/StreamingAssets/";
				break;
			}
		}else {
			path = "Assets/StreamingAssets/";
		}
		return path;
	}
}
