using UnityEngine;

public class webViewButtonBack : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void pushButtonBack()
	{
		// Sends to the grandparent, so this button must sit exactly two levels below the object
		// handling pushButtonBack.
		this.gameObject.transform.parent.parent.gameObject.SendMessage("pushButtonBack");
	}

}
