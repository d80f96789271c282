// Stand-in for the Steam client (Steamworks), which can't be had here: achievements are held in
// memory, none unlocked at start. Only the members SteamAchievements calls.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		static readonly HashSet<string> unlocked = new HashSet<string>();

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = unlocked.Contains(name);
			return true;
		}

		public static bool SetAchievement(string name)
		{
			unlocked.Add(name);
			return true;
		}

		public static bool StoreStats()
		{
			return true;
		}
	}
}
