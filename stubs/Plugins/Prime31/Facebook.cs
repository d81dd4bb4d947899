// Stands in for Prime31's Facebook (graph requests): with no session every request fails through the failure event.
using System;

namespace Prime31 {
	public class Facebook {
		public static Facebook instance = new Facebook();

		public void graphRequest(string graphPath, HTTPVerb httpMethod, Action<string, object> completionHandler) {
			FacebookManager.graphRequestFailed();
		}
	}
}
