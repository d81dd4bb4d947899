using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Loads the asset bundles from the resource address the server gave (resource_url and the file
/// name the server's list gives each bundle). Under persistentDataPath it keeps the list text (its
/// MD5 goes back to the server) and the file names already downloaded (the cache).
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	public static class RESIDENT_STATE
	{
		public const int LOADING = 1;
		public const int COMPLETE = 2;
	}

	/// <summary>
	/// The bundles kept loaded for every screen.
	/// </summary>
	private static readonly string[] RESIDENT_NAMES = { "commonItemAtlas", "CommonEventAtlas" };

	private static AssetBundleManager _Instance;

	/// <summary>
	/// Preloads still pending; setting it to 0 cancels the rest.
	/// </summary>
	public int preLoadCount;
	/// <summary>
	/// Held by whoever uses getLoadIterator and getAssetBundle, one at a time.
	/// </summary>
	public bool useFlag;
	/// <summary>
	/// True from getLoadIterator until its bundle is loaded.
	/// </summary>
	public bool loadFlag;
	public int residentState;

	private Hashtable table = new Hashtable();
	private AssetBundle assetBundle;
	private ArrayList residentList = new ArrayList();

	/// <summary>
	/// Creates a host object on first use, under "Managers" if that object exists.
	/// </summary>
	public static AssetBundleManager Instance {
		get {
			if (_Instance == null) {
				GameObject container = new GameObject();
				container.name = "singleton AssetBundleManager";
				_Instance = container.AddComponent<AssetBundleManager>();
				GameObject o = GameObject.Find("Managers");
				if (o != null) {
					container.transform.parent = o.transform;
				}
				DontDestroyOnLoad(container);
			}
			return _Instance;
		}
	}

	private string getCachePath(string fileName)
	{
		return Path.Combine(Application.persistentDataPath, "AssetBundle", fileName);
	}

	public void clearTable()
	{
		table.Clear();
	}

	public void setTable(string name, string fileName)
	{
		table[name] = fileName;
	}

	/// <summary>
	/// The bundle's file name from the list, or the name itself for a bundle the list lacks.
	/// </summary>
	public string getFileName(string name)
	{
		return table.ContainsKey(name) ? (string)table[name] : name;
	}

	private WWW download(string name)
	{
		return new WWW(ConnectionData.getInstance().getResourceBaseDomein() + getFileName(name));
	}

	public string loadListCache()
	{
		string path = getCachePath("list.txt");
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}

	public void saveListCache(string text)
	{
		Directory.CreateDirectory(getCachePath(string.Empty));
		File.WriteAllText(getCachePath("list.txt"), text);
	}

	/// <summary>
	/// "0" when no list is kept.
	/// </summary>
	public string getListCacheMD5()
	{
		string text = loadListCache();
		if (text.Length == 0) {
			return "0";
		}
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text));
		return BitConverter.ToString(hash).Replace("-", string.Empty).ToLower();
	}

	/// <summary>
	/// True when the cache holds a file the current list no longer names.
	/// </summary>
	public bool checkExistOldCache()
	{
		string path = getCachePath("cache.txt");
		if (File.Exists(path)) {
			foreach (string fileName in File.ReadAllLines(path)) {
				if (!table.ContainsValue(fileName)) {
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Forgets the downloaded bundles and the kept list.
	/// </summary>
	public void clearCache()
	{
		Caching.CleanCache();
		if (Directory.Exists(getCachePath(string.Empty))) {
			Directory.Delete(getCachePath(string.Empty), true);
		}
	}

	public void preLoad(ArrayList nameList)
	{
		preLoadCount = nameList.Count;
		StartCoroutine(preLoadIterator(new ArrayList(nameList)));
	}

	private IEnumerator preLoadIterator(ArrayList nameList)
	{
		foreach (string name in nameList) {
			WWW www = download(name);
			yield return www;
			if (preLoadCount <= 0) {
				yield break;
			}
			if (www.error == null) {
				Directory.CreateDirectory(getCachePath(string.Empty));
				File.AppendAllText(getCachePath("cache.txt"), getFileName(name) + "\n");
			}
			preLoadCount--;
		}
	}

	/// <summary>
	/// Sets loadFlag at once; the caller steps the iterator each frame until loadFlag is cleared,
	/// then takes the bundle (null if it failed) with getAssetBundle.
	/// </summary>
	public IEnumerator getLoadIterator(string name)
	{
		loadFlag = true;
		assetBundle = null;
		return loadIterator(name);
	}

	private IEnumerator loadIterator(string name)
	{
		WWW www = download(name);
		while (!www.isDone) {
			yield return null;
		}
		if (www.error == null) {
			assetBundle = www.assetBundle;
		}
		loadFlag = false;
	}

	public AssetBundle getAssetBundle()
	{
		return assetBundle;
	}

	/// <summary>
	/// Unloads the bundle; the assets taken from it stay.
	/// </summary>
	public void release(AssetBundle bundle)
	{
		bundle.Unload(false);
	}

	/// <summary>
	/// Loads the bundle, adds it (null if it failed) to paraList and sends paraList to the target's
	/// method.
	/// </summary>
	public void loadAssetBundle(string name, ArrayList paraList, GameObject target, string method)
	{
		StartCoroutine(loadAssetBundleIterator(name, paraList, target, method));
	}

	private IEnumerator loadAssetBundleIterator(string name, ArrayList paraList, GameObject target, string method)
	{
		WWW www = download(name);
		yield return www;
		AssetBundle bundle = (www.error == null) ? www.assetBundle : null;
		paraList.Add(bundle);
		if (target != null) {
			target.SendMessage(method, paraList);
		}
		if (bundle != null) {
			release(bundle);
		}
	}

	/// <summary>
	/// Loads the bundles every screen keeps (again after a download); residentState is COMPLETE
	/// once they are in.
	/// </summary>
	public void loadResidentResource()
	{
		residentState = RESIDENT_STATE.LOADING;
		StartCoroutine(loadResidentIterator());
	}

	private IEnumerator loadResidentIterator()
	{
		residentList.Clear();
		foreach (string name in RESIDENT_NAMES) {
			WWW www = download(name);
			yield return www;
			if (www.error == null) {
				residentList.Add(www.assetBundle);
			}
		}
		residentState = RESIDENT_STATE.COMPLETE;
	}
}
