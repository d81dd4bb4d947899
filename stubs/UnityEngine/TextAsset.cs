// Unity engine stand-in: UnityEngine.TextAsset, a data file of Resources (text read as UTF-8).
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get; private set; }

		internal TextAsset(byte[] data)
		{
			bytes = data;
			text = new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
		}
	}
}
