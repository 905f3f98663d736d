/*
 * Tracks whether the game is in the menu, gameplay or game-over state. The only change it handles
 * is from MENU to GAMEPLAY, which swaps the menu cameras for the gameplay cameras, enables
 * AutoPlaySequence on each start sequence and starts the game sounds. Start publishes the
 * component through the static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState : MonoBehaviour {


	public enum gameStateEnum {
		MENU,
		GAMEPLAY,
		GAMEOVER
	}

	public gameStateEnum currentState;

	public Camera gamePlayCamera;
	public Camera gamePlayGUICamera;
	public Camera menuCamera;
	public Camera menuGUICamera;
	public List<USSequencer> startGameSequences;

	public static GameState Instance;

	public GameObject spawnPoint;
	public GameObject bikePrefab;
	// Use this for initialization
	void Start () {
		Instance = this;
	}

	// Update is called once per frame
	void Update () {
	
	}


	public void ChangeState(gameStateEnum newState) {
		if(newState == currentState)
			return;

		// Any other requested transition leaves currentState unchanged.
		if(newState == gameStateEnum.GAMEPLAY && currentState == gameStateEnum.MENU) {
			currentState = newState;
			PlayerCarManager.Instance().gamePlay = true;
			menuCamera.gameObject.SetActive(false);
			menuGUICamera.gameObject.SetActive(false);
			
			gamePlayCamera.gameObject.SetActive(true);
			gamePlayGUICamera.gameObject.SetActive(true);
			foreach(USSequencer u in startGameSequences) {
				u.GetComponent<AutoPlaySequence>().enabled = true;
			}

			SFXManager.instance.StartGameSFXs();
		}

	}
}
