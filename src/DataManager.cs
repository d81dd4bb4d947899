using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The data the screens share: the request for the next web view, the farm calendar, the app's
/// state, the last farm reply and the counters that guard touches and loading.
/// </summary>
public class DataManager : MonoBehaviour
{
	/// <summary>
	/// What the next web view opens and how: set before pushing sceneWebView, which reads it and
	/// puts the flags back when it closes.
	/// </summary>
	public class WebView
	{
		public enum TYPE
		{
			NORMAL,
			RED,
		}

		public delegate void CallBack(string values);
		public delegate void ButtonBackCallBack();
		public delegate void ButtonCloseCallBack();

		public string apps = string.Empty;
		public string page = string.Empty;
		public string pageTutorial = string.Empty;
		public string titlName = string.Empty;
		public string postData = string.Empty;
		public string sceneChangeArg = string.Empty;
		public bool buttonBack;
		public bool buttonClose;
		public bool buttonReload;
		public bool fullscreenFlag;
		public bool socialNetworkFlag;
		public bool tutorialFlag;
		public bool tutorialSuccess;
		public bool cookie = true;
		public TYPE type = TYPE.NORMAL;
		public CallBack callBack;
		public ButtonBackCallBack buttonBackCallBack;
		public ButtonCloseCallBack buttonCloseCallBack;
	}

	/// <summary>
	/// The farm calendar. date counts weeks from the first week of February: 4 weeks a month, 48 a
	/// year, and the year turns in January.
	/// </summary>
	public class Calender
	{
		public int year;
		public int month;
		public int week;
		public int date;

		public void setDate(int date)
		{
			this.date = date;
			week = date % 4 + 1;
			month = (date % 48 / 4 + 1) % 12 + 1;
			year = (date + 4) / 48 + 1;
		}
	}

	public class ApplicationInfo
	{
		public string version = Define.APP_VERSION;
		public string deviceToken = string.Empty;
		public string serverDate = string.Empty;
		public DateTime recvDate;
		public bool homeUpdateFlag;
		public bool appleCheckFlag;
		public bool informationFlag;
		public int restActionCount;
	}

	public class Training
	{
		public string[] secretaryComment;
		public int menuCount;
	}

	public class CommandBase
	{
		public int logMode;
	}

	private static DataManager _Instance;

	public WebView webView = new WebView();
	public Calender calender = new Calender();
	public ApplicationInfo appInfo = new ApplicationInfo();
	public HttpConnectionFarm farmInfo = new HttpConnectionFarm();
	public Training training = new Training();
	public CommandBase commandBase = new CommandBase();
	public ArrayList infoStableList;
	public string lightmapName = string.Empty;
	public int touchGuardCount;
	public int tutorialStep;
	public int online_race_type;
	public int facebookInviteOpenFlag;
	public int akabanTimeLimit;
	public bool longLoadingFlag;

	/// <summary>
	/// Creates a host object on first use, under "Managers" if that object exists.
	/// </summary>
	public static DataManager Instance {
		get {
			if (_Instance == null) {
				GameObject container = new GameObject();
				container.name = "singleton DataManager";
				_Instance = container.AddComponent<DataManager>();
				GameObject o = GameObject.Find("Managers");
				if (o != null) {
					container.transform.parent = o.transform;
				}
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}
}
