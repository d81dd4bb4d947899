// Stands in for Prime31's FacebookAndroid (Facebook sign-in): never signed in, so login and dialogs report failure, unless
// a test has signed in with signIn; then the request dialog is sent to the signed-in user's friends.
using System.Collections.Generic;

namespace Prime31 {
	public class FacebookAndroid {
		// Set only by a test's signIn: the signed-in user's id and friends' ids; null when not signed in.
		internal static string userId;
		internal static string[] friendIds;
		static int requestCount;

		/// <summary>
		/// Only a test calls this; the session is then valid until logout.
		/// </summary>
		public static void signIn(string id, params string[] friends) {
			userId = id;
			friendIds = friends;
		}

		public static void init(bool printDebug) {
		}

		public static bool isSessionValid() {
			return userId != null;
		}

		public static void loginWithReadPermissions(string[] permissions) {
			FacebookManager.loginFailed();
		}

		public static void logout() {
			userId = null;
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options) {
			if(userId == null) {
				FacebookManager.dialogFailed();
				return;
			}
			string url = "fbconnect://success?request=" + (++requestCount);
			for(int i = 0; i < friendIds.Length; i++) url += "&to%5B" + i + "%5D=" + friendIds[i];
			FacebookManager.dialogCompletedWithUrl(url);
		}
	}
}
