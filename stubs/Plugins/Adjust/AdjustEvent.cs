// Stands in for the Adjust SDK's AdjustEvent (analytics event): keeps nothing.
namespace com.adjust.sdk {
	public class AdjustEvent {
		public AdjustEvent(string eventToken) {
		}
	}
}
