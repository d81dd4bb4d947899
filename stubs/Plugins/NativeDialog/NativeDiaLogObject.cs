// Stands in for the native OS dialog plugin: the dialog's title and text go to standard output.
public class NativeDiaLogObject {
	public static void ShowDialog(string title, string message, string button) {
		System.Console.WriteLine("[dialog] " + title + ": " + message);
	}
}
