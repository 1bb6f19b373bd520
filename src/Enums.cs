/*
 * The shared enums the scripts switch on. eBGSoundSource's numeric value indexes
 * SoundsHandler._BGSounds, so the clips are laid out in this order.
 */
public enum eGameState
{
	Menu,
	GamePlay
}

public enum eGameMode
{
	CareerLevel,
	TimeBased,
	MiniGame
}

public enum eModeDifficulty
{
	Easy,
	Medium,
	Hard,
	VeryHard
}

public enum eDEVICEQUALITY
{
	Low,
	Medium,
	HighEnd
}

public enum eEffectSoundSource
{
	Button,
	LevelComplete,
	LevelFail,
	LevelFailResume,
	ArrowPull,
	ArrowRelease,
	ArrowHit
}

public enum eBGSoundSource
{
	NOSound,
	GamePlay
}

public enum ReachedPage
{
	Menu,
	InGame,
	LevelComplete,
	LevelFail
}

public enum RewardType
{
	None
}

namespace LockSystem
{
	public enum ZoneType
	{
		FightClub
	}
}

namespace ExitGames.Client.GUI
{
	public enum GizmoType
	{
		WireSphere,
		Sphere,
		WireCube,
		Cube
	}
}
