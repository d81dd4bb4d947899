using UnityEngine;

/// <summary>
/// Camera of the gacha scenes, on "Camera(3D)": it looks at target with zoom as the field of view.
/// For a draw (gachaType set) phase turns FLAG_RESULT once the lead horse has run in, and
/// END_SCENE_EVENT fires a few seconds later; a tap before that fires SKIP_TAP_EVENT. The merge leaves
/// gachaType 0 and ends itself.
/// </summary>
public class GachaCamera : MonoBehaviour
{
	public const int GACHA_FREE = 1;
	public const int GACHA_PAID = 2;
	public const int GACHA_TICKET = 3;
	public const int FLAG_RESULT = 1;
	private const int PHASE_END = 2;
	// The lead horse runs 0.2 a frame from z -1 to its stop at z 10, about 1.8 s.
	private const float RESULT_TIME = 2f;
	private const float END_TIME = 5f;

	public Transform target;
	public float zoom;
	public int phase;
	public int gachaType;
	private float time;

	public delegate void EventHandler();
	public event EventHandler END_SCENE_EVENT;
	public event EventHandler SKIP_TAP_EVENT;

	void Awake()
	{
		zoom = GetComponent<Camera>().fieldOfView;
	}

	void Update()
	{
		if (SceneManager.Instance.hasLayerNowLoading())
		{
			return;
		}
		if (target != null)
		{
			transform.LookAt(target);
		}
		GetComponent<Camera>().fieldOfView = zoom;

		if (phase == PHASE_END)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			phase = PHASE_END;
			if (SKIP_TAP_EVENT != null)
			{
				SKIP_TAP_EVENT();
			}
			return;
		}
		if (gachaType == 0)
		{
			return;
		}
		time += Time.deltaTime;
		if (phase == 0 && time > RESULT_TIME)
		{
			phase = FLAG_RESULT;
		}
		else if (phase == FLAG_RESULT && time > END_TIME)
		{
			phase = PHASE_END;
			if (END_SCENE_EVENT != null)
			{
				END_SCENE_EVENT();
			}
		}
	}
}
