// Stand-in for the game's server: the tutorial's requests (its step saved and reset), answered from the device's farm.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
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
