// Stands in for the Adjust SDK's Adjust (analytics): takes the call, sends nothing.
namespace com.adjust.sdk {
	public class Adjust {
		public static void trackEvent(AdjustEvent adjustEvent) {
		}
	}
}
