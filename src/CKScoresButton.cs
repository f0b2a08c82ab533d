/*
 * Opens the gaming platform's score view through the shared social manager.
 */
using TalroLor.Social;
using UnityEngine;

public class CKScoresButton : MonoBehaviour {

	public void ShowScores()
	{
		CKSocialManager.Instance.GamingPlatform.ShowScores();
	}
}
