// Unity engine stand-in: UnityEngine.WWW, a real HTTP request (HttpClient) that runs in the background; a coroutine may wait on it.
// Asked whether it is done, it waits for the answer (30 s at most), so that runs do not depend on how fast frames go.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client = new HttpClient();
		Task task;
		byte[] data;
		AssetBundle bundle;

		public string url { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { task.Wait(30000); return task.IsCompleted; } }
		public byte[] bytes { get { return data ?? new byte[0]; } }
		public string text { get { return data == null ? "" : Encoding.UTF8.GetString(data); } }
		public AssetBundle assetBundle { get { return bundle ?? (bundle = new AssetBundle { name = Path.GetFileNameWithoutExtension(url.Split('?')[0]) }); } }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			task = Fetch(postData);
		}

		async Task Fetch(byte[] postData)
		{
			try {
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null) req.Content = new ByteArrayContent(postData);
				HttpResponseMessage res = await client.SendAsync(req);
				data = await res.Content.ReadAsByteArrayAsync();
				if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
			} catch (Exception e) { error = e.Message; }
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}
