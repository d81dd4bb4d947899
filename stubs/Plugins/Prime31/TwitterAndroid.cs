// Stands in for Prime31's TwitterAndroid (Twitter sign-in): never signed in; login and posts report failure.
public class TwitterAndroid {
	public static void init(string consumerKey, string consumerSecret) {
	}

	public static bool isLoggedIn() {
		return false;
	}

	public static void showLoginDialog() {
		TwitterManager.loginFailed();
	}

	public static void postStatusUpdate(string status) {
		TwitterManager.tweetFailed();
	}
}
