// The high-score scenes: the leaderboard (from the main menu and track selection), the congratulations
// screen after a career run, and the session results, which are the leaderboard screen reached after a
// run (its Continue shows when the previous scene is neither the main menu nor track selection).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterScores()
	{
		Engine.Scenes["leader_board"] = BuildLeaderBoard;
		Engine.Scenes["session_results"] = BuildLeaderBoard;
		Engine.Scenes["congrats"] = BuildCongrats;
	}

	static void BuildLeaderBoard()
	{
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("LeaderBoard", typeof(LeaderBoardHandler));
	}

	static void BuildCongrats()
	{
		new GameObject("UIManager", typeof(RRUIManager));
		new GameObject("Congrats", typeof(CongratsHandler));
	}
}
