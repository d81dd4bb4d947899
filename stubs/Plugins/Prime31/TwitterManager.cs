// Stands in for Prime31's TwitterManager (Twitter plugin events, global namespace as SNTwitter.cs uses them); only the stand-in's failures are raised.
using System;

public class TwitterManager {
	public static event Action<string> loginSucceededEvent;
	public static event Action<string> loginFailedEvent;
	public static event Action<bool> tweetSheetCompletedEvent;

	internal static void loginFailed() {
		if(loginFailedEvent != null) loginFailedEvent("not logged in");
	}

	internal static void tweetFailed() {
		if(tweetSheetCompletedEvent != null) tweetSheetCompletedEvent(false);
	}
}
