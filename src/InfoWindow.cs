/*
 * Scrolls a single NGUI label horizontally as a repeating ticker driven by Update. The text slides
 * in from textStartPosition across textAreaLength, pauses, slides out by its own measured width,
 * waits, and then starts over. setText resets the cycle and measures the label again; with
 * moveFlag false the text stays at its end position instead. Awake must find the child named by
 * labelObjName before setText or Update runs.
 */
using UnityEngine;

/// <summary>
/// 情報ウインドウ.
/// 
/// 仕様
/// ・テキスト（UILabel使用）を枠の奥から流して表示する
/// ・アニメーションはエディタを使わないスクリプトベースで作る
/// 　Updateのタイミングで書き換え
/// ・テキストを止めて表示した後、枠の外へ流し、再度スクロールを繰り返す
/// </summary>

public class InfoWindow : MonoBehaviour
{

    public string labelObjName = "NaviPanel/Label";

    // 文字の表示開始位置
    public int textStartPosition = 310;

    // 文字領域の幅
    public int textAreaLength = 640;

    public bool moveFlag = true;


    /// <summary>
    /// The constructor sets the first state so a window that never gets text still begins with a
    /// slide-in.
    /// </summary>
    public InfoWindow()
    {
        LabelScrollState = eLabelScrollState.SlideIn;
        ElapsedTime      = 0.0f;
    }

    private void Awake()
    {
        StrObj = gameObject.transform.FindChild(labelObjName).gameObject;
        Label  = StrObj.GetComponent<UILabel>();
    }

    //--------------------
    // Externalインターフェイス

    public void setText(string str)
    {
      ElapsedTime      = 0.0f;
      // moveFlag is read only here, so changing it takes effect on the next setText.
      LabelScrollState = (moveFlag == true) ? eLabelScrollState.SlideIn : eLabelScrollState.NotScroll;

      Label.text = str;

      calcStringWidth();
    }

    public string getText()
    {
      return Label.text;
    }

    //--------------------
    // Internal実装

    // 文字の表示領域を左端に表示するために、文字列長を算出
    private void calcStringWidth()
    {
        if (StrObj != null)
        {
            Vector2 widget    = Label.relativeSize; // NGUIのデフォルト文字幅等のsize
            Vector3 rootScale = StrObj.transform.localScale;

            // Width is the label's relative size times its local scale, e.g. relative width 20 at
            // scale 24 gives 480, which is how far SlideOut must travel.
            LabelWidth = widget.x * rootScale.x;
        }
    }

    private void Update()
    {
      float posX        = 0.0f;  // テキスト最終座標
      float mov_len     = 0.0f;  // 経過時間に応じたフレームごとの移動距離
      ElapsedTime      += Time.deltaTime;

      switch (LabelScrollState)
      {
      case eLabelScrollState.SlideIn:   // 文字を表示範囲の表示位置まで移動する処理
        {
            // Distance grows with the time since this state began, e.g. 256 after 0.5 seconds, and
            // is clamped at textAreaLength, so with 640 the slide-in lasts 1.25 seconds.
            mov_len = SLIDE_IN_SPEED * ElapsedTime;

            if (textAreaLength <= mov_len)
            {
                // 範囲一杯に到達したら停止へ
                mov_len          = textAreaLength;
                ElapsedTime      = 0.0f;
                LabelScrollState = eLabelScrollState.Stop;
            }

            posX = textStartPosition - mov_len;
            break;
        }

      case eLabelScrollState.Stop:      // 文字を表示範囲内の固定位置で表示
        posX = textStartPosition - 1 * textAreaLength;

        // ElapsedTime resets on every state change, so each state measures only its own time.
        if (STOP_DISPLAY_TIME < ElapsedTime)
        {
            ElapsedTime      = 0.0f;
            LabelScrollState = eLabelScrollState.SlideOut;
        }
        break;

      case eLabelScrollState.SlideOut:  // 文字を表示範囲の外へ移動する処理
        {
            mov_len = SLIDE_OUT_SPEED * ElapsedTime;

            // At 72 units per second a 480-wide label needs about 6.7 seconds to leave.
            if (LabelWidth <= mov_len)
            {
                ElapsedTime      = 0.0f;
                LabelScrollState = eLabelScrollState.LoopSetup;
            }
            posX = textStartPosition - textAreaLength - mov_len;
            break;
        }

      case eLabelScrollState.LoopSetup: // 表示範囲から飛び出たのを待ってから文字のスクロールを再度はじめる
        posX = textStartPosition + 100; // 開いている最初のwindowサイズになるまでちょっと書きすぎる

        if (LOOP_SETUP_TIME < ElapsedTime)
        {
            ElapsedTime      = 0.0f;
            LabelScrollState = eLabelScrollState.SlideIn;
        }
        break;

      case eLabelScrollState.NotScroll: // スクロールしない
        posX = textStartPosition + -1 * textAreaLength;
        break;
      }

      StrObj.transform.localPosition = new Vector3(posX, 0.0f, -1.0f);
    }

    private enum eLabelScrollState
    {
      SlideIn = 0,   //ゆっくり移動　→　止まる　→　ゆっくり移動
      Stop,               //ゆっくり移動　→　止まる　
      SlideOut,           //ゆっくり移動　
      LoopSetup,          //出た状態で数秒間止めてからスタート位置へもどす(左から右に流れるように見えるように)
      NotScroll           //見えるとこまでしかいかず止まる
    };

    //--------------------
    // 定数、変数

    private const float SLIDE_IN_SPEED   = 512.0f; //スライドインの速さ
    private const float SLIDE_OUT_SPEED  = 72.0f;  //スライドアウトの速さ
    private const float STOP_DISPLAY_TIME= 1.0f;  // 文字を止める秒数
    private const float LOOP_SETUP_TIME  = 1.0f;  // 発言を終えたループ開始までの秒数

    private GameObject StrObj;
    private UILabel	   Label;

    private float    LabelWidth;
    private float    ElapsedTime;
    private eLabelScrollState LabelScrollState;

};
