/*
 * On a UI click, opens the leaderboard screen. If the user is not authenticated, it first
 * activates Google Play Games on Android and signs in, and a failed sign-in shows nothing.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class LeaderboardsButton : MonoBehaviour {

	void OnClick()
	{
		if (Social.localUser.authenticated) {
			ShowLeaderboards();
		} else {
			if (Application.platform == RuntimePlatform.Android) {
                PlayGamesPlatform.DebugLogEnabled = false;
				PlayGamesPlatform.Activate();
			}
			Social.localUser.Authenticate((bool b) => 
			                              {
				if (b)
				{
					ShowLeaderboards();
				}
			}	);
		}
	}

	void ShowLeaderboards()
	{
		Social.ShowLeaderboardUI();
	}
}
