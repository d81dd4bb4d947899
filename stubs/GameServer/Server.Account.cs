// Stand-in for the game's server: the account's requests (a new farm's name and creation, the take-over by device token).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The farm's keys that the new farm's choices fill.</summary>
		static readonly string[] chosen = { "hood_color", "shadowroll_color", "bandage_color", "uniform_type", "uniform_color", "uniform_pattern_color" };

		/// <summary>The device of that id as the server holds it, or null.</summary>
		public Device Find(string deviceId)
		{
			lock (gate) {
				return devices.GetValueOrDefault(deviceId);
			}
		}

		/// <summary>The device, other than the asking one, whose farm has that invite id (any, when null) and whose token is that one.</summary>
		Device FarmByToken(string token, string inviteId)
		{
			foreach (Device d in devices.Values) {
				if (d.Farm != null && d != current && token != "" && d.Token == token && (inviteId == null || d.InviteId == inviteId)) {
					return d;
				}
			}
			return null;
		}

		bool Account(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			switch (path) {
			case "make/permitname":
				bool taken = false;
				foreach (Device d in devices.Values) {
					taken |= d.Farm != null && (string)d.Farm["name"] == form["name"];
				}
				r["permit_flg"] = taken ? "false" : "true";
				break;
			case "make/createfarm":
				// The new farm's JSON, URL-escaped and not encrypted (LayerSettingConfirmation); it logs the device in.
				JsonObject data = JsonNode.Parse(WebUtility.UrlDecode(form["data"])).AsObject();
				current = device((string)data["device_id"]);
				current.Token = (string)data["device_token"];
				// A farm made here is new: farms/new.json, the tutorial's first step and its one young horse.
				NewFarm(current, Path.Combine(AppContext.BaseDirectory, "farms", "new.json"));
				current.Farm["name"] = (string)data["farm_name"];
				current.Farm["invit_id"] = (string)data["invit_id"];
				foreach (string key in chosen) {
					current.Farm[key] = (string)data[key];
				}
				current.Farm["last_play_date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				r["create_result"] = "success";
				break;
			case "make/checkDeviceToken":
				Device found = FarmByToken(form["device_token"], null);
				JsonObject f = found?.Farm ?? new JsonObject();
				r["success_flag"] = found == null ? "0" : "1";
				r["invite_id"] = found?.InviteId ?? "";
				foreach (string key in new[] { "name", "eponym", "date", "last_play_date" }) {
					r[key] = (string)f[key] ?? "";
				}
				foreach (string key in new[] { "uniform_type", "uniform_color", "uniform_pattern_color" }) {
					r[key] = (string)f[key] ?? "0";
				}
				break;
			case "make/takeOverDeviceToken":
				// The farm moves to the asking device, which keeps the token from now on.
				Device from = FarmByToken(form["device_token"], form["invite_id"]);
				if (from != null) {
					current = device(form["uiid"]);
					current.Farm = from.Farm;
					current.InviteId = from.InviteId;
					current.ApSince = from.ApSince;
					current.Token = from.Token;
					from.Farm = null;
					from.Token = null;
				}
				r["success_flag"] = from == null ? "0" : "1";
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
