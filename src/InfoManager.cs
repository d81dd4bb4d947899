/// <summary>
/// The farm's information icons. IMAGE_SIZE is the icon's "size": 1 is the small icon.
/// </summary>
public class InfoManager
{
	public enum IMAGE_SIZE
	{
		ICON_BIG = 2,
	}
}
