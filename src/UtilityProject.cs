using UnityEngine;

/// <summary>
/// The game's own helpers for showing a horse: ages from its week count, sex and coat names from
/// the string table, shell and weight text, and its sprite and model names.
/// </summary>
public class UtilityProject
{
	public static string[] SexString = { Localiz.str[0], Localiz.str[1], Localiz.str[777] };

	public static int getPlatformId()
	{
		return Define.PLATFORM_ID;
	}

	/// <summary>
	/// Whole years of an age counted in weeks, 48 a year.
	/// </summary>
	public static int getHorseAge(int age)
	{
		return age / 48;
	}

	/// <summary>
	/// The age on the calendar's date: a horse grows a year older when the calendar's year turns in
	/// January.
	/// </summary>
	public static int getHorseAge(int age, int date)
	{
		return Mathf.FloorToInt((date + 4) / 48f) - Mathf.FloorToInt((date - age + 4) / 48f);
	}

	/// <summary>
	/// A horse on the farm before its first year's turn shows as a foal.
	/// </summary>
	public static string getHorseModelName(int state, int age, int date)
	{
		if ((state == (int)HorseBase.STATE.BEFORE || state == (int)HorseBase.STATE.BORN) && getHorseAge(age, date) == 0) {
			return Define.PREFAB_NAME_HORSE_BABY_HI;
		}
		return Define.PREFAB_NAME_HORSE_ADULT_HI;
	}

	public static string getHorseHairColor(int hairColor)
	{
		return Localiz.str[468 + hairColor];
	}

	/// <summary>
	/// The comment on a foal's capacity rank (tens digit P, D, C, B, A, S); the top rank also gets a
	/// title, other ranks an empty one.
	/// </summary>
	public static string getComment(int rank, out string title)
	{
		title = (rank / 10 == 5) ? Localiz.str[467] : string.Empty;
		return Localiz.str[461 + rank / 10];
	}

	/// <summary>
	/// The rank sprite: the tens digit is the grade, a units digit of 1 a plus and 2 a double grade,
	/// for example 41 gives FarmStatusRankAPlus and 52 FarmStatusRankSS.
	/// </summary>
	public static string getRankSpriteName(int rank)
	{
		string grade = "PDCBAS".Substring(rank / 10, 1);
		if (rank % 10 == 1) {
			grade += "Plus";
		} else if (rank % 10 == 2) {
			grade += grade;
		}
		return "FarmStatusRank" + grade;
	}

	/// <summary>
	/// The race class of the horse: new, maiden, 500, 1000, 1600, then open for every higher class.
	/// </summary>
	public static string getClassSpriteName(HorseBase.STATUS status)
	{
		string[] names = { "New", "NoWin", "500", "1000", "1600", "Open" };
		return "FarmStatusClass" + names[Mathf.Min(status.rankClass, 5)];
	}

	/// <summary>
	/// Shells with thousands separators, and the "G" unit when unit is set.
	/// </summary>
	public static string getShellString(int shell, bool unit = false)
	{
		return shell.ToString("#,0") + (unit ? "G" : string.Empty);
	}

	/// <summary>
	/// The weight with its difference from the best weight, for example 480kg(+4).
	/// </summary>
	public static string getWeightString(int weight, int bestWeight, string color)
	{
		return weight + "kg(" + getWeightPulsMinusString(weight, bestWeight, color) + ")";
	}

	/// <summary>
	/// The difference from the best weight: red above it, blue below, then back to color.
	/// </summary>
	public static string getWeightPulsMinusString(int weight, int bestWeight, string color)
	{
		int diff = weight - bestWeight;
		if (diff > 0) {
			return "[FF0000]+" + diff + "[" + color + "]";
		}
		if (diff < 0) {
			return "[0000FF]" + diff + "[" + color + "]";
		}
		return "0";
	}
}
