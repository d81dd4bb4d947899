using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// webViewFeedOutEffect
/// WebViewのalphaを加速しながら下げてフェードアウトさせるクラス
/// フェードアウトが終わったらコールバックを実行する
/// </summary>
public class webViewFeedOutEffect : MonoBehaviour
{

	// 処理実行フラグ
	private bool executeFlag = false;
	// 片方
	private float move = 0.0f;
	// 加速度
	private float acceleration = 0.025f;
	// 最小alpha
	private float maxAlpha = 0.0f;
	// alpha
	private float alpha = 1.0f;

	private webView mainWebView = null;
	private WebViewObject WebViewObj = null;

	private System.Action<string> notificationcallback;



	/// <summary>
	/// init
	/// </summary>
	/// <param name="webview">マスタークラス</param>
	/// <param name="init_alpha">初期alpha</param>
	/// <param name="cb">フェードアウト終わったら実行されるコールバック</param>
	public void init(
		webView webview,
		float init_alpha,
		System.Action<string> cb = null
	)
	{
		// mainWebView
		mainWebView = webview;
		// Webview取得
		WebViewObj = mainWebView.myWebview;

		notificationcallback = cb;

		alpha = init_alpha;

		// 実行開始
		executeFlag = true;

		// webViewのalpha
		if (WebViewObj){
			// Applies the starting alpha at once so the page does not show its previous alpha
			// until the next Update.
			WebViewObj.SetAlpha(alpha);
		}
	}

	void OnDestroy()
	{
		mainWebView = null;
		WebViewObj = null;
		notificationcallback = null;
	}

	/// <summary>
	/// Callbackを送信
	/// </summary>
	public void sendCallback()
	{
		if (notificationcallback != null)
		{
			notificationcallback.Invoke("hoge");
		}
	}







	// Use this for initialization
	void Start()
	{

	}

	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// 実行中なら
		if (executeFlag)
		{
			// 実行
			{
				// Move starts at zero, so the first frame leaves alpha unchanged; after n frames
				// alpha has dropped by 0.025*n(n-1)/2. From 1.0 that is 0.9 after nine frames and
				// 1.125 after ten, so it reaches zero on the tenth.
				alpha -= move;
				// Clamping to zero here lets the final SetAlpha show exactly zero.
				if (maxAlpha > alpha)
				{
					alpha = maxAlpha;
					if (executeFlag)
					{
						// 完了通知
						sendCallback();
						// Clearing the flag after the callback stops further updates, so the
						// callback fires once per init.
						executeFlag = false;
					}

				}
				else
				{
					move += acceleration;
				}

				// webViewのalpha
				if (WebViewObj)
				{
					WebViewObj.SetAlpha(alpha);
				}
			}

		}
	}
}
