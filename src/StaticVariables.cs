/*
 * Game-wide state shared between scenes. Selected items are 1-based and index the per-item tables
 * with "- 1". Music and sound flags are 1 for on and 0 for off.
 */
public static class StaticVariables
{
	public static int iSelectedGloves = 1, iSelectedBows = 1, iSelectedArrows = 1;
	public static float[] _BowAnimationSpeed = { 1f, 1.2f, 1.5f };
	public static float[] _BowSpeed = { 2400f, 2700f, 3000f };
	public static float[] _ArrowWindResistance = { 1f, 0.75f, 0.5f };
	public static float[] _BowHandlingSpeed = { 1.5f, 1f, 0.5f };
	public static eGameState mGameState = eGameState.GamePlay;
	public static eGameMode mGameMode = eGameMode.CareerLevel;
	public static eModeDifficulty mModeDifficulty = eModeDifficulty.Easy;
	public static eDEVICEQUALITY mDeviceQuality = eDEVICEQUALITY.HighEnd;
	public static bool mb_IsArrowMoving, isTutorialMode;
	public static int iMusicStatus = 1, iSoundStatus = 1;
}
