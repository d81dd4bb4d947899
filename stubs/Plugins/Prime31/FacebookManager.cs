// Stands in for Prime31's FacebookManager (Facebook plugin events); only the stand-in's failures are raised.
using System;

namespace Prime31 {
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

		internal static void dialogFailed() {
			if(dialogFailedEvent != null) dialogFailedEvent(new P31Error());
		}

		internal static void graphRequestFailed() {
			if(graphRequestFailedEvent != null) graphRequestFailedEvent(new P31Error());
		}
	}
}
