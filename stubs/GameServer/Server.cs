// Stand-in for the game's server (not rebuilt): answers the client's requests on loopback from a small
// in-memory state per device, with the real RSA hash-key exchange and TripleDES payloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer
{
	public class Device
	{
		public string Id;
		public string InviteId;
		/// <summary>The push-notification registration id the device last sent (its device token).</summary>
		public string Token;
		/// <summary>The device's farm, as the farm file has it and the requests change it; null until it has one.</summary>
		public JsonObject Farm;
		/// <summary>When the next action point began to recover (Unix seconds).</summary>
		public long ApSince;
		/// <summary>The race last sent (race/racegetdata), the last result received (race/raceresult) and the "date/horse_id" of each horse that has run.</summary>
		public JsonObject Race, RaceResult;
		public readonly HashSet<string> Ran = new HashSet<string>();
		/// <summary>The online races sent (prefix/getdata) and the results received (prefix/raceresult), by "prefix/open_id".</summary>
		public readonly Dictionary<string, JsonObject> OnlineRaces = new Dictionary<string, JsonObject>(), OnlineResults = new Dictionary<string, JsonObject>();
	}

	public partial class Server
	{
		readonly HttpListener listener = new HttpListener();
		readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();
		readonly object gate = new object();
		static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		string hashKey;
		Device current;

		public readonly string Url;
		/// <summary>The API paths received, in order.</summary>
		public readonly List<string> Received = new List<string>();

		/// <summary>The farm a device is given (a farm in play): farm.json beside the server, or a file from its command line. A farm
		/// made in the game (make/createfarm) is new and starts as farms/new.json.</summary>
		public readonly string FarmFile;
		/// <summary>Whether a device that comes without a farm gets one (a farm file was given on the command line).</summary>
		readonly bool farmForEveryDevice;

		public Server(int port, string farmFile = null)
		{
			FarmFile = farmFile ?? Path.Combine(AppContext.BaseDirectory, "farm.json");
			farmForEveryDevice = farmFile != null;
			if (port == 0) {
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
		}

		public void Start()
		{
			listener.Start();
			new System.Threading.Thread(Loop) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		public Device AddFarm(string deviceId, string farmName)
		{
			lock (gate) {
				Device d = device(deviceId);
				NewFarm(d);
				d.Farm["name"] = farmName;
				return d;
			}
		}

		/// <summary>The device's farm answers its next request with this result code ("next_result", as a farm file may hold it).</summary>
		public void AnswerNext(string deviceId, string code)
		{
			lock (gate) {
				device(deviceId).Farm["next_result"] = code;
			}
		}

		/// <summary>Forgets the session (its hash key and device), as a real server does when a session ends.</summary>
		public void EndSession()
		{
			lock (gate) {
				hashKey = null;
				current = null;
			}
		}

		void NewFarm(Device d, string file = null)
		{
			d.Farm = JsonNode.Parse(File.ReadAllText(file ?? FarmFile)).AsObject();
			d.ApSince = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			d.InviteId = (100000 + devices.Count).ToString();
		}

		void Loop()
		{
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				string reply;
				try {
					byte[] body;
					using (MemoryStream m = new MemoryStream()) { ctx.Request.InputStream.CopyTo(m); body = m.ToArray(); }
					if (body.Length > 3 && body[0] == 0x1f && body[1] == 0x8b) {
						using (GZipStream z = new GZipStream(new MemoryStream(body), CompressionMode.Decompress))
						using (MemoryStream m = new MemoryStream()) { z.CopyTo(m); body = m.ToArray(); }
					}
					string path = ctx.Request.Url.AbsolutePath;
					int at = path.IndexOf("/game/", StringComparison.Ordinal);
					path = at < 0 ? path.TrimStart('/') : path.Substring(at + 6);
					lock (gate) {
						Received.Add(path);
						reply = JsonSerializer.Serialize(Handle(path, Form(Encoding.UTF8.GetString(body))), json);
					}
				} catch (Exception e) {
					Console.WriteLine("game server stand-in: " + e.Message);
					reply = "{\"connection_result\":\"4\"}";
				}
				byte[] bytes = Encoding.UTF8.GetBytes(reply);
				ctx.Response.StatusCode = 200;
				ctx.Response.ContentType = "application/json";
				// Headers and body in one write: a kept-alive client then gets its answer without waiting on a delayed ack.
				ctx.Response.Close(bytes, false);
			}
		}

		static Dictionary<string, string> Form(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				if (eq > 0) {
					form[pair.Substring(0, eq)] = pair.Substring(eq + 1);
				}
			}
			return form;
		}

		Device device(string id)
		{
			Device d;
			if (!devices.TryGetValue(id, out d)) {
				d = new Device { Id = id };
				devices[id] = d;
			}
			return d;
		}

		Dictionary<string, object> Handle(string path, Dictionary<string, string> form)
		{
			Dictionary<string, object> r = new Dictionary<string, object> { ["connection_result"] = "1" };
			// The farm's next request (after as many as "next_result_after" says) is answered with the code it holds, once; code
			// 2 ends the session, so its request has none.
			string next = path.StartsWith("init/") || path.StartsWith("session/") ? null : (string)current?.Farm?["next_result"];
			if (next != null && current.Farm["next_result_after"] != null && Int(current.Farm["next_result_after"]) > 0) {
				current.Farm["next_result_after"] = (Int(current.Farm["next_result_after"]) - 1).ToString();
				next = null;
			}
			if (next != null) {
				current.Farm.Remove("next_result");
				if (next != "2") {
					r["connection_result"] = next;
					return r;
				}
				EndSession();
			}
			switch (path) {
			case "init/appversioncheck":
				r["result_type"] = "1";
				r["url"] = Url;
				r["resource_url"] = Url + "/resource/";
				break;
			case "init/getassetbundlelist":
				// Lines "preload,name,file": the title preloads the first, the options load both.
				r["list"] = "1,commonItemAtlas,commonItemAtlas.unity3d\n0,CommonEventAtlas,CommonEventAtlas.unity3d";
				r["clear"] = "0";
				r["flag"] = "0";
				r["md5check"] = "0";
				break;
			case "session/create":
				using (RSA rsa = RSA.Create()) {
					rsa.FromXmlString(Encoding.UTF8.GetString(Convert.FromBase64String(WebUtility.UrlDecode(form["pk"]))));
					hashKey = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", 24);
					r["hash"] = Uri.EscapeDataString(Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(hashKey), RSAEncryptionPadding.Pkcs1)));
				}
				break;
			case "session/auth":
				using (JsonDocument auth = JsonDocument.Parse(Decrypt(WebUtility.UrlDecode(form["data"])))) {
					current = device(auth.RootElement.GetProperty("device_id").GetString());
					// A start before the device's registration sends no token: the one it sent before stays.
					string token = auth.RootElement.GetProperty("device_token").GetString();
					current.Token = string.IsNullOrEmpty(token) ? current.Token : token;
				}
				if (current.Farm == null && farmForEveryDevice) {
					NewFarm(current);
				}
				r["auth_result"] = current.Farm == null ? "no_data" : "success";
				r["invite_id"] = current.InviteId ?? "";
				break;
			default:
				// An asset bundle's download (art, not written): any answer gives the engine stand-in's blank bundle.
				// Each area of the game answers its own requests (Server.<Area>.cs).
				if (path.StartsWith("resource/") || Farm(path, form, r) || Events(path, form, r) || Horses(path, form, r) || Training(path, form, r)
					|| Born(path, form, r) || Race(path, form, r) || OnlineRace(path, form, r) || HallOfFame(path, form, r) || Options(path, form, r) || Purchase(path, form, r) || Account(path, form, r) || Tutorial(path, form, r)) {
					break;
				}
				if (current == null) {
					// No session (none begun, or it ended): the session's error, as a real server answers.
					r["connection_result"] = "2";
					break;
				}
				Console.WriteLine("game server stand-in: no answer for " + path);
				r["connection_result"] = "4";
				break;
			}
			return r;
		}

		static TripleDES Des(string key)
		{
			byte[] k = new byte[24];
			byte[] b = Encoding.UTF8.GetBytes(key);
			Array.Copy(b, k, Math.Min(24, b.Length));
			TripleDES des = TripleDES.Create();
			des.Key = k;
			des.IV = k[..8];
			return des;
		}

		/// <summary>A reply's encrypted data as the client reads it: the JSON URL-escaped, then TripleDES under the session's hash
		/// key (TripleDes.Decrypt, WWW.UnEscapeURL).</summary>
		string Encrypt(JsonObject data)
		{
			using (TripleDES des = Des(hashKey)) {
				return Convert.ToBase64String(des.EncryptCbc(Encoding.UTF8.GetBytes(Uri.EscapeDataString(data.ToJsonString(json))), des.IV));
			}
		}

		/// <summary>The TripleDES payload under the session's hash key, as the client's TripleDes.cs makes it.</summary>
		string Decrypt(string base64)
		{
			using (TripleDES des = Des(hashKey)) {
				return Encoding.UTF8.GetString(des.DecryptCbc(Convert.FromBase64String(base64), des.IV));
			}
		}
	}
}
