// Stands in for Prime31's TwitterAndroid (Twitter sign-in): never signed in, so login and posts report failure, unless a
// test has set signedIn; then a post goes through.
public class TwitterAndroid {
	// Set only by a test.
	public static bool signedIn;

	public static void init(string consumerKey, string consumerSecret) {
	}

	public static bool isLoggedIn() {
		return signedIn;
	}

	public static void showLoginDialog() {
		TwitterManager.loginFailed();
	}

	public static void postStatusUpdate(string status) {
		if(!signedIn) TwitterManager.tweetFailed();
	}
}
