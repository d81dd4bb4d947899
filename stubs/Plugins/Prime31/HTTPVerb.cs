// Stands in for Prime31's HTTPVerb (graph request method).
namespace Prime31 {
	public enum HTTPVerb { GET, DELETE }
}
