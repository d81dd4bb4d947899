using UnityEngine;

/// <summary>
/// Confirmation panel of an SNS post: shows the message; OK raises OK_PRESS_EVENT, and both buttons
/// close the panel.
/// </summary>
public class SNConfirmation : MonoBehaviour {

	public delegate void EventHandler();
	public event EventHandler OK_PRESS_EVENT;

	public string message {
		set { transform.FindChild("Label(Message)").GetComponent<UILabel>().text = value; }
	}

	public void pushButtonOK()
	{
		if (OK_PRESS_EVENT != null) {
			OK_PRESS_EVENT();
		}
		Destroy(gameObject);
	}

	public void pushButtonCancel()
	{
		Destroy(gameObject);
	}
}
