// Stand-in for the game's server: the horses' care and actions (recovery items, stabling, retire, sale, broodmares,
// comments), answered from the device's farm and changing it.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>How far over its best weight a horse may be fed.</summary>
		const int WeightLimit = 10;

		/// <summary>The keys of a race horse's record that start again from 0 when a horse comes into the stable.</summary>
		static readonly string[] raceRecord = { "reception_money", "all_money", "race_count", "win_count", "g1_win_count", "tired", "race_join_flg", "training_flg", "peak_over_flg", "rest_count" };

		/// <summary>The horse takes the state and the keys of that state's first horse in the farm file, keeping its own.</summary>
		void Become(JsonObject horse, string state)
		{
			JsonObject like = JsonNode.Parse(File.ReadAllText(FarmFile))["horse"].AsArray().First(h => (string)h["state"] == state).AsObject();
			foreach (KeyValuePair<string, JsonNode> k in like) {
				if (horse[k.Key] == null) {
					horse[k.Key] = k.Value.DeepClone();
				}
			}
			foreach (string key in horse.Select(k => k.Key).ToList()) {
				if (like[key] == null) {
					horse.Remove(key);
				}
			}
			horse["state"] = state;
		}

		/// <summary>A comment about the horse is done with.</summary>
		void Forget(JsonObject horse)
		{
			if (((string)current.Farm["horse_comment"]).Contains("\"" + (string)horse["horse_id"] + "\"")) {
				current.Farm["horse_comment"] = "[]";
			}
		}

		/// <summary>A foal goes into the stable when it has room (ret_code 1, else 2), as a race horse just begun.</summary>
		string EnterStable(JsonObject f, JsonObject horse)
		{
			if (InState("1").Count() >= Int(f["stable_count"])) {
				return "2";
			}
			Become(horse, "1");
			foreach (string key in raceRecord) {
				horse[key] = "0";
			}
			return "1";
		}

		static int SellPrice(JsonObject horse)
		{
			return Int(horse["rank_capacity"]) * 100;
		}

		bool Horses(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			JsonObject horse = form.ContainsKey("horse_id") ? Horse(form["horse_id"]) : null;
			switch (path) {
			case "farm/gethorserecoverinfo":
				// Recovery (mode 0) feeds the lightest horse for its best weight, refreshes (1, 2) the most tired one
				// unless the player chose it.
				string mode = form["mode"];
				if (horse == null) {
					horse = mode == "0" ? InState("1").OrderBy(h => Int(h["weight"]) - Int(h["best_weight"])).FirstOrDefault()
						: InState("1").OrderByDescending(h => float.Parse((string)h["tired"])).FirstOrDefault();
				}
				r["horse_id"] = horse == null ? "-1" : (string)horse["horse_id"];
				r["weight_limit"] = WeightLimit.ToString();
				r["item_list"] = new JsonArray(f["items"].AsArray().Where(i => (string)i["type"] == (mode == "0" ? "0" : "1")).Select(i => i.DeepClone()).ToArray());
				r["first_flag"] = "0";
				break;
			case "farm/clearhorserecoverflag":
				// The schedule's recovery events are sent once: nothing is left to clear.
				break;
			case "farm/enterstable":
				r["ret_code"] = EnterStable(f, horse);
				r["extension_flag"] = Int(f["stable_lv"]) < Int(f["stable_lv_limit"]) ? "1" : "0";
				break;
			case "farm/getexecstablingimmediate":
				// The medals the client shows: 5 for type 0 (24 months before stabling), 4 for type 1 (12 months).
				int medals = form["stabling_type"] == "0" ? 5 : 4;
				if (InState("1").Count() >= Int(f["stable_count"])) {
					r["return_code"] = "3";
				} else if (Int(f["medal"]) < medals) {
					r["return_code"] = "2";
				} else {
					f["medal"] = (Int(f["medal"]) - medals).ToString();
					r["return_code"] = EnterStable(f, horse);
				}
				break;
			case "farm/horseCommentSetFlag":
				f["horse_comment"] = "[]";
				break;
			case "farm/checkEnterBroodmare":
				// Broodmares: one per farm level.
				r["return_code"] = InState("2").Count() < Int(f["farm_lv"]) ? "2" : "1";
				break;
			case "farm/enterBroodmare":
				Become(horse, "2");
				Forget(horse);
				break;
			case "farm/getsellprice":
				r["price"] = SellPrice(horse).ToString();
				break;
			case "farm/sellhorse":
				f["money"] = (Int(f["money"]) + SellPrice(horse)).ToString();
				f["horse"].AsArray().Remove(horse);
				Forget(horse);
				break;
			case "farm/retirecheck":
				// 1 before its peak, 2 in it; a mare with no room among the broodmares is asked again (error 1).
				r["growth_peak"] = Int(horse["age"]) < Int(horse["peak_age"]) ? "1" : Int(horse["age"]) < Int(horse["fin_peak_age"]) ? "2" : "0";
				r["error"] = (string)horse["sex"] == "1" && InState("2").Count() >= Int(f["farm_lv"]) ? "1" : "0";
				break;
			case "farm/retire":
				f["horse"].AsArray().Remove(horse);
				Forget(horse);
				r["error"] = "0";
				break;
			case "farm/gethusbandname":
				r["husband_name"] = (string)horse["husband_name"] ?? "";
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
