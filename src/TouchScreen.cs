using UnityEngine;

/// <summary>
/// Full-screen touch catcher put in front of a screen. countStart starts a short count during which
/// its collider swallows every touch, so a tap cannot skip what has just been shown; after that the
/// collider is off and touches reach the screen behind it again.
/// </summary>
public class TouchScreen : MonoBehaviour
{
	private const int COUNT_TIME = 15;	// フレーム数

	public bool countStart;

	private int count;
	private GameObject anchorUpObj;
	private GameObject anchorBottomObj;

	void Awake()
	{
		anchorUpObj = transform.FindChild("Anchor(Up)").gameObject;
		anchorBottomObj = transform.FindChild("Anchor(Bottom)").gameObject;
		ResolutionSupport.entryAnchorUp(anchorUpObj);
		ResolutionSupport.entryAnchorBottom(anchorBottomObj);
	}

	void OnDestroy()
	{
		clearAnchor();
	}

	void Update()
	{
		if (countStart) {
			countStart = false;
			count = COUNT_TIME;
		} else if (count > 0) {
			count--;
		}
		collider.enabled = count > 0;
	}

	/// <summary>
	/// For a parent that already follows the screen anchors.
	/// </summary>
	public void clearAnchor()
	{
		ResolutionSupport.clearAnchorUp(anchorUpObj);
		ResolutionSupport.clearAnchorBottom(anchorBottomObj);
	}
}
