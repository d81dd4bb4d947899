// Stands in for Prime31's P31Error (the error a failure event carries).
namespace Prime31 {
	public class P31Error {
	}
}
