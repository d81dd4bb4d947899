/*
 * Plays a short scripted sequence of comment windows after a race win, chosen by raceId, while
 * keeping the title BGM playing. Each per-race method is a step machine driven from Update. An
 * even step opens a comment and moves on to an odd wait step, and the comment's end callback,
 * callBackNext, advances to the next even step. After the last comment the object sends
 * raceWinCommentEnd to anchorUp and destroys itself, and OnDestroy raises the home update flag. An
 * unlisted raceId ends the same way on the first frame.
 */
using UnityEngine;

public class DialogWinCommnent : MonoBehaviour {

	//=======================================

	public int step;

	public GameObject commentObj;
	public GameObject anchorUp;

	public Comment		comment;

	/// <summary>
	/// raceId and anchorUp must be set before the first Update, since Update uses both.
	/// </summary>
	public int raceId;
	public string str;
	public string charactor;

	//=======================================
	public Vector3 commentPosition = new Vector3();
	
	// Use this for initialization
	void Start () {
		// BGM
		SoundManager.nextBgm(SoundManager.BGM.TITLE,0.5f);
		// Every comment in the sequence uses this position, and setComment also passes its z of
		// -150 to Comment.start.
		commentPosition = new Vector3(0,0+700,-150);
		
	}
	
	// Update is called once per frame
	void Update () {

		//================================

		if(SoundManager.getNowBgm() != SoundManager.BGM.TITLE && SoundManager.getNextBgm() != SoundManager.BGM.TITLE)
		{
			// Requests the title BGM only when it is neither playing nor already queued, so a
			// transition that is already queued is not requested again each frame.
			SoundManager.nextBgm(SoundManager.BGM.TITLE,0.5f);
		}



		// Several race IDs share one sequence, and the four Hongkong IDs are split again inside
		// UpdateHongkong.
		switch( raceId  )
		{
			case 30100:
				UpdateTriomphe();
			break;
			case 30103:
				UpdateBreedersCupClassic();
				break;
		
			case 30101:
			case 30109:
				UpdateDubaiWorldCup();
			break;
			
			case 30104:
			case 30105:
			case 30106:
			case 30107:
				UpdateHongkong();
			break;
				
			case 30108:
				UpdateKGVIQES();
				break;
				
			default:
				anchorUp.SendMessage("raceWinCommentEnd");
				Destroy(gameObject);
			break;
			
		}
	
	}
	
	/// <summary>
	/// Runs for every ending, including the immediate one for an unlisted raceId.
	/// </summary>
	void OnDestroy() 
	{
		DataManager.Instance.appInfo.homeUpdateFlag = true;
	}

	void setComment(string[] strList,Vector3 pos,string character, Transform parent = null)
	{
		if( parent == null)
		{
			// A null parent defaults to anchorUp.
			parent = anchorUp.transform;
		}
		commentObj = Comment.start(parent.gameObject,pos.z,strList,character,true);
		commentObj.transform.localPosition = pos;
		comment = commentObj.GetComponent<Comment>();
		// The end of this comment moves the step machine off its wait step.
		comment.setCallBack(gameObject,"callBackNext");

	}

	void callBackNext()
	{
		step++;
	}

	//=======================================
	void UpdateTriomphe()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[733];
			charactor = "common_message_face_0_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			// Advancing immediately keeps the next Update from opening a second comment. The
			// machine then sits on step 1 until callBackNext moves it to 2.
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			str = Localiz.str[734];
			charactor = "common_message_face_1_0";
			string[] strList2  = new string[]{str};
			setComment(strList2,commentPosition,charactor);
			step++;
			break;
			
		case 3:
			// 待ち
			break;
			
		case 4:
			str = Localiz.str[735];
			charactor = "common_message_face_2_0";
			string[] strList3  = new string[]{str};
			setComment(strList3,commentPosition,charactor);
			step++;
			break;
		
		case 5:
			// 待ち
			break;

		case 6:
			str = Localiz.str[736];
			charactor = "common_message_face_0_0";
			string[] strList4  = new string[]{str};
			setComment(strList4,commentPosition,charactor);
			step++;
			break;
			
		case 7:
			// 待ち
			break;

		// Reached after four comments: steps 0, 2, 4 and 6 open them, and callBackNext moves the
		// machine past each wait.
		case 8:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}

	//==============================================================

	void UpdateBreedersCupClassic()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[737];
			charactor = "common_message_face_0_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			str = Localiz.str[738];
			charactor = "common_message_face_1_0";
			string[] strList2  = new string[]{str};
			setComment(strList2,commentPosition,charactor);
			step++;
			break;
			
		case 3:
			// 待ち
			break;
			
		case 4:
			str = Localiz.str[739];
			charactor = "common_message_face_2_0";
			string[] strList3  = new string[]{str};
			setComment(strList3,commentPosition,charactor);
			step++;
			break;
		
		case 5:
			// 待ち
			break;

		// Three comments, opened at steps 0, 2 and 4, lead here.
		case 6:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;

		}
	}
	//==============================================================
	
	void UpdateDubaiWorldCup()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[740];
			charactor = "common_message_face_1_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			str = Localiz.str[741];
			charactor = "common_message_face_2_0";
			string[] strList2  = new string[]{str};
			setComment(strList2,commentPosition,charactor);
			step++;
			break;
			
		case 3:
			// 待ち
			break;
			
		case 4:
			str = Localiz.str[742];
			charactor = "common_message_face_0_0";
			string[] strList3  = new string[]{str};
			setComment(strList3,commentPosition,charactor);
			step++;
			break;
		
		case 5:
			// 待ち
			break;

		case 6:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}
	//==============================================================
	private void UpdateHongkong()
	{
		// Each Hongkong race shows a single comment and ends at step 2.
		switch(raceId)
		{
		case 30104:
			UpdateHongkongSprint();
			break;
		case 30105:
			UpdateHongkongMile();
			break;
		case 30106:
			UpdateHongkongCup();
			break;
		case 30107:
			UpdateHongkongVase();			
			break;
		}
		
	}
	
	
	private void UpdateHongkongSprint()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[771];
			charactor = "common_message_face_1_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}	

	
	private void UpdateHongkongMile()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[772];
			charactor = "common_message_face_1_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}
	
	
	private void UpdateHongkongCup()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[773];
			charactor = "common_message_face_1_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}
	
	private void UpdateHongkongVase()
	{
		switch(step)
		{
			
		case 0:
			str = Localiz.str[774];
			charactor = "common_message_face_1_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}
	//==============================================================

	void UpdateKGVIQES()
	{
		// Follows the same three-comment pattern as UpdateBreedersCupClassic, with different lines
		// and faces.
		switch(step)
		{
			
		case 0:
			str = Localiz.str[844];
			charactor = "common_message_face_2_0";
			string[] strList  = new string[]{str};
			setComment(strList,commentPosition,charactor);
			step++;
			break;
			
		case 1:
			// 待ち
			break;
			
		case 2:
			str = Localiz.str[845];
			charactor = "common_message_face_1_0";
			string[] strList2  = new string[]{str};
			setComment(strList2,commentPosition,charactor);
			step++;
			break;
			
		case 3:
			// 待ち
			break;
			
		case 4:
			str = Localiz.str[846];
			charactor = "common_message_face_0_0";
			string[] strList3  = new string[]{str};
			setComment(strList3,commentPosition,charactor);
			step++;
			break;
		
		case 5:
			// 待ち
			break;

		case 6:
			// 次の処理へ
			anchorUp.SendMessage("raceWinCommentEnd");
			Destroy(gameObject);
			break;
		
		}
	}
	
}
