using System.Linq;

/// <summary>
/// The game's string table. Its text is not in the project: every entry is empty. LOCALIZE_ID
/// names an entry by its number.
/// </summary>
public class Localiz
{
	public enum LOCALIZE_ID
	{
		ID_435 = 435,
		ID_436,
		ID_438 = 438,
		ID_439,
		ID_440,
		ID_441,
		ID_442,
		ID_444 = 444,
		ID_445,
		ID_446,
		ID_447,
		ID_448,
		ID_449,
		ID_450,
	}

	/// <summary>
	/// Entries 0 to 848, the highest the scripts read.
	/// </summary>
	public static string[] str = Enumerable.Repeat(string.Empty, 849).ToArray();
}
