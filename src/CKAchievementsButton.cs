/*
 * Opens the gaming platform's achievements view through the shared social manager.
 */
using TalroLor.Social;
using UnityEngine;

public class CKAchievementsButton : MonoBehaviour {

	public void ShowAchievements()
	{
		CKSocialManager.Instance.GamingPlatform.ShowAchievements();
	}
}
