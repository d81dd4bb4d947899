/*
 * Singleton random source whose linear congruential state is reset by setSeed, so a given seed
 * replays the same sequence of rand results.
 */
using UnityEngine;

public class MyRand : MonoBehaviour {
	private static MyRand instance;
	private static GameObject _Container;
	public int seedNum;
	public ulong nowRandNum;

	public static MyRand getInstance()
	{
		if( instance == null )
		{
			_Container = new GameObject();
			_Container.name = "singleton MyRand";
			instance = (MyRand)_Container.AddComponent(typeof(MyRand));
			
			GameObject managerObject = GameObject.Find("Managers");
			if( managerObject != null )
			{
				_Container.transform.parent = managerObject.transform;
			}
			
			DontDestroyOnLoad(_Container);
		}
		
		return instance;
	}

	private int _rand(ref ulong nowRandNum_){
		nowRandNum_ = nowRandNum_ * 1103515245  + 12345;
		// The product wraps within the 64-bit state, and the quotient cast to int may come out
		// negative.
		return (int)(nowRandNum_ / 69069);
	}

	public int rand() {
		return _rand (ref nowRandNum);
	}

	public int rand(int max) {
		int v = Mathf.Abs (rand ());
		// Yields 0 to max-1, and a max of zero throws.
		return v % max;
	}
	
	public void setSeed(int seed) {
		seedNum = seed;
		nowRandNum = (ulong)seed;
	}
	
	public int getSeed() {
		return seedNum;
	}
}
