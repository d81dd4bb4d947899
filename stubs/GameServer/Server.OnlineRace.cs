// Stand-in for the game's server: the online races' requests (prefix/getdata, prefix/raceresult for the five types),
// answered from the device's farm: its first race horse runs each race, against runners made from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The online race types' request prefixes (DataManager.online_race_type).</summary>
		static readonly Dictionary<string, string> onlineTypes = new Dictionary<string, string> {
			["onlinerace"] = "0", ["friendrace"] = "1", ["ev_impact"] = "2", ["onlinerace2"] = "3", ["ev_ghk_onlinebet"] = "9",
		};

		bool OnlineRace(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			string[] p = path.Split('/');
			if (f == null || p.Length != 2 || !onlineTypes.ContainsKey(p[0])) {
				return false;
			}
			string key = p[0] + "/" + form["open_id"];
			JsonObject race;
			current.OnlineRaces.TryGetValue(key, out race);
			switch (p[1]) {
			case "getdata":
				// A race is the same each time it is asked for (its runners and seed); a race whose result the device sent has
				// been run, so it goes straight to the race (goto_scene 1), any other to its information page (0).
				if (race == null) {
					race = RaceData(f, InState("1").First(), form["open_id"], 1, form["open_id"]);
					race["race_type"] = "1";
					race["online_race_type"] = onlineTypes[p[0]];
					current.OnlineRaces[key] = race;
				}
				r["data"] = Encrypt(race);
				r["goto_scene"] = current.OnlineResults.ContainsKey(key) ? "1" : "0";
				break;
			case "raceresult":
				// An entry: one result a race (3 for a second), for an action point (2 when none is left); 0 for a race not sent.
				long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
				Recover(current, now);
				if (race == null) {
					r["success_flg"] = "0";
				} else if (current.OnlineResults.ContainsKey(key)) {
					r["success_flg"] = "3";
				} else if (Int(f["action_point"]) < 1) {
					r["success_flg"] = "2";
				} else {
					if (Int(f["action_point"]) == Int(f["max_action_point"])) {
						current.ApSince = now;
					}
					f["action_point"] = (Int(f["action_point"]) - 1).ToString();
					current.OnlineResults[key] = JsonNode.Parse(Uri.UnescapeDataString(form["result"])).AsObject();
					r["success_flg"] = "1";
				}
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
