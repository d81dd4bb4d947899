// Stand-in for the game's server: the requests of the farm's events (trophy, extension, secretary reward, overseas race,
// online-race opening, web pages and login information), answered from the device's farm.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The keys of a farm object as the reply has them, the object removed once it is answered.</summary>
		static void Send(JsonObject f, string key, Dictionary<string, object> r, bool once)
		{
			foreach (KeyValuePair<string, JsonNode> p in f[key].AsObject()) {
				r[p.Key] = p.Value.DeepClone();
			}
			if (once) {
				f.Remove(key);
			}
		}

		bool Events(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "farm/gettrophyinfo":
				Send(f, "trophy", r, false);
				break;
			case "farm/trophyfinish":
				// The trophy's medals are the reward.
				if (f["trophy"] != null && (string)f["trophy"]["id"] == form["trophy_id"]) {
					f["medal"] = (Int(f["medal"]) + Int(f["trophy"]["medal"])).ToString();
					f.Remove("trophy");
				}
				break;
			case "farm/gethomeextentioninfo":
			{
				JsonObject e = f["home_extension"].AsObject();
				bool farm = (string)e["type"] == "1";
				r["type"] = (string)e["type"];
				r["lv"] = (string)f[farm ? "farm_lv" : "stable_lv"];
				r["shell"] = (string)e["shell"];
				r["medal"] = (string)e["medal"];
				r["year"] = (string)e["year"];
				r["nowCount"] = InState(farm ? "0" : "1").Count().ToString();
				r["nowMax"] = (string)e["max"];
				r["cancelMax"] = (string)e["cancel_max"];
				r["nowCount2"] = InState("2").Count().ToString();
				r["nowMax2"] = (string)e["max2"];
				r["cancelMax2"] = (string)e["cancel_max2"];
				break;
			}
			case "farm/gethomeextentioncontinue":
			{
				// Shells first (continue_type 0, or 3 again); short of them the secretary asks to pay in medals (continue_type 1).
				JsonObject e = f["home_extension"].AsObject();
				string cost = form["continue_type"] == "1" ? "medal" : "money";
				if (Int(f[cost]) < Int(e[cost == "money" ? "shell" : "medal"])) {
					r["return_code"] = cost == "money" ? "2" : "3";
					break;
				}
				f[cost] = (Int(f[cost]) - Int(e[cost == "money" ? "shell" : "medal"])).ToString();
				f["extension_lv"] = (Int(f["extension_lv"]) + 1).ToString();
				r["return_code"] = "1";
				break;
			}
			case "farm/receivesecretaryreward":
				f["secretary_mission_reward"] = "-1";
				break;
			case "farm/getoversearaceinfo":
				r["oversearace_info"] = f["oversea_race"] != null ? f["oversea_race"].DeepClone() : new JsonObject { ["horse_id"] = "0", ["race_id"] = "0", ["race_count"] = "0" };
				break;
			case "farm/getoversearacevictory":
				r["race_id"] = (string)f["oversea_victory"] ?? "-1";
				f.Remove("oversea_victory");
				break;
			case "farm/onlineracetutorialfarmfinish":
				f["online_open_flg"] = "1";
				break;
			case "farm/getwebviewurl":
				Send(f, "web_view", r, true);
				break;
			case "farm/getLoginInfo":
				Send(f, "login_info", r, true);
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
