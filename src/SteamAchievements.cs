using UnityEngine;
using Steamworks;

/// <summary>
/// Reads and unlocks the game's Steam achievements.
/// </summary>
public class SteamAchievements : MonoBehaviour
{
	public static SteamAchievements instance;

	void Awake()
	{
		instance = this;
	}

	public bool GetSteamAchievementStatus(string id)
	{
		bool achieved;
		SteamUserStats.GetAchievement(id, out achieved);
		return achieved;
	}

	/// <summary>
	/// Sets the achievement, then stores it.
	/// </summary>
	public void UnlockSteamAchievment(string id)
	{
		SteamUserStats.SetAchievement(id);
		SteamUserStats.StoreStats();
	}
}
