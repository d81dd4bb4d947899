// Unity engine stand-in: UnityEngine.AndroidJavaObject. There is no Java device: calls return defaults (an object-typed result is another such stand-in object).
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className) { }

		public T Call<T>(string methodName, params object[] args) { return GetStatic<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public T GetStatic<T>(string fieldName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : default(T); }
	}
}
