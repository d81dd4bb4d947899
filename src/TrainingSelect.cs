using UnityEngine;

/// <summary>
/// Training menu selector, on "trainingSelect": index is the chosen menu entry (the row of
/// TrainingSelectData), and the sled, yoke and sheet pickers are its slots. To remove the menu,
/// set destroyReadyFlag; TrainingPaneStatus answers with destroyOkFlag once it has run a frame with
/// the data.
/// </summary>
public class TrainingSelect : MonoBehaviour
{
	public int index;
	public bool destroyReadyFlag;
	public bool destroyOkFlag;
	public UIPickerVertical sledSlot;
	public UIPickerVertical yokeSlot;
	public UIPickerVertical sheetSlot;

	public void getSlot(out UIPickerVertical sled, out UIPickerVertical yoke, out UIPickerVertical sheet)
	{
		sled = sledSlot;
		yoke = yokeSlot;
		sheet = sheetSlot;
	}
}
