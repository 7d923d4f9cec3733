using System;

/// <summary>
/// Saved progress. The city menu keeps one entry per location in the arrays; the car arena keeps
/// its current and furthest level.
/// </summary>
[Serializable]
public class PlayerData {
	public int[] LevelsCurrent;
	public int[] LevelsEnded;
	public int[] LevelsMax;
	public int Score;
	public int GAMEMODE;
	public int Location;
	public int LevelCurrent;
	public int LevelEnded;
}
