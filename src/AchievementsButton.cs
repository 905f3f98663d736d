/*
 * On a UI click, opens the achievements screen. If the user is not authenticated, it first
 * activates Google Play Games on Android and signs in, and a failed sign-in shows nothing.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class AchievementsButton : MonoBehaviour {

	void OnClick()
	{
		if (Social.localUser.authenticated) {
			ShowAchievements();
		} else {
			if (Application.platform == RuntimePlatform.Android) {
				PlayGamesPlatform.DebugLogEnabled = false;
				PlayGamesPlatform.Activate();
			}
			Social.localUser.Authenticate((bool b) => 
				{
					if (b)
					{
						ShowAchievements();
					}
				}	);
		}
	}

	void ShowAchievements ()
	{
		Social.ShowAchievementsUI();
	}

	
}
