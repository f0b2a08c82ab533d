using UnityEngine;

namespace TalroLor.Social
{
	/// <summary>
	/// Opens the phone's gaming service screens.
	/// </summary>
	public class CKGamingPlatform
	{
		public void ShowAchievements()
		{
			Debug.Log("CK: Showing achievements");
			UnityEngine.Social.ShowAchievementsUI();
		}
		
		public void ShowScores()
		{
			Debug.Log("CK: Showing scores");
			UnityEngine.Social.ShowLeaderboardUI();
		}
	}
}
