// Stand-in for the game's server: the tutorial's requests (its step saved and reset), answered from the device's farm, and
// what its pages and its end change in the farm at farm/get.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		/// <summary>What the tutorial's pages (not served here) do on the server, and its end, at the farm/get the game sends at a
		/// step, before its reply is made or once it is (replied): the race page (race/recommendation?...&amp;tutorial=1), which
		/// opens after the farm/get of 119, enters the horse in the race; the sale page (sale/index?tutorial=1), closed before the
		/// farm/get of 307, has sold the farm a broodmare (the farm file's, under a new id); at STEP_MAX (500) the tutorial is
		/// over (10000).</summary>
		void TutorialPages(string step, bool replied)
		{
			switch (step) {
			case "119" when replied:
				Horse("1")["race_join_flg"] = "1";
				break;
			case "307" when !replied:
				JsonObject mare = new JsonObject { ["horse_id"] = NewHorseId() };
				Become(mare, "2");
				current.Farm["horse"].AsArray().Add(mare);
				break;
			case "500" when !replied:
				current.Farm["tutorial_step"] = "10000";
				break;
			}
		}

		bool Tutorial(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "farm/savetutorial":
				f["tutorial_step"] = form["step"];
				break;
			case "farm/resettutorial":
				// Back to the start of the step's part (0, 100, 200, 300, 400: the steps the game resumes from).
				f["tutorial_step"] = (Int(f["tutorial_step"]) / 100 * 100).ToString();
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
