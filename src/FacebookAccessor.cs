/*
 * Drives an Android Facebook session through the Prime31 plugin and reports invite and message
 * sends to the game server. Awake initializes the plugin and subscribes handlers to static
 * FacebookManager events. Start asks for the user_friends permission or, when the session is
 * valid, starts a one-time coroutine that fetches the user's id and profile link.
 * getFacebookFriendList fills the friend id list that showFriendList uses to build an app request
 * dialog. When a dialog completes, recipient and request ids are parsed from its URL and posted to
 * the server, and the reply updates the counters. OnDestroy unsubscribes, logs out and stops the
 * coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System.Text.RegularExpressions;
public class FacebookAccessor : MonoBehaviour
{
	private const string GRAPH_REQUEST_ME_ID = "/v2.0/me?fields=id";
	/// <summary>
	/// Requested by initFacebookData; the reply's link is parsed for a numeric scoped id.
	/// </summary>
	private const string GRAPH_REQUEST_ME_ID_LINK = "/v2.0/me?fields=id,link";
	private const string GRAPH_REQUEST_FRIENDS = "/v2.0/me/friends?fields=id";
	private const string GRAPH_REQUEST_NOTIFICATIONS = "/v2.0/me/notifications";
	private const string GRAPH_REQUEST_INVITABLEFRIENDS = "/v2.0/me/invitable_friends";
	
	/// <summary>
	/// Read-only views of the button type constants, compared against pushButtonNum when a request
	/// dialog completes to choose the invite or the message server call.
	/// </summary>
	public int BUTTON_TYPE_INVITE
	{
		get
		{
			return _BUTTON_TYPE_INVITE;
		}
	}
	
	//-------------------------------------------
	// invite or message send :
	//-------------------------------------------
	private const int _BUTTON_TYPE_INVITE = 1;
	private const int _BUTTON_TYPE_MESSAGE = 2;
	public int BUTTON_TYPE_MESSAGE
	{
		get
		{
			return _BUTTON_TYPE_MESSAGE;
		}
	}
	/// <summary>
	/// Set by the caller before a request dialog to BUTTON_TYPE_INVITE (1) or BUTTON_TYPE_MESSAGE
	/// (2); any other value makes dialogCompletedWithUrlHandler send nothing to the server.
	/// </summary>
	public int pushButtonNum;
	
	//-------------------------------------------
	// status :
	//-------------------------------------------
	private string _myFacebookId = "0";
	/// <summary>
	/// Stays "0" until the me request succeeds; passed to the server as the sender id of each
	/// invite or message.
	/// </summary>
	public string myFacebookId{
		get
		{
			return _myFacebookId;
		}
		set
		{
			_myFacebookId = value;
		}
	}
	/// <summary>
	/// Taken from the last /digits segment of the profile link; stays "0" if the link has no such
	/// segment or the me request failed.
	/// </summary>
	private string _myScopedId = "0";
	public string myScopedId{
		get
		{
			return _myScopedId;
		}
		set
		{
			_myScopedId = value;
		}
	}
	/// <summary>
	/// Invite and message counts and hide flags are replaced by each server reply.
	/// facebookSendLimit caps the number of suggested recipients and gives the remaining-sends
	/// figure. facebookExcludeLimit caps how many ids are joined into the dialog's id list.
	/// </summary>
	public int facebookInviteNum;
	public int facebookMessageNum;
	public int facebookInviteHide;
	public int facebookMessageHide;
	public int facebookSearchLimit;
	public int facebookSendLimit;
	public int facebookExcludeLimit;
	
	//-------------------------------------------
	// friend list :
	//-------------------------------------------
	private List<string> installedIdList;
	
	//-------------------------------------------
	// member flag etc :
	//-------------------------------------------
	bool oneTimeInitCheckFlag;
	/// <summary>
	/// oneTimeInitCheckFlag keeps Start and sessionOpenedHandler from starting the init coroutine
	/// twice; initMeDataFlag turns true only after a successful me reply and ends the coroutine's
	/// wait.
	/// </summary>
	bool initMeDataFlag;


	//-------------------------------------------------------
	// flow to user :
	//-------------------------------------------------------
	//------------------------------------
	public void Awake()
	{
		// Counters start at zero, so the first server reply with a positive count always shows a
		// result dialog.
		facebookInviteNum = 0;
		facebookMessageNum = 0;
		facebookInviteHide = 0;
		facebookMessageHide = 0;
		installedIdList = new List<string>();
		// Set when use Facebook SDK :
		FacebookAndroid.init( true );
		
		// Handlers are attached here, before Start can begin a login, so the session events that
		// login raises reach this object.
		AddEventListener();
	}

	//------------------------------------
	public void Start()
	{
		// Without a valid session Start only begins login; the data fetch then starts from
		// sessionOpenedHandler once the session opens.
		if( ! FacebookAndroid.isSessionValid() )
		{
			string[] readPermissions = new string[]{ "user_friends" };
			FacebookAndroid.loginWithReadPermissions( readPermissions );
			return;
		}
		// Skips the fetch if sessionOpenedHandler already started it.
		if( oneTimeInitCheckFlag )
		{
			return;
		}
		StartCoroutine( "initFacebookDataCoroutine" );
	}

	//------------------------------------
	public void OnDestroy()
	{
		// The static events hold delegates to this instance, so they must be removed here or the
		// handlers would keep running for a destroyed object.
		RemoveEventListener();
		FacebookAndroid.logout();
		// Stopping by name only affects coroutines started with the same string name, which is how
		// both StartCoroutine calls here start it.
		StopCoroutine("initFacebookDataCoroutine");
	}
	
	
	//-------------------------------------------------------
	// flow to FacebookManager :
	//-------------------------------------------------------
	//------------------------------------
	private void AddEventListener()
	{
		// Listen to all impoortant events if you want to receive notifications
		FacebookManager.sessionOpenedEvent += sessionOpenedHandler;
		FacebookManager.preLoginSucceededEvent += preLoginSucceededHandler;
		FacebookManager.loginFailedEvent += loginFailedHandler;
		
		FacebookManager.dialogCompletedWithUrlEvent += dialogCompletedWithUrlHandler;
		FacebookManager.dialogFailedEvent += dialogFailedHandler;
		FacebookManager.facebookComposerCompletedEvent += facebookComposerCompletedHandler;

		FacebookManager.reauthorizationSucceededEvent += reauthorizationSucceededHandler;
		FacebookManager.reauthorizationFailedEvent += reauthorizationFailedHandler;
		
		FacebookManager.graphRequestCompletedEvent += graphRequestCompletedHandler;
		FacebookManager.graphRequestFailedEvent += graphRequestFailedHandler;
	}

	//------------------------------------
	private void RemoveEventListener()
	{
		// Remove all the event handlers before exiting the scene
		FacebookManager.sessionOpenedEvent -= sessionOpenedHandler;
		FacebookManager.preLoginSucceededEvent -= preLoginSucceededHandler;
		FacebookManager.loginFailedEvent -= loginFailedHandler;
		
		FacebookManager.dialogCompletedWithUrlEvent -= dialogCompletedWithUrlHandler;
		FacebookManager.dialogFailedEvent -= dialogFailedHandler;
		FacebookManager.facebookComposerCompletedEvent -= facebookComposerCompletedHandler;
		
		FacebookManager.reauthorizationSucceededEvent -= reauthorizationSucceededHandler;
		FacebookManager.reauthorizationFailedEvent -= reauthorizationFailedHandler;

		FacebookManager.graphRequestCompletedEvent -= graphRequestCompletedHandler;
		FacebookManager.graphRequestFailedEvent -= graphRequestFailedHandler;
	}

	
	//-------------------------------------------------------
	// handler for FacebookManager :
	//-------------------------------------------------------
	// open session.
	private void sessionOpenedHandler()
	{
		if( oneTimeInitCheckFlag )
		{
			return;
		}
		StartCoroutine( "initFacebookDataCoroutine" );
	}
	// federated login Facebook done.
	private void preLoginSucceededHandler()
	{
	}
	// login error.
	private void loginFailedHandler( P31Error i_error )
	{
		Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
			, Localiz.str[ 823 ]	// message
			);
	}
	// recall of "Feed Dialog" that is dialog type of posting to facebook
	private void dialogCompletedWithUrlHandler( string i_message )
	{
		if( i_message == null ) return;
		// The dialog result arrives URL-escaped; decoding restores the bracketed keys, e.g.
		// to%5B0%5D=111 becomes to[0]=111, which the patterns below match.
		string message = WWW.UnEscapeURL( i_message );
		
		// take to target id for invite or message.
		string pattern_to = @"\]=[0-9]+";
		// Each ]=digits match yields one recipient: in to[0]=111 the match is ]=111, and stripping
		// ] and = leaves 111.
		MatchCollection match_to = Regex.Matches( message, pattern_to );
		int cnt_to = 0;
		// Recipients are stored in a JSON object keyed by position, so ids 111 and 222 go under
		// keys "0" and "1"; the printed object is URL-escaped before it is sent.
		JSONObject toIdList = new JSONObject( JSONObject.Type.OBJECT );
		foreach( Match mat in match_to )
		{
			string tmpTo = mat.Value;
			tmpTo = tmpTo.Replace( "]", string.Empty );
			tmpTo = tmpTo.Replace( "=", string.Empty );
			toIdList.AddField( cnt_to.ToString(), tmpTo );
			cnt_to++;
		}
		string str_to = toIdList.print();
		{
			string str_to_escape = str_to;
			str_to_escape = WWW.EscapeURL( str_to_escape );
			
			// take to request id for invite or message.
			string strRequest = string.Empty;
			string pattern_request = @"request=[0-9]+";
			MatchCollection match_request = Regex.Matches( message, pattern_request );
			// If several request= values appear the loop keeps only the last; with none, an empty
			// request id is sent.
			foreach( Match mat in match_request )
			{
				strRequest = mat.Value;
				strRequest = strRequest.Replace( "request=", string.Empty );
			}
			// Invites and messages use separate server scripts and callbacks; LayerConnection runs
			// the request and later calls the matching callback with the finished script.
			if( pushButtonNum == BUTTON_TYPE_INVITE )
			{
				HttpConnectionScriptSendFacebookInviteData script = new HttpConnectionScriptSendFacebookInviteData();
				script.initSendData( myFacebookId, str_to_escape, strRequest );
				HttpConnection.CallBack callback = new HttpConnection.CallBack( sendFacebookInviteDataCallback );
				LayerConnection.ConnectionStart( script, callback );
			}
			else if( pushButtonNum == BUTTON_TYPE_MESSAGE )
			{
				HttpConnectionScriptSendFacebookMessageData script = new HttpConnectionScriptSendFacebookMessageData();
				script.initSendData( myFacebookId, str_to_escape, strRequest );
				HttpConnection.CallBack callback = new HttpConnection.CallBack( sendFacebookMessageDataCallback );
				LayerConnection.ConnectionStart( script, callback );
			}
		}
	}

	//------------------------------------
	private void sendFacebookInviteDataCallback( HttpConnectionScriptBase script )
	{
		// The cast holds because this callback is only registered together with an invite script.
		HttpConnectionScriptSendFacebookInviteData script_send = (HttpConnectionScriptSendFacebookInviteData)script;
		string message = string.Empty;
		// A dialog appears only when the server count grew past the local count. With the reward
		// flag set it shows the count plus a reward text; otherwise it adds the remaining sends,
		// e.g. send limit 10 and count 3 shows 7.
		if( script_send.sendRewardFlag != 0 && facebookInviteNum < script_send.inviteNum )
		{
			message = script_send.inviteNum.ToString() + Localiz.str[ 817 ] ;
			Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
				, message 				// message
				);
		}
		else if( script_send.sendRewardFlag == 0 && facebookInviteNum < script_send.inviteNum )
		{
			message = script_send.inviteNum.ToString() + Localiz.str[ 818 ] 
					+ ( facebookSendLimit - script_send.inviteNum ).ToString() + Localiz.str[ 819 ] ;
			Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
				, message 				// message
				);
		}
		
		// The local values take the server values even when no dialog was shown.
		facebookInviteNum = script_send.inviteNum;
		facebookInviteHide = script_send.inviteHide;
	}

	//------------------------------------
	private void sendFacebookMessageDataCallback( HttpConnectionScriptBase script )
	{
		// Mirrors the invite callback for messages, with its own texts and the messageNum and
		// messageHide fields; the remaining figure is also taken from facebookSendLimit.
		HttpConnectionScriptSendFacebookMessageData script_send = (HttpConnectionScriptSendFacebookMessageData)script;
		string message = string.Empty;
		if( script_send.sendRewardFlag != 0 && facebookMessageNum < script_send.messageNum )
		{
			message = script_send.messageNum.ToString() + Localiz.str[ 830 ] ;
			Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
				, message 				// message
				);
		}
		else if( script_send.sendRewardFlag == 0 && facebookMessageNum < script_send.messageNum )
		{
			message = script_send.messageNum.ToString() + Localiz.str[ 831 ] 
					+ ( facebookSendLimit - script_send.messageNum ).ToString() + Localiz.str[ 832 ] ;
			Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
				, message 				// message
				);
		}
		
		facebookMessageNum = script_send.messageNum;
		facebookMessageHide = script_send.messageHide;
	}

	//------------------------------------
	// error of dispray "Feed Dialog" by Facebook.
	private void dialogFailedHandler( P31Error i_error )
	{
	}
	// completion of facebook composer.
	private void facebookComposerCompletedHandler( bool i_value )
	{
	}
	// success of reauthorization of Facebook session.
	private void reauthorizationSucceededHandler()
	{
	}
	// error of reauthorization of Facebook session.
	private void reauthorizationFailedHandler( P31Error i_error )
	{
		Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
			, Localiz.str[ 824 ]	// message
			);
	}
	// response to Facebook Graph API.
	private void graphRequestCompletedHandler( object i_object )
	{
	}
	// error or Facebook Graph API.
	private void graphRequestFailedHandler( P31Error i_error )
	{
		Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
			, Localiz.str[ 825 ]	// message
			);
	}
	
	
	//-------------------------------------------------------
	// action and handle for Facebook Graph API :
	//-------------------------------------------------------
	private void initFacebookData()
	{
		// The reply goes to OnCallbackGraphApiMeRequest; until it succeeds,
		// initFacebookDataCoroutine keeps waiting.
		Facebook.instance.graphRequest( GRAPH_REQUEST_ME_ID_LINK, HTTPVerb.GET, OnCallbackGraphApiMeRequest );
	}

	//------------------------------------
	private void OnCallbackGraphApiMeRequest( string i_message, object i_object )
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// A reply that is not a dictionary shows an error dialog and leaves initMeDataFlag false,
		// so the coroutine keeps yielding every frame.
		dictionary = i_object as Dictionary<string, object>;
		if( dictionary == null )
		{
			Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
				, Localiz.str[ 826 ]	// message
				);
			return;
		}
		myFacebookId = dictionary[ "id" ].ToString();
		string link = dictionary[ "link" ].ToString();
		// Keeps the last /digits segment of the link, e.g. a link ending in /12345 sets myScopedId
		// to 12345; with no match the old value stays.
		string pattern = @"/[0-9]+";
		MatchCollection match = Regex.Matches( link, pattern );
		foreach( Match mat in match )
		{
			string tmp = mat.Value;
			myScopedId = tmp.Replace( "/", string.Empty );
		}
		initMeDataFlag = true;
	}

	//------------------------------------
	public void getFacebookFriendList()
	{
		// Each reply appends its ids to installedIdList without clearing it first.
		Facebook.instance.graphRequest( GRAPH_REQUEST_FRIENDS, HTTPVerb.GET, OnCallbackGraphApiFriendsRequest );
	}

	//------------------------------------
	private void OnCallbackGraphApiFriendsRequest( string i_message, object i_object )
	{
		if( i_object == null ) return;
		// The reply is scanned as text for "id": "digits" pairs rather than read as a structure,
		// so the exact spacing must match; "id": "987" adds 987.
		string id = i_object.ToString();
		string pattern = "\"id\": \"[0-9]+\"";
		MatchCollection match = Regex.Matches( id, pattern );
		foreach( Match mat in match )
		{
			string tmp = mat.Value;
			tmp = tmp.Replace( "\"id\": \"", string.Empty );
			tmp = tmp.Replace( "\"", string.Empty );
			installedIdList.Add( tmp );
		}
	}

	//------------------------------------
	private IEnumerator initFacebookDataCoroutine()
	{
		// Set before the request goes out so a session event arriving meanwhile cannot start a
		// second fetch.
		oneTimeInitCheckFlag = true;
		initFacebookData();
		// Waits one frame per loop; the coroutine ends only after a successful me reply.
		while( ! initMeDataFlag )
		{
			yield return 0;
		}
	}
	
	
	//-------------------------------------------------------
	// handle for deleting requests from Graph API :
	//-------------------------------------------------------
	private void OnCallbackGetUserGraphRequestDelete( string i_message, object i_object )
	{
	}
	
	
	//-------------------------------------------------------
	// display friend list :
	//-------------------------------------------------------
	public void showFriendList( string filters )
	{
		// The title depends on the filter; only "app_users" and "app_non_users" add an id list,
		// and any other filter opens the dialog with message, title and app id alone.
		string title = Localiz.str[ 816 ]
						;
		if( filters.CompareTo( "app_users" ) == 0 )
		{
			title = Localiz.str[ 833 ];
		}
		string message = Localiz.str[ 815 ];
		
		Dictionary<string,string> paramsDict = new Dictionary<string,string>()
		{
			{ "message", message }
			,{ "title", title }
			,{ "app_id", "YOUR_FACEBOOK_APP_ID" }
		};
		
		string dispToIds = string.Empty;
		int excludeCnt = 0;
		if( filters.CompareTo( "app_users" ) == 0 )
		{
			// random send
			List<string> setUserList = new List<string>();
			// Picks min(installed count, send limit) distinct ids at random, e.g. 8 ids with limit
			// 5 picks 5; a repeated draw is skipped and another is drawn.
			int limit = installedIdList.Count <= facebookSendLimit ? installedIdList.Count : facebookSendLimit ;
			while( setUserList.Count < limit )
			{
				string tmp_id = installedIdList[ Random.Range( 0, installedIdList.Count ) ];
				if( ! setUserList.Contains( tmp_id ) )
				{
					setUserList.Add( tmp_id );
				}
			}
			// Ids are joined in order, and the loop breaks right after appending the id at
			// position facebookExcludeLimit, so up to limit+1 ids are listed. A comma follows an
			// id while its position is below installedIdList.Count - 1, e.g. three ids and limit 5
			// give 111,222,333.
			foreach( string str in setUserList )
			{
				dispToIds += str;
				if( excludeCnt >= facebookExcludeLimit )
				{
					break;
				}
				if( excludeCnt < installedIdList.Count - 1 )
				{
					dispToIds += ",";
				}
				excludeCnt++;
			}
			// excludeCnt stays 0 when no ids were picked, or when the exclude limit is 0 (the
			// first id is appended but the break comes before the count); an error dialog is then
			// shown instead of the request dialog.
			if( excludeCnt == 0 )
			{
				Dialog.start( this.gameObject, -20.0f, Dialog.STYLE.OK
					, Localiz.str[ 829 ]		// message
					);
				return;
			}
		}
		else if( filters.CompareTo( "app_non_users" ) == 0 )
		{
			// Non-users are chosen by excluding every known installed friend, so the list is all
			// known ids in order, up to the limit.
			foreach( string str in installedIdList )
			{
				dispToIds += str;
				if( excludeCnt >= facebookExcludeLimit )
				{
					break;
				}
				if( excludeCnt < installedIdList.Count - 1 )
				{
					dispToIds += ",";
				}
				excludeCnt++;
			}
		}
		if( filters.CompareTo( "app_non_users" ) == 0 )
		{
			// The joined ids are wrapped in brackets, e.g. [111,222], and passed as exclude_ids
			// for non-users or as suggestions for users.
			paramsDict.Add( "exclude_ids", "[" + dispToIds + "]" );
		}
		if( filters.CompareTo( "app_users" ) == 0 )
		{
			paramsDict.Add( "suggestions", "[" + dispToIds + "]" );
		}
		
		FacebookAndroid.showDialog( "apprequests", paramsDict );
	}
	
	
	//-------------------------------------------------------
	// delete invites here :
	//-------------------------------------------------------
	public void deleteInviteList( string deleteList )
	{
		// deleteList is a URL-escaped JSON array of request ids; all of them are joined into one
		// DELETE call, e.g. ["1","2"] gives /v2.0/?ids=1,2. An empty array sends nothing.
		JSONObject requestList = new JSONObject( WWW.UnEscapeURL( deleteList ) );
		if( requestList.list.Count > 0
			&& requestList.list[ 0 ] != (object)string.Empty
			)
		{
			string str_ids = "?ids=";
			for( int i = 0 ; i < requestList.list.Count ; ++i )
			{
				str_ids += ((JSONObject)requestList.list[ i ]).str
						;
				if( i < requestList.list.Count - 1 )
				{
					str_ids += ",";
				}
			}
			// The prefix with any text appended compares greater than the bare prefix, so the call
			// is only made when at least one id text was added.
			if( str_ids.CompareTo( "?ids=" ) > 0 )
			{
				Facebook.instance.graphRequest( "/v2.0/" + str_ids, HTTPVerb.DELETE, OnCallbackGetUserGraphRequestDelete );
			}
		}
	}
}
