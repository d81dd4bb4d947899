// Stands in for Prime31's Facebook (graph requests): with no session every request fails through the failure event; a
// test's signed-in user (FacebookAndroid.signIn) gets its id and link, and its friends' ids.
using System;
using System.Collections.Generic;

namespace Prime31 {
	public class Facebook {
		public static Facebook instance = new Facebook();

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler) {
			if(FacebookAndroid.userId == null) {
				FacebookManager.graphRequestFailed();
			} else if(graphPath.StartsWith("/v2.0/me?")) {
				completionHandler(null, new Dictionary<string, object> { { "id", FacebookAndroid.userId }, { "link", "http://example.com/" + FacebookAndroid.userId } });
			} else if(graphPath.StartsWith("/v2.0/me/friends")) {
				completionHandler(null, "{\"data\": [{\"id\": \"" + string.Join("\"}, {\"id\": \"", FacebookAndroid.friendIds) + "\"}]}");
			} else {
				completionHandler(null, null);
			}
		}
	}
}
