/*
 * On click, switches GameState to the chosen state. When that state is gameplay, it also
 * increments the playing-game achievement by one.
 */
using UnityEngine;

public class ChangeGameState : MonoBehaviour {
	public GameState.gameStateEnum StateToChange;

	void OnClick () {
		GameState.Instance.ChangeState (StateToChange);
		if (StateToChange == GameState.gameStateEnum.GAMEPLAY)
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(AchievementsManager.Achieves.incPlayingGame, 1, b=>{});
	}
}
