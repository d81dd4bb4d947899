// Stand-in for the game's server: the options' requests and the dress and harness change, answered from the device's farm.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>The farm's dress (the first three) and harness (the last three), as make/createfarm sends them.</summary>
		static readonly string[] appearance = { "uniform_type", "uniform_color", "uniform_pattern_color", "hood_color", "shadowroll_color", "bandage_color" };

		bool Options(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "farm/optionread":
				break;
			case "farm/optionpushnotification":
				f["push_notification"] = form["flag"];
				break;
			case "option/getdressharness":
				foreach (string key in appearance) {
					r[key] = (string)f[key];
				}
				break;
			case "option/changedress":
			case "option/changeharness":
				foreach (string key in path == "option/changedress" ? appearance[..3] : appearance[3..]) {
					f[key] = form[key];
				}
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
