// Stand-in for the game's server: the farm's requests, answered from the device's farm.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		static int Int(JsonNode n)
		{
			return int.Parse((string)n);
		}

		/// <summary>The action points the time since the last spend has given back, capped at the maximum.</summary>
		static void Recover(Device d, long now)
		{
			JsonObject f = d.Farm;
			int one = Int(f["action_point_one_recovery_second"]);
			int ap = Int(f["action_point"]);
			int gained = (int)((now - d.ApSince) / one);
			f["action_point"] = Math.Min(Int(f["max_action_point"]), ap + gained).ToString();
			d.ApSince = Int(f["action_point"]) >= Int(f["max_action_point"]) ? now : d.ApSince + (long)gained * one;
		}

		JsonObject Horse(string id)
		{
			foreach (JsonNode h in current.Farm["horse"].AsArray()) {
				if ((string)h["horse_id"] == id) {
					return h.AsObject();
				}
			}
			return null;
		}

		/// <summary>Lowers the horse's tiredness, not below 0.</summary>
		static void Rest(JsonObject horse, float by)
		{
			horse["tired"] = Math.Max(0f, float.Parse((string)horse["tired"]) - by).ToString("0.###");
		}

		/// <summary>The farm's horses of one state (0 farm, 1 stable, 2 broodmare, 4 retired).</summary>
		IEnumerable<JsonObject> InState(string state)
		{
			return current.Farm["horse"].AsArray().Select(h => h.AsObject()).Where(h => (string)h["state"] == state);
		}

		/// <summary>The id a horse new to the farm gets: one past the highest.</summary>
		string NewHorseId()
		{
			return (current.Farm["horse"].AsArray().Max(h => Int(h["horse_id"])) + 1).ToString();
		}

		JsonObject Item(string id)
		{
			foreach (JsonNode i in current.Farm["items"].AsArray()) {
				if ((string)i["item_id"] == id) {
					return i.AsObject();
				}
			}
			return null;
		}

		/// <summary>An owned item is used up; one not owned is paid in shells (use_type 1) or medals (2), ret_code 1 or 2 when short.</summary>
		string UseItem(JsonObject f, JsonObject item, int useType, JsonObject horse)
		{
			if (useType == 0) {
				if (Int(item["quantity"]) == 0) {
					return "3";
				}
				item["quantity"] = (Int(item["quantity"]) - 1).ToString();
			} else {
				string cost = useType == 1 ? "money" : "medal";
				if (Int(f[cost]) < Int(item[cost])) {
					return useType.ToString();
				}
				f[cost] = (Int(f[cost]) - Int(item[cost])).ToString();
			}
			int value = Int(item["value"]);
			switch ((string)item["type"]) {
			case "0":
				horse["weight"] = (Int(horse["weight"]) + value).ToString();
				break;
			case "1":
				Rest(horse, value);
				break;
			default:
				if ((string)item["item_id"] == "100010") {
					f["action_point"] = Math.Min(Int(f["max_action_point"]), Int(f["action_point"]) + value).ToString();
				} else if (horse != null) {
					horse["rest_count"] = "0";
				}
				break;
			}
			return "0";
		}

		bool Farm(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			switch (path) {
			case "farm/get":
				Recover(current, now);
				// Each week moves the date and the horses' ages on by one, spends an action point and opens the week's training.
				int week = Math.Min(int.Parse(form["week"]), Int(f["action_point"]));
				// A skip with no action points left: ERROR_CP_USE_ITEM (5) if the farm owns the action-point item, else ERROR_CP_BUY_ITEM (6).
				int apEvent = week < int.Parse(form["week"]) ? (Int(Item("100010")["quantity"]) > 0 ? 5 : 6) : 0;
				if (week > 0) {
					if (Int(f["action_point"]) == Int(f["max_action_point"])) {
						current.ApSince = now;
					}
					f["action_point"] = (Int(f["action_point"]) - week).ToString();
					f["date"] = (Int(f["date"]) + week).ToString();
					foreach (JsonNode h in f["horse"].AsArray()) {
						h["age"] = (Int(h["age"]) + week).ToString();
						if (h["training_flg"] != null) {
							h["training_flg"] = "0";
						}
					}
				}
				foreach (string id in form["stroke"].Split(',', StringSplitOptions.RemoveEmptyEntries)) {
					JsonObject h = Horse(id);
					if (h != null && h["tired"] != null) {
						Rest(h, 0.1f);
					}
				}
				TutorialPages(form["tutorial"], false);
				JsonObject data = f.DeepClone().AsObject();
				data.Remove("items");
				data.Remove("schedule");
				data["server_date"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				// How far the next point's recovery has gone (the client counts the rest down from the one-point time).
				data["action_point_rest_recovery_second"] = (Int(f["action_point"]) >= Int(f["max_action_point"]) ? 0 : now - current.ApSince).ToString();
				// The schedule's events of every date the farm has reached are sent once.
				JsonArray events = new JsonArray();
				JsonObject schedule = f["schedule"].AsObject();
				foreach (KeyValuePair<string, JsonNode> day in new List<KeyValuePair<string, JsonNode>>(schedule)) {
					if (int.Parse(day.Key) <= Int(f["date"])) {
						foreach (JsonNode id in day.Value.AsArray()) {
							events.Add(id.DeepClone());
						}
						schedule.Remove(day.Key);
					}
				}
				if (apEvent > 0) {
					events.Add(apEvent);
				}
				// A new farm's tutorial events are sent in each farm/get the game sends at their step (farms/new.json).
				foreach (JsonNode id in f["tutorial_schedule"]?[form["tutorial"]]?.AsArray() ?? new JsonArray()) {
					events.Add(id.DeepClone());
				}
				data.Remove("tutorial_schedule");
				data["event_array"] = events;
				// So are the horses' stable and breeding messages.
				f["in_stable_mes_idx"] = "-1";
				f["breeding_mes_idx"] = "-1";
				r["data"] = Encrypt(data);
				TutorialPages(form["tutorial"], true);
				break;
			case "farm/getiteminfo":
				r["item_info"] = Item(form["item_id"]).DeepClone();
				break;
			case "farm/useitem":
				r["ret_code"] = UseItem(f, Item(form["item_id"]), int.Parse(form["use_type"]), Horse(form["horse_id"]));
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
