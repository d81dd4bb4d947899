using UnityEngine;

public class webViewButtonReload : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void pushButtonReload()
	{
		// Relies on the grandparent object handling pushButtonReload; moving the button in the
		// hierarchy breaks this.
		this.gameObject.transform.parent.parent.gameObject.SendMessage("pushButtonReload");
	}

}
