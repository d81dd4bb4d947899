/*
 * Returns the push registration id from the NeighGCMManager singleton; init must run before
 * getDeviceToken.
 */
using UnityEngine;

public class DeviceInfo : MonoBehaviour{
	 
	private NeighGCMManager gcmManager;
	
	public void init(){
		gcmManager = NeighGCMManager.Instance;
	}
	
	public string getDeviceToken(){
		string id = "";
		id = gcmManager.getRegistrationId();
		if(id != ""){
			return id;
		}else{
			return string.Empty;
		}
	}
}
