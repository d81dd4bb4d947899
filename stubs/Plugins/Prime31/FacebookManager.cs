// Stands in for Prime31's FacebookManager (Facebook plugin events); the stand-in's failures are raised, and a request
// dialog's completion once a test has signed in.
using System;

namespace Prime31 {
	/// <summary>
	/// Raises only the login, dialog and graph-request failures and dialog completion; each failure
	/// carries a new, empty P31Error, and an event with no listener is skipped.
	/// </summary>
	public class FacebookManager {
		public static event Action sessionOpenedEvent;
		public static event Action preLoginSucceededEvent;
		public static event Action<P31Error> loginFailedEvent;
		public static event Action<string> dialogCompletedWithUrlEvent;
		public static event Action<P31Error> dialogFailedEvent;
		public static event Action<bool> facebookComposerCompletedEvent;
		public static event Action reauthorizationSucceededEvent;
		public static event Action<P31Error> reauthorizationFailedEvent;
		public static event Action<object> graphRequestCompletedEvent;
		public static event Action<P31Error> graphRequestFailedEvent;

		internal static void loginFailed() {
			if(loginFailedEvent != null) loginFailedEvent(new P31Error());
		}

		internal static void dialogCompletedWithUrl(string url) {
			if(dialogCompletedWithUrlEvent != null) dialogCompletedWithUrlEvent(url);
		}

		internal static void dialogFailed() {
			if(dialogFailedEvent != null) dialogFailedEvent(new P31Error());
		}

		internal static void graphRequestFailed() {
			if(graphRequestFailedEvent != null) graphRequestFailedEvent(new P31Error());
		}
	}
}
