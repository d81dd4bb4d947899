// Stand-in for the game's server: a foal's birth and naming, answered from the device's farm (the broodmare carrying a foal).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>Whether a horse other than the given one, on any farm, has this name.</summary>
		bool NameTaken(string name, JsonObject self)
		{
			foreach (Device d in devices.Values) {
				foreach (JsonNode h in d.Farm?["horse"]?.AsArray() ?? new JsonArray()) {
					if (h != self && (string)h["name"] == name) {
						return true;
					}
				}
			}
			return false;
		}

		bool Born(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "born/ponyinfo":
				// The due broodmare gives birth: her foal joins the farm as an unnamed farm foal.
				JsonArray horses = f["horse"].AsArray();
				JsonObject mother = horses.First(h => h["foal"] != null).AsObject();
				JsonObject foal = mother["foal"].AsObject();
				mother.Remove("foal");
				foal["name"] = "";
				foal["horse_id"] = NewHorseId();
				foal["age"] = "0";
				foal["state"] = "0";
				foal["mother"] = (string)mother["name"];
				horses.Add(foal);
				r["extension_flag"] = Int(f["farm_lv"]) < Int(f["farm_lv_limit"]) ? "1" : "0";
				r["eponym"] = (string)f["eponym"];
				r["eponym_pos"] = (string)f["eponym_pos"];
				r["horse"] = new JsonArray(foal.DeepClone());
				r["mother_name"] = Uri.EscapeDataString((string)foal["mother"]);
				r["father_name"] = Uri.EscapeDataString((string)foal["father"]);
				r["owner_name"] = Uri.EscapeDataString((string)f["name"]);
				break;
			case "born/ponyname":
				// A name another horse has is refused (1); a naming that counts as breeding is refused (100) after 100 that day.
				JsonObject named = Horse(form["horse_id"]);
				string today = DateTime.Now.ToString("yyyy-MM-dd");
				bool breeding = form["breeding"] == "1";
				if ((string)f["named_date"] != today) {
					f["named_date"] = today;
					f["named_count"] = "0";
				}
				if (breeding && Int(f["named_count"]) >= 100) {
					r["result_no"] = "100";
				} else if (NameTaken(form["name"], named)) {
					r["result_no"] = "1";
				} else {
					named["name"] = form["name"];
					if (breeding) {
						f["named_count"] = (Int(f["named_count"]) + 1).ToString();
					}
					r["result_no"] = "0";
				}
				break;
			case "born/eponymname":
				r["eponym"] = (string)f["eponym"];
				r["eponym_pos"] = (string)f["eponym_pos"];
				break;
			case "farm/infostablingimmediate":
				r["ret_code"] = Horse(form["horse_id"]) != null ? "1" : "0";
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
