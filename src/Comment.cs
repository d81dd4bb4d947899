using UnityEngine;

/// <summary>
/// 共通のコメントウインドウ: the texts are shown one page at a time and a touch turns the page.
/// On the last page NORMAL waits for one more touch, calls back and closes; WINDOW calls back at
/// once and stays open with that text (so callers end with an empty page when the last text must
/// be read first). WINDOW calls back once, again only after a page turn or a new callback, so a
/// text set in its place later stands there as a caption.
/// </summary>
public class Comment : MonoBehaviour {

	public enum WAIT_MODE
	{
		NORMAL = 0,
		WINDOW,
	}

	//コメント作成 touchGuard: while it exists, the farm does not take touches (as a Dialog)
	public static GameObject start(GameObject obj, float z, string[] texts, string face, bool touchGuard = true)
	{
		GameObject comment = (GameObject)Instantiate(Resources.Load("prefabs/Common/CommonComment"));
		comment.transform.parent = obj.transform;
		comment.transform.localScale = new Vector3(1, 1, 1);
		comment.transform.localPosition = new Vector3(0, 0, z);
		Comment c = comment.GetComponent<Comment>();
		c.touchGuard = touchGuard;
		NGUISupport.changeSpriteImage(comment.transform.FindChild("Sprite(CommentChara)").gameObject, face);
		c.setText(texts);
		return comment;
	}

	private string[] texts = { string.Empty };
	private int page;
	private WAIT_MODE waitMode = WAIT_MODE.NORMAL;
	private bool touchFlag = true;		// clearTouch: touches are ignored
	private bool cursorFlag = true;
	private bool endFlag;				// WINDOW: the last page has been called back
	private bool touchGuard;
	private GameObject cursorObj;
	private GameObject target = null;	// 最後のページで呼び出す関数が存在するオブジェクト
	private string funcName;
	private GameObject nextPageTarget = null;
	private string nextPageFuncName;

	void Awake()
	{
		cursorObj = transform.FindChild("messageCursor").gameObject;
		transform.FindChild("Sprite(Window)").gameObject.SetActive(false);
	}

	void Start()
	{
		if (touchGuard) {
			DataManager.Instance.touchGuardCount++;
		}
	}

	void OnDestroy()
	{
		if (touchGuard) {
			DataManager.Instance.touchGuardCount--;
		}
	}

	void Update()
	{
		if (waitMode == WAIT_MODE.WINDOW && page == texts.Length - 1 && !endFlag) {
			endFlag = true;
			callBack();
		}
		cursorObj.SetActive(cursorFlag && isTouchState());
	}

	//タッチでページ送り
	void OnClick()
	{
		if (!isTouchState()) {
			return;
		}
		if (page < texts.Length - 1) {
			page++;
			endFlag = false;
			showPage();
			if ((nextPageFuncName != null) && (nextPageFuncName.CompareTo(string.Empty) != 0)) {
				nextPageTarget.SendMessage(nextPageFuncName, page);
			}
		} else {
			callBack();
			Destroy(gameObject);
		}
	}

	private void callBack()
	{
		if ((funcName != null) && (funcName.CompareTo(string.Empty) != 0)) {
			target.SendMessage(funcName);
		}
	}

	private void showPage()
	{
		transform.FindChild("Label(Comment)").GetComponent<UILabel>().text = texts[page];
	}

	// タッチ待ち中か (WINDOW の最後のページは待たない)
	public bool isTouchState()
	{
		return touchFlag && !(waitMode == WAIT_MODE.WINDOW && page == texts.Length - 1);
	}

	//表示文を設定 (最初のページから)
	public void setText(string[] str)
	{
		texts = str;
		page = 0;
		showPage();
	}

	public void setWaitMode(WAIT_MODE mode)
	{
		waitMode = mode;
	}

	//最後のページで呼び出すメソッド名を設定する
	public void setCallBack(GameObject inTarget, string inFuncName)
	{
		target = inTarget;
		funcName = inFuncName;
		endFlag = false;
	}

	//ページが送られるたびに新しいページ番号(Int32)を渡して呼び出す
	public void setNextPageCallBack(GameObject inTarget, string inFuncName)
	{
		nextPageTarget = inTarget;
		nextPageFuncName = inFuncName;
	}

	public void clearBackGround()
	{
		Transform obj = transform.FindChild("Button(Back)");
		if (obj != null) {
			obj.localScale = new Vector3(0, 0, 0);
		}
	}

	public void clearTouch()
	{
		touchFlag = false;
	}

	public void resetTouch()
	{
		touchFlag = true;
	}

	public void clearCursor()
	{
		cursorFlag = false;
	}

	public void resetCursor()
	{
		cursorFlag = true;
	}

	//タイトル窓: atlasPath のアトラスの spriteName を表示する
	public void setWindow(string spriteName, string atlasPath)
	{
		GameObject window = transform.FindChild("Sprite(Window)").gameObject;
		window.SetActive(true);
		NGUISupport.changeSpriteImage(window, spriteName, atlasPath);
	}

	public void resetWindow()
	{
		transform.FindChild("Sprite(Window)").gameObject.SetActive(false);
	}
}
