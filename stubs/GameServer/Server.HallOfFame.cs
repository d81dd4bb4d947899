// Stand-in for the game's server: the hall of fame's request, answered from the farm's retired horses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>A retired horse's record as the hall of fame shows it (horse_data).</summary>
		static readonly string[] hallOfFameKeys = {
			"name", "sex", "hair_colour", "hair_color", "reception_money", "all_money", "race_count", "race_win_count",
			"race_history_lr_td", "distance", "growth", "aptitude", "running_style", "speed", "stamina", "accelerate",
			"temperament", "spirit", "gate", "small_turning_circle", "clockwise", "anti_clockwise", "bad_track", "slope",
			"head_whitespot", "leg_whitespot_fl", "leg_whitespot_fr", "leg_whitespot_bl", "leg_whitespot_br",
		};

		/// <summary>The keys given, each value URL-escaped, as the client unescapes them.</summary>
		static JsonObject Escaped(JsonObject from, IEnumerable<string> keys)
		{
			JsonObject o = new JsonObject();
			foreach (string key in keys) {
				o[key] = Uri.EscapeDataString((string)from[key]);
			}
			return o;
		}

		bool HallOfFame(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			if (path != "halloffame/index" || current?.Farm == null) {
				return false;
			}
			// The page's horse id comes as JSON text: quoted when it was a string.
			string id = form["horse_id"].Trim('"');
			JsonObject horse = InState("4").Last(h => (string)h["horse_id"] == id);
			r["horse_data"] = Escaped(horse, hallOfFameKeys);
			JsonArray races = new JsonArray();
			foreach (JsonNode race in horse["race_list"].AsArray()) {
				races.Add(Escaped(race.AsObject(), new[] { "ground", "rank", "age", "date", "name", "distance", "jockey_name" }));
			}
			r["race_list"] = races;
			r["jockey_name"] = (string)horse["jockey_name"];
			return true;
		}
	}
}
