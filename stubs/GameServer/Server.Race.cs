// Stand-in for the game's server: the offline race's requests (race/racegetdata, race/raceresult), answered from the
// device's farm: each of its entered race horses runs one race on the race day against runners made from it.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The runners of a race: the player's horse and its opponents, as many as the race's lanes.</summary>
		const int RUNNERS = 12;

		/// <summary>The distances RaceUtility.goodDistance gives by aptitude, in metres.</summary>
		static readonly int[] goodDistance = { 1000, 1100, 1200, 1300, 1400, 1600, 1800, 2000, 2200, 2400, 2600 };

		/// <summary>A farm rank as a race aptitude 0-10: a number (30 is 3) or a letter (S 10, A 8, B 6, ...).</summary>
		static string Aptitude(JsonNode rank)
		{
			string s = (string)rank;
			int n;
			return (int.TryParse(s, out n) ? Math.Min(10, n / 10) : Math.Max(0, 10 - 2 * "SABCDE".IndexOf(s))).ToString();
		}

		/// <summary>A runner of the race payload (§3.3 horse_array) from a farm race horse, its abilities scaled; its number is its
		/// lane from 0 (RaceHorse's slot).</summary>
		static JsonObject Runner(JsonObject h, string owner, int number, bool mine, float scale)
		{
			string Ability(string key) => ((int)(Int(h[key]) * scale)).ToString();
			// The good distance is the shortest of the horse's range; its distance ability spans the rest (RaceSpeeds.getGoodDistanceMax).
			int good = Array.FindLastIndex(goodDistance, m => m <= Int(h["distance_min"]));
			string style = (string)h["running_style"];
			JsonObject r = new JsonObject();
			r["mine_flg"] = mine ? "1" : "0";
			r["original_number"] = number.ToString();
			r["number"] = number.ToString();
			r["horse_id"] = mine ? (string)h["horse_id"] : (900000 + number).ToString();
			r["phylesis_id"] = "0";
			r["sex"] = (string)h["sex"];
			foreach (string key in new[] { "hair_color", "head_whitespot", "leg_whitespot_fl", "leg_whitespot_fr", "leg_whitespot_bl", "leg_whitespot_br",
				"all_money", "reception_money", "age", "race_count", "g1_win_count", "mentality", "old_weight", "weight", "best_weight", "growth_peak" }) {
				r[key] = (string)h[key];
			}
			r["generation"] = "0";
			r["running_style"] = style;
			r["race_win_count"] = (string)h["win_count"];
			r["race_win_combo"] = "0";
			r["tired"] = ((int)float.Parse((string)h["tired"])).ToString();
			foreach (string key in new[] { "stamina", "speed", "accelerate", "spirit", "temperament", "gate" }) {
				r[key] = Ability(key);
			}
			r["distance"] = ((Int(h["distance_max"]) - goodDistance[Math.Max(0, good)] - 200) / 2).ToString();
			// The running styles' aptitudes: the horse's own style at its spirit, the others at half.
			string[] styles = { "fr", "stalker", "sotp", "offer" };
			for (int i = 0; i < styles.Length; i++) {
				r[styles[i]] = ((int)(Int(h["spirit"]) * scale * (i.ToString() == style ? 1f : 0.5f))).ToString();
			}
			r["dirt"] = Aptitude(h["rank_dirt"]);
			r["bad_track"] = Aptitude(h["rank_badtrack"]);
			r["small_turning_circle"] = Aptitude(h["rank_small_turning"]);
			r["anti_clockwise"] = Aptitude(h["rank_turn_l"]);
			r["clockwise"] = Aptitude(h["rank_turn_r"]);
			r["slope"] = Aptitude(h["rank_slope"]);
			r["good_distance"] = Math.Max(0, good).ToString();
			r["growth_duration"] = "0";
			r["health"] = "0";
			r["open_status"] = "";
			r["name"] = mine ? Uri.EscapeDataString((string)h["name"]) : "Rival" + (number + 1);
			foreach (string key in new[] { "uniform_type", "uniform_color", "uniform_pattern_color", "hood_color", "shadowroll_color", "bandage_color" }) {
				r[key] = mine ? "0" : (number % 8).ToString();
			}
			r["jockey_id"] = (number + 1).ToString();
			r["jockey_full_name"] = "Jockey" + (number + 1);
			r["jockey_short_name"] = "J" + (number + 1);
			r["jockey_excite_invalidity"] = "0";
			r["owner_name"] = mine ? Uri.EscapeDataString(owner) : "Owner" + (number + 1);
			r["pointerType"] = "0";
			return r;
		}

		/// <summary>A race's payload (§3.3): its keys, and the farm's race horse h in a random gate among runners made from it.</summary>
		static JsonObject RaceData(JsonObject f, JsonObject h, string openId, int number, string raceId)
		{
			Random rand = new Random();
			JsonObject data = new JsonObject();
			data["open_id"] = openId;
			data["race_id"] = raceId;
			data["date"] = (string)f["date"];
			data["number"] = number.ToString();
			data["name"] = "Race" + raceId;
			data["rank"] = "1";
			data["number_color"] = "0";
			data["racetrack_id"] = "4";
			data["ground"] = "0";
			data["course_inout"] = "0";
			data["distance"] = "1400";
			data["age_lower"] = "0";
			data["age_apper"] = "0";
			data["special_condition"] = "0";
			data["money"] = "1000";
			data["weather"] = "0";
			data["grass_condition"] = "0";
			data["dirt_condition"] = "0";
			data["aw_condition"] = "0";
			data["skip_time"] = "0";
			data["rand_seed"] = rand.Next(1, 100000).ToString();
			// The player's horse draws a gate; the others are it with abilities from 85% to 115%.
			int mine = rand.Next(RUNNERS);
			JsonArray runners = new JsonArray();
			for (int n = 0; n < RUNNERS; n++) {
				runners.Add(Runner(h, (string)f["name"], n, n == mine, n == mine ? 1f : 0.85f + 0.3f * (float)rand.NextDouble()));
			}
			data["horse_array"] = runners;
			return data;
		}

		bool Race(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "race/racegetdata":
				// The day's races: one for each entered race horse that has not run on this date; then none.
				JsonObject data = new JsonObject { ["exist_flg"] = "0" };
				current.Race = null;
				foreach (JsonNode h in f["horse"].AsArray()) {
					if ((string)h["state"] != "1" || (string)h["race_join_flg"] != "1" || current.Ran.Contains(f["date"] + "/" + h["horse_id"])) {
						continue;
					}
					int number = 1;
					foreach (string ran in current.Ran) {
						number += ran.StartsWith(f["date"] + "/") ? 1 : 0;
					}
					data = RaceData(f, h.AsObject(), (Int(f["date"]) * 100 + number).ToString(), number, (string)f["selected_race_id"]);
					data["exist_flg"] = "1";
					current.Race = data;
					break;
				}
				r["data"] = Encrypt(data);
				break;
			case "race/raceresult":
				// The ranking the client worked out: the player's horse's place pays its share of the prize
				// (RaceAllManager.getRankingPrizeMoney) to the farm and counts a race, and a win for first place.
				JsonObject result = JsonNode.Parse(Uri.UnescapeDataString(form["result"])).AsObject();
				current.RaceResult = result;
				foreach (KeyValuePair<string, JsonNode> runner in result) {
					if ((string)runner.Value["mine_flag"] != "1") {
						continue;
					}
					JsonObject h = Horse((string)runner.Value["horse_id"]);
					int ranking = Int(runner.Value["ranking"]);
					int money = Int(current.Race["money"]);
					int prize = ranking == 0 ? money : ranking < 5 ? (int)(money * new[] { 0, 0.4, 0.25, 0.15, 0.1 }[ranking] / 10) * 10 : 0;
					f["money"] = (Int(f["money"]) + prize).ToString();
					h["all_money"] = (Int(h["all_money"]) + prize).ToString();
					h["race_count"] = (Int(h["race_count"]) + 1).ToString();
					h["win_count"] = (Int(h["win_count"]) + (ranking == 0 ? 1 : 0)).ToString();
					current.Ran.Add(f["date"] + "/" + h["horse_id"]);
				}
				r["success_flg"] = "1";
				r["open_status"] = "";
				r["class_up"] = "0";
				r["status_open"] = "0";
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
