/*
 * Generic MonoBehaviour singleton base. instance returns the cached T, otherwise one found in the
 * scene, otherwise a new GameObject named after T. destroy removes that object and clears the
 * cache, so the next access rebuilds it.
 */
using UnityEngine;

public abstract class SingleObject<T> : MonoBehaviour where T : SingleObject<T>
{
	private static T _instance;
	
	public static T instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(T)) as T;
				if( _instance == null)
				{
					_instance = new GameObject(typeof(T).ToString(), typeof(T)).GetComponent<T>();
				}
			}
			return _instance;
		}
	}
	
	//存在チェック
	public static bool isInstance(){
		return _instance != null;
	}
	
	//インスタンスを消したい人
	public static void destroy(){
		if ( isInstance() ){
			Destroy( _instance.gameObject );
		}
		_instance = (T)(object)null;
	}
}
