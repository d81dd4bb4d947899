using UnityEngine;

public class webViewButtonClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void pushButtonClose()
	{
		// Relies on the grandparent object handling pushButtonClose; moving the button in the
		// hierarchy breaks this.
		this.gameObject.transform.parent.parent.gameObject.SendMessage("pushButtonClose");
	}

}
