/*
 * Pages through guidance texts in an NGUI label: setText loads one or several pages and shows the
 * first, and each pushButton advances a page and may call a registered callback by SendMessage.
 * While more pages remain, the button is shown and Update blinks the cursor sprite. On the last
 * page the button is hidden and the cursor stays on until pushButton turns it off. setFace swaps
 * the character sprite.
 */
using UnityEngine;
using System;

/// <summary>
/// 案内ウインドウ.
/// 
/// 仕様
/// ・スプライト：上に情報ウインドウ用のヘッダがついたやつ
/// 　＋NGUIのラベルによる案内テキスト
/// ・配列で渡された文字データをボタン押下ごとに順に表示する
/// ・アニメーションはエディタを使わないスクリプトベースで作る
/// 　Updateのタイミングで書き換え
/// </summary>

public class NaviWindow : MonoBehaviour
{
    /// <summary>
    /// Update counts frames, not seconds; the count resets once it passes 10, so the cursor toggles
    /// every 11 frames.
    /// </summary>
    private const int CURSOR_COUNT_TIME = 10;

    private void Awake()
    {
        Comment          = new string[3];
        WaitFlag         = false;
        CursorFlag       = false;
        CursorObject     = transform.FindChild("Sprite (CommonMessageCursor)").gameObject;
        CursorObject.SetActive(false);
        ButtonObject     = transform.FindChild("Button").gameObject;
    }

    private void Start()
    {
       CursorFlag = false;
    }

    private void Update()
    {
        if (WaitFlag) {
            ++CursorCount;

            if (CURSOR_COUNT_TIME < CursorCount) {
                CursorCount = 0;
                CursorObject.SetActive (!CursorFlag);
                CursorFlag = !CursorFlag;
            }
        }
    }

    public void pushButton()
    {
        UnityEngine.Debug.Log("navi window   push button");
        // On the last press NowPage moves past the array, and changeLabel only runs while it is
        // still a valid index.
        NowPage += 1;
        if( NowPage < Comment.Length ) {
            changeLabel( Comment, NowPage );
        }
        // When set, the callback runs on every press, not only after the last page.
        if( FuncName != null && FuncName.CompareTo( string.Empty ) != 0 ) {
            UnityEngine.Debug.Log( "navi window   call back = " + FuncName );
            Target.SendMessage( FuncName );
        }
        // With a callback the cursor hides after the press that moves past the last page; without
        // one it hides as soon as the last page is reached.
        if( FuncName != null && FuncName.CompareTo( string.Empty ) != 0 ) {
            if( NowPage == Comment.Length ) {
                CursorObject.SetActive( false );
            }
        } else if( NowPage == Comment.Length - 1 ) {
            CursorObject.SetActive( false );
        }
    }

    public void setText(string str)
    {
        // A single string becomes a one-page array, so the button hides at once and the cursor
        // shows without blinking.
        Comment    = new string[1];
        Comment[0] = str;
        NowPage    = 0;

        changeLabel( Comment, 0 );
    }

    public void setText(string[] str)
    {
        // The caller's array is kept by reference.
        Comment = str;
        NowPage = 0;

        changeLabel(Comment, 0);
    }

    public void setCallBack(GameObject inTarget, string inFuncName)
    {
        Target = inTarget;
        FuncName = inFuncName;
    }

    public void setFace(string faceName)
    {
        GameObject obj     = transform.FindChild("Sprite(CommentChara)").gameObject;
        UISprite sprObj    = obj.GetComponent<UISprite>();
        sprObj.spriteName  = faceName;
        sprObj.MakePixelPerfect();
    }

    //------------------------------------

    private void changeLabel(string[] str, int page)
    {
        GameObject obj  = transform.FindChild("Label(Comment)").gameObject;
        UILabel textObj = obj.GetComponent<UILabel>();

        textObj.text = str[page];

        if (page < str.Length - 1) {
            WaitFlag     = true;
            CursorCount  = 0;
            CursorObject.SetActive(true);
            CursorFlag   = true;
            ButtonObject.SetActive(true);
        } else {
            WaitFlag     = false;
            CursorObject.SetActive(true);
            CursorFlag   = true;
            ButtonObject.SetActive( false );
        }
    }

    //--------------------
    // 定数、変数

    private string[] Comment;
    private GameObject Target;
    private string FuncName;
    private int NowPage;
    private bool WaitFlag;
    private int CursorCount;
    private GameObject CursorObject;
    private bool CursorFlag;

    private GameObject ButtonObject;

};
