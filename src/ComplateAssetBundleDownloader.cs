using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Downloads every asset bundle again after the cache was cleared (support screen): checks the app
/// version, asks for the whole list and preloads all of it, then shows the completed message. A
/// newer app version cancels the download and shows the canceled message.
/// </summary>
public class ComplateAssetBundleDownloader : MonoBehaviour
{
	private GameObject parent;
	private string completedMessage = string.Empty;
	private string canceledMessage = string.Empty;
	private bool downloadProcess;
	private bool newAppVersion;
	private bool preLoading;

	public void launchDownloader(GameObject obj)
	{
		parent = obj;
		downloadProcess = true;
		newAppVersion = false;
		AssetBundleManager.Instance.clearCache();
		HttpConnectionScriptAppVersionCheck script = new HttpConnectionScriptAppVersionCheck();
		script.initSendData(ConnectionData.getInstance().getPlatformId(), Define.APP_VERSION);
		LayerConnection.ConnectionStart(script, recvAppVersionCheck);
	}

	public bool HasNewAppVersion()
	{
		return newAppVersion;
	}

	public bool IsDownloadProcess()
	{
		return downloadProcess;
	}

	public void SetCompletedMessage(string message)
	{
		completedMessage = message;
	}

	public void SetCanceledMessage(string message)
	{
		canceledMessage = message;
	}

	private void recvAppVersionCheck(HttpConnectionScriptBase script)
	{
		HttpConnectionScriptAppVersionCheck check = (HttpConnectionScriptAppVersionCheck)script;
		if (check.result_type == HttpConnectionScriptAppVersionCheck.RETULT_TYPE_ERROR_VERSION) {
			newAppVersion = true;
			downloadProcess = false;
			Dialog.start(parent, -30f, Dialog.STYLE.OK, canceledMessage);
			return;
		}
		ConnectionData.getInstance().setBaseDomain(check.url);
		ConnectionData.getInstance().setResourceBaseDomein(check.resourceUrl);
		HttpConnectAssetBundleList list = new HttpConnectAssetBundleList();
		list.initSendData("0");
		LayerConnection.ConnectionStart(list, recvAssetBundleList);
	}

	/// <summary>
	/// The list's lines are "preload,name,file name" (with literal \n between them).
	/// </summary>
	private void recvAssetBundleList(HttpConnectionScriptBase script)
	{
		string text = ((HttpConnectAssetBundleList)script).listString;
		AssetBundleManager manager = AssetBundleManager.Instance;
		manager.saveListCache(text);
		manager.clearTable();
		ArrayList nameList = new ArrayList();
		foreach (string line in Regex.Replace(text, "\\\\n", "\n").Split('\n')) {
			string[] item = line.Split(',');
			if (item.Length >= 3) {
				manager.setTable(item[1], item[2]);
				nameList.Add(item[1]);
			}
		}
		manager.preLoad(nameList);
		preLoading = true;
	}

	private void Update()
	{
		if (preLoading && AssetBundleManager.Instance.preLoadCount <= 0) {
			preLoading = false;
			downloadProcess = false;
			Dialog.start(parent, -30f, Dialog.STYLE.OK, completedMessage);
		}
	}
}
