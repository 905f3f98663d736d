/*
 * Holds achievement and leaderboard ID strings as static fields of two nested structs, so callers
 * read them by name without an instance. The component itself has no behaviour.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour {

	public struct Achieves{
		public static string incPlayingGame = "ACHIEVEMENT_ID_PLAYING_GAME";
		public static string NitroMan = "ACHIEVEMENT_ID_NITRO_MAN";
		public static string FirstCrash = "ACHIEVEMENT_ID_FIRST_CRASH";
		public static string incTruckMeet = "ACHIEVEMENT_ID_TRUCK_MEET";
		public static string coinsBaron = "ACHIEVEMENT_ID_COINS_BARON";

	}

	public struct LeaderBoards{
		public static string Distance = "LEADERBOARD_ID_DISTANCE";
		public static string CoinsProPlay = "LEADERBOARD_ID_COINS_PER_PLAY";
		public static string FlyOut = "LEADERBOARD_ID_FLY_OUT";
		public static string Wheely = "LEADERBOARD_ID_WHEELY";



	}



}
