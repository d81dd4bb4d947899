// Stand-in for the game's server: purchases (the store's billing, GASH) and the social parts (Facebook invites and
// messages, the Twitter share), answered from the device's farm.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Server
	{
		// The server's limits on Facebook requests: friends searched, requests sent, friends excluded from the dialog.
		const int facebookSearchLimit = 10;
		const int facebookSendLimit = 10;
		const int facebookExcludeLimit = 50;

		/// <summary>The farm's count of Facebook invites or messages sent (kind), hidden once the send limit is reached.</summary>
		static void FacebookCount(JsonObject f, string kind, Dictionary<string, object> r)
		{
			int sent = Int(f["facebook_" + kind + "_num"] ?? "0");
			r["result_type"] = "0";
			r[kind + "_num"] = sent.ToString();
			r[kind + "_hide"] = sent >= facebookSendLimit ? "1" : "0";
		}

		/// <summary>A closed order's receipt: its sequence id, product, transaction and time.</summary>
		static void Receipt(Dictionary<string, object> r, string sequenceId, string productId, string transactionId)
		{
			r["sequence_id"] = sequenceId;
			r["product_id"] = productId;
			r["transaction_id"] = transactionId;
			r["purchase_at"] = transactionId == "" ? "" : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}

		/// <summary>
		/// billing/request opens an order for a product of the farm's "products" (pdid → medals); billing/complete closes the
		/// order its signed data names once, granting the product's medals times the quantity (a closed or unknown order:
		/// an empty receipt, nothing granted). gash/complete grants the points paid as medals. The Facebook requests keep
		/// the farm's invite and message counts; the Twitter share is rewarded once a farm.
		/// </summary>
		bool Purchase(string path, Dictionary<string, string> form, Dictionary<string, object> r)
		{
			JsonObject f = current?.Farm;
			if (f == null) {
				return false;
			}
			switch (path) {
			case "billing/request": {
				int medal = Int(f["products"][form["pdid"]]);
				JsonObject orders = (f["orders"] ??= new JsonObject()).AsObject();
				string sequenceId = (orders.Count + 1).ToString();
				orders[sequenceId] = new JsonObject { ["pdid"] = form["pdid"], ["medal"] = medal.ToString(), ["closed"] = "0" };
				r["sequence_id"] = sequenceId;
				r["quantity"] = 1;
				break;
			}
			case "billing/complete": {
				JsonNode signed = JsonNode.Parse(form["inapp_signed_data"]);
				string sequenceId = (string)signed["orderId"];
				JsonNode order = f["orders"]?[sequenceId];
				if (order == null || (string)order["closed"] == "1") {
					Receipt(r, "", "", "");
					break;
				}
				order["closed"] = "1";
				f["medal"] = (Int(f["medal"]) + Int(order["medal"]) * (int)signed["quantity"]).ToString();
				Receipt(r, sequenceId, (string)order["pdid"], "billing-" + sequenceId);
				break;
			}
			case "gash/complete":
				f["medal"] = (Int(f["medal"]) + int.Parse(form["point"])).ToString();
				Receipt(r, form["tpid"], form["point"], "gash-" + form["tpid"]);
				break;
			case "invite/getfacebookinvitenum":
				FacebookCount(f, "invite", r);
				FacebookCount(f, "message", r);
				r["delete_list"] = "[]";
				r["search_limit"] = facebookSearchLimit.ToString();
				r["send_limit"] = facebookSendLimit.ToString();
				r["exclude_limit"] = facebookExcludeLimit.ToString();
				break;
			case "invite/savefacebookinvite":
			case "invite/savefacebookmessage":
				string kind = path == "invite/savefacebookinvite" ? "invite" : "message";
				f["facebook_" + kind + "_num"] = (Int(f["facebook_" + kind + "_num"] ?? "0") + JsonNode.Parse(WebUtility.UrlDecode(form["facebook_ids"])).AsObject().Count).ToString();
				FacebookCount(f, kind, r);
				r["delete_list"] = "[]";
				r["send_reward_flag"] = "0";
				break;
			case "socialnetwork/inivitationcode":
				r["invitation_code"] = current.InviteId;
				r["post_message"] = "";
				break;
			case "socialnetwork/index":
				r["reward"] = f["sns_rewarded"] == null ? "1" : "0";
				f["sns_rewarded"] = "1";
				break;
			default:
				return false;
			}
			return true;
		}
	}
}
