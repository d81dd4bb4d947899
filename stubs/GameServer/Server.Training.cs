// Stand-in for the game's server: the training (training/index), answered from the horse's values in the device's farm.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		// The stats each training item (Define.TRAINING_ITEM_*: turf, dirt, wood, slope, gate, pool) raises and by how much,
		// as the client's menu (TrainingSelectData) shows them.
		static readonly string[] trainingGain = {
			"speed 20 distance 10",
			"stamina 20 spirit 10",
			"accelerate 20 speed 10",
			"stamina 20 accelerate 10",
			"gate 30",
			"temperament 20 stamina 10",
		};
		// The rank bounds of HorseStatusDefine (speed's, stamina's, accelerate's, the others'), and the rank ids they give.
		static readonly int[] speedRank = { 0, 205, 255, 305, 355, 405, 455, 505, 555, 605, 645, 685 };
		static readonly int[] staminaRank = { 0, 155, 255, 305, 355, 405, 505, 605, 705, 805, 905, 955 };
		static readonly int[] accelerateRank = { 0, 75, 155, 235, 325, 405, 505, 605, 705, 805, 905, 955 };
		static readonly int[] statRank = { 0, 75, 155, 235, 325, 405, 505, 605, 705, 805, 905, 945 };
		static readonly int[] rankId = { 10, 11, 20, 21, 30, 31, 40, 41, 42, 50, 51, 52 };

		static string RankId(string stat, int value)
		{
			int[] bounds = stat == "speed" ? speedRank : stat == "stamina" ? staminaRank : stat == "accelerate" ? accelerateRank : statRank;
			int i = bounds.Length - 1;
			while (i > 0 && value < bounds[i]) {
				i--;
			}
			return rankId[i].ToString();
		}

		static string Percent(JsonObject h, string stat)
		{
			return (Int(h["calc_" + stat]) * 100 / Int(h["calc_max_" + stat])).ToString();
		}

		/// <summary>
		/// training/index: item (the course; 6 a random one), run (0 alone, 1 with a partner), order (0..2, how hard). The gains
		/// of the item (halved past the peak) raise the horse's values up to their maxima; the run costs tiredness and
		/// weight. A horse the run would tire past 100 is not trained (update_flag 2) and is offered the fatigue item.
		/// </summary>
		bool Training(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			if (path != "training/index" || current?.Farm == null) {
				return false;
			}
			JsonObject h = Horse(form["horse_id"]);
			int item = int.Parse(form["item"]);
			int run = int.Parse(form["run"]);
			int order = int.Parse(form["order"]);
			float tired = float.Parse((string)h["tired"]) + 10 + 5 * order + 5 * run;
			if (tired > 100) {
				r["update_flag"] = "2";
				JsonObject fatigue = null;
				foreach (JsonNode i in current.Farm["items"].AsArray()) {
					if ((string)i["type"] == "1") {
						fatigue = i.AsObject();
					}
				}
				r["hasItem"] = fatigue != null && Int(fatigue["quantity"]) > 0 ? "1" : "0";
				r["item_info"] = fatigue?.DeepClone() ?? new JsonObject();
				return true;
			}
			if (item >= trainingGain.Length) {
				item = new Random().Next(trainingGain.Length);
			}
			string[] gains = trainingGain[item].Split(' ');
			r["update_flag"] = "1";
			foreach (string part in new[] { "uniform_type", "uniform_color", "uniform_pattern_color", "uniform_helmet_color", "hood_color", "shadowroll_color", "bandage_color" }) {
				r["player_" + part] = "0";
				r["opponent_" + part] = "0";
			}
			r["opponent_friend_flag"] = "0";
			r["opponent_owner_name"] = "";
			r["opponent_horse_name"] = "";
			foreach (string part in new[] { "hair_color", "head_whitespot", "leg_whitespot_fl", "leg_whitespot_fr", "leg_whitespot_bl", "leg_whitespot_br" }) {
				r["opponent_" + part] = "0";
			}
			r["before_distance_param"] = (string)h["calc_distance"];
			foreach (string stat in new[] { "speed", "stamina", "accelerate", "distance", "gate", "temperament", "spirit" }) {
				if (stat != "distance") {
					r["before_" + stat + "_percent"] = Percent(h, stat);
				}
				int at = Array.IndexOf(gains, stat);
				int gain = (at < 0 ? 0 : int.Parse(gains[at + 1])) / (Int(h["peak_over_flg"]) == 1 ? 2 : 1);
				int calc = Math.Min(Int(h["calc_max_" + stat]), Int(h["calc_" + stat]) + gain);
				h[stat] = Math.Min(Int(h["max_" + stat]), Int(h[stat]) + calc - Int(h["calc_" + stat])).ToString();
				h["calc_" + stat] = calc.ToString();
				h["max_now_diff_" + stat] = (Int(h["calc_max_" + stat]) - calc).ToString();
				if (stat != "distance") {
					r["after_" + stat + "_rank_id"] = RankId(stat, calc);
					r["after_" + stat + "_percent"] = Percent(h, stat);
					if (gain > 0) {
						h["rank_" + stat] = (string)r["after_" + stat + "_rank_id"];
						h["before_" + stat + "_percent"] = (string)r["after_" + stat + "_percent"];
					}
				}
			}
			r["after_distance_param"] = (string)h["calc_distance"];
			h["tired"] = tired.ToString("0.###");
			h["weight"] = (Int(h["weight"]) - 2 - order).ToString();
			h["training_flg"] = "1";
			r["para_tired"] = (string)h["tired"];
			r["para_weight"] = (string)h["weight"];
			r["para_best_weight"] = (string)h["best_weight"];
			r["para_mentality"] = (string)h["mentality"];
			r["para_mentality_force"] = (string)h["mentality_force"];
			return true;
		}
	}
}
