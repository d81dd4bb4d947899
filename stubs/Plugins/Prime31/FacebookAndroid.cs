// Stands in for Prime31's FacebookAndroid (Facebook sign-in): never signed in; login and dialogs report failure.
using System.Collections.Generic;

namespace Prime31 {
	public class FacebookAndroid {
		public static void init(bool printDebug) {
		}

		public static bool isSessionValid() {
			return false;
		}

		public static void loginWithReadPermissions(string[] permissions) {
			FacebookManager.loginFailed();
		}

		public static void logout() {
		}

		public static void showDialog(string dialogType, Dictionary<string, string> options) {
			FacebookManager.dialogFailed();
		}
	}
}
