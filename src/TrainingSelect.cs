using UnityEngine;

/// <summary>
/// Training menu selector, on "trainingSelect": index is the chosen menu entry (the row of
/// TrainingSelectData), the sled picker's value; the yoke and sheet pickers are the other slots. To remove the
/// menu (its "Container"), set destroyReadyFlag; TrainingPaneStatus answers with destroyOkFlag once it has run a
/// frame with the data, and the menu goes (is deactivated).
/// </summary>
public class TrainingSelect : MonoBehaviour
{
	public int index;
	public bool destroyReadyFlag;
	public bool destroyOkFlag;
	public UIPickerVertical sledSlot;
	public UIPickerVertical yokeSlot;
	public UIPickerVertical sheetSlot;

	void Update()
	{
		index = sledSlot.value;
		if (destroyOkFlag) {
			// Put away, not destroyed: the tutorial still finds its buttons while the training runs.
			transform.FindChild("Container").gameObject.SetActive(false);
		}
	}

	public void getSlot(out UIPickerVertical sled, out UIPickerVertical yoke, out UIPickerVertical sheet)
	{
		sled = sledSlot;
		yoke = yokeSlot;
		sheet = sheetSlot;
	}
}
