/*
 * PlayerPrefs keys for the fight club levels.
 */
public static class MyGamePrefs
{
	public const string Unlckd_Levels = "Unlckd_Levels";
	public const string Selected_Level = "Selected_Level";
}
