/*
 * Drives the game through scripted command strings (scene loads, waits, keys, stick axes, touches,
 * swipes and taps) and then checks static score counters, HUD text, the player profile, audio clip
 * names and the log. The constructor resets static tuning values before every test. EnterLevel,
 * StartRun and TakeOff build on one another, so each test starts from a known point in the run: in
 * the level, rolling, or airborne. Hold and the grind loop press keys and stick axes around other
 * commands and release them afterwards, so no input leaks into the next step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The skating run on the level placeholder, as a player plays it with the pad's keys and stick: the
// run's start, tricks and their scoring, bails, grinds, spins and combos, career goals, sounds and the
// end of a career run.
public class SkatingTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each test, but these settings are static and survive between
	/// tests. A test that set GAME_TIME to 3 or EXP_GAIN_PER to 100 would otherwise change every
	/// later test.
	/// </summary>
	public SkatingTests()
	{
		RRXperiaController.KeypadVisible = false;
		// With 180 seconds, the timer shows 02:59 one second into a career run.
		CONST.GAME_TIME = 180;
		// the level goals track selection may have raised in an earlier test
		PLAYER_CONST.MIN_ACHI_SCORE = PLAYER_CONST.MIN_COMBO_ACHI_SCORE = 60;
		CONST.TRICK_TYPE = SpecialTrickType.SingleArea;
		PLAYER_CONST.EXP_GAIN_PER = 1;
	}

	/// <summary>
	/// Looked up on every access so it follows the skater of whichever scene is loaded now; before
	/// the level loads it finds nothing.
	/// </summary>
	static SkatingEngine Skater { get { return Object.FindObjectOfType<SkatingEngine>(); } }
	static PlayerProfile Profile { get { return PlayerProfileManager.GetInstance().GetCurrentProfile(); } }
	/// <summary>
	/// Trimmed so assertions compare the bare text, such as "000030" or "37 PTS".
	/// </summary>
	static string Hud(string name) { return Find<SpriteText>(name).Text.Trim(); }
	/// <summary>
	/// The message toggle's current state, for example "PointsLost" after a bail or "Combo" after a
	/// banked combo.
	/// </summary>
	static string Message() { return Find<UIStateToggleBtn>("UI_message_system").StateName; }
	static string Clip(string source) { return Find<AudioSource>(source).clip.name; }

	// Through the intro, which makes the profile, and the loading scene, as track selection leaves it,
	// to the level; the first key starts the run.
	internal static void EnterLevel(GameMode mode)
	{
		Run("scene RR_Intro", "wait 1");
		CONST.GAME_MODE = mode;
		// Set after the intro and before the loading scene, so the loading scene ends in LEVEL_1,
		// as the first test asserts.
		PlayerPrefs.SetString(CONST.KEY_CURRENT_SCENE, CONST.LEVEL_1);
		Run("scene dummy_scene", "wait 0.5");
	}
	static void StartRun(GameMode mode) { EnterLevel(mode); Run("key UpArrow", "wait 1"); }
	/// <summary>
	/// The stick is released afterwards, so the skater coasts on the speed gained.
	/// </summary>
	static void Push(float seconds) { Run("axis Vertical 1", "wait " + seconds, "axis Vertical 0"); }
	static void Ollie() { Run("key JoystickButton0 0.1"); }
	static void Kickflip() { Run("key JoystickButton1 0.1"); }
	/// <summary>
	/// Leaves the skater airborne after a two-second push, ready for in-air input.
	/// </summary>
	static void TakeOff(GameMode mode) { StartRun(mode); Push(2); Ollie(); }
	/// <summary>
	/// A left spin held only 0.4 s stops short and bails, as ASpinStoppedShortBails checks; the 3 s
	/// wait covers the respawn.
	/// </summary>
	static void SpinBail() { Push(1); Ollie(); Hold(KeyCode.LeftArrow, "wait 0.4"); Run("wait 3"); }

	// Holds a direction on the pad with the stick pushed that way, running the commands meanwhile.
	static void Hold(KeyCode direction, params string[] commands)
	{
		// Left maps to -1, right to 1, and any other key, such as DownArrow, leaves the horizontal
		// axis at 0.
		Run("axis Horizontal " + (direction == KeyCode.LeftArrow ? -1 : direction == KeyCode.RightArrow ? 1 : 0));
		Input.PressKey(direction);
		Run(commands);
		// Released in reverse order of pressing, so neither the key nor the axis stays set for the
		// next step.
		Input.ReleaseKey(direction);
		Run("axis Horizontal 0");
	}

	[Fact]
	public void ARunStartsWithTheProfilesCharacterOutfitAndBoardTheTimerAndTheHud()
	{
		Run("scene RR_Intro", "wait 1");
		// The profile is edited after the intro creates it and before the level loads. The
		// assertions below expect these choices to appear as zoey(Clone), OUTFIT_4B and BOARD_2.
		Profile.CharacterProfileID = 3;
		Profile.SetOutFitByCharacter(3, 1);
		Profile.BoardIndex = 1;
		EnterLevel(GameMode.Career);
		Assert.Equal(CONST.LEVEL_1, Application.loadedLevelName);
		Assert.Empty(Object.FindObjectsOfType<LoadingScreenHandler>());
		Assert.Contains("CINEMATIC", Program.Show());
		Assert.Equal(GameState.STARTING, CONST.GAME_STATE);

		// The touch leaves the cinematic; play starts and the countdown begins.
		Run("touch 100 100", "wait 1.5");
		GameObject skater = GameObject.Find("zoey(Clone)");
		Assert.Equal("OUTFIT_4B", Utils.FindChildByName(skater, "skater_mesh").renderer.material.mainTexture.name);
		Assert.Equal("BOARD_2", Utils.FindChildByName(skater, "board_mesh").renderer.material.mainTexture.name);
		Assert.Equal(GameState.PLAYING, CONST.GAME_STATE);
		Assert.Equal("02:59", Hud("UI_timer"));
		string shown = Program.Show();
		Assert.Contains("UI_score: \"000000\"", shown);
		Assert.Contains("UI_hud_ollie: UIButton", shown);
		Assert.DoesNotContain("CINEMATIC", shown);
	}

	[Fact]
	public void PushingGainsSpeedAndAnOllieAndAKickflipScoreOnLanding()
	{
		StartRun(GameMode.FreeSkate);
		// A free-skate run shows 00:00 instead of counting down.
		Assert.Equal("00:00", Hud("UI_timer"));
		Push(2);
		Assert.True(Skater.mySpeed > 1.5f);
		Ollie();
		Assert.True(Skater.inAir);
		Run("wait 2");
		Assert.Equal(5, SkatingScore.TOTAL_SCORE);
		Assert.Equal("OLLIE", Hud("UI_trickname_previous"));
		Kickflip();
		Run("wait 2");
		// An ollie scores 5 and a kickflip 25, so 5 + 25 = 30.
		Assert.Equal(30, SkatingScore.TOTAL_SCORE);
		Assert.Equal("000030", Hud("UI_score"));
		Assert.Equal(2, SkatingScore.TRICK_LANDED);
		// the pick-ups on the way count only in career runs
		Assert.Equal(0, Profile.TotalPickedItem());
	}

	[Fact]
	public void TheOnScreenStickPushesAndTheHudButtonsDoTheTricks()
	{
		EnterLevel(GameMode.FreeSkate);
		// Dragging across the on-screen stick gives the same speed that Push gives with the axis.
		Run("touch 500 500", "wait 1", "swipe 150 100 150 200 2");
		Assert.True(Skater.mySpeed > 1.5f);
		Run("tap UI_hud_ollie", "wait 2", "tap UI_hud_kick", "wait 2");
		Assert.Equal(30, SkatingScore.TOTAL_SCORE);
	}

	[Fact]
	public void SteeringTurnsTheSkaterAndHoldingDownBrakes()
	{
		StartRun(GameMode.FreeSkate);
		Push(1);
		Hold(KeyCode.RightArrow, "wait 0.5");
		float heading = Skater.m_trans.eulerAngles.y;
		// Half a second of right steering must move the yaw into the 10 to 180 degree range.
		Assert.InRange(heading, 10f, 180f);
		float speed = Skater.mySpeed;
		Run("key DownArrow 1");
		Assert.True(Skater.mySpeed < speed / 2);
	}

	[Fact]
	public void ALateFlipBailsLosesTheComboAndTheSkaterRespawnsAtTheRestartNode()
	{
		TakeOff(GameMode.FreeSkate);
		Run("wait 0.3");
		// A flip keyed with down held, 0.3 s into the air, is too late and bails.
		Hold(KeyCode.DownArrow, "key JoystickButton1 0.05");
		Run("wait 0.5");
		Assert.Equal("bail", Skater.myStat);
		Assert.Equal(1, SkatingScore.TRICK_BAILED);
		Assert.Equal("PointsLost", Message());
		Assert.Equal("skate_bail", Clip("Sk_SFX"));
		Run("wait 1.5");
		// The pending ollie points are lost with the bail, so the score stays 0 after the skater
		// respawns at the level start.
		Assert.Equal(0, SkatingScore.TOTAL_SCORE);
		Assert.Equal(Scenes.LevelStart.z, Skater.m_trans.position.z);
	}

	// Onto the rail past its first node; with balance the knob is held near the centre as it drifts.
	static void GrindTheRail(bool balance)
	{
		StartRun(GameMode.FreeSkate);
		Run("axis Vertical 1", "wait 0.3", "axis Vertical 0");
		// Waits in 16 ms frames until the skater passes 124 units beyond the start. The cap of 300
		// frames (about 4.8 s) keeps a stalled skater from hanging the test.
		for (int i = 0; i < 300 && Skater.m_trans.position.z < Scenes.LevelStart.z + 124; i++) Run("wait 0.016");
		Run("key JoystickButton3 0.05");
		Assert.True(Skater.isGrind);
		// Each frame releases both arrows, then, when balancing, presses the one that pulls the
		// knob back toward 0. For example, a knob at x > 0 gets LeftArrow. The loop stops when the
		// grind ends or after 150 frames.
		for (int i = 0; i < 150 && Skater.isGrind; i++)
		{
			Input.ReleaseKey(KeyCode.LeftArrow);
			Input.ReleaseKey(KeyCode.RightArrow);
			if (balance) Input.PressKey(GameObject.Find("UI_balance_bar_knob").transform.position.x > 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
			Run("wait 0.016");
		}
		// Both arrows are released so neither stays held through the final wait.
		Input.ReleaseKey(KeyCode.LeftArrow);
		Input.ReleaseKey(KeyCode.RightArrow);
		Run("wait 1");
	}

	[Fact]
	public void GrindingToTheRailsEndScores()
	{
		GrindTheRail(true);
		Assert.Equal(30, SkatingScore.TOTAL_SCORE);
		Assert.Equal("50/50", Hud("UI_trickname_previous"));
		Assert.Equal("skate_grinding_loop", Clip("Sk_GRIND"));
	}

	[Fact]
	public void LosingBalanceOnTheRailBails()
	{
		// Without correction the knob drifts to an end and the grind bails, so nothing is scored.
		GrindTheRail(false);
		Assert.Equal(0, SkatingScore.TOTAL_SCORE);
		Assert.Equal(1, SkatingScore.TRICK_BAILED);
	}

	[Fact]
	public void AHalfSpinWithAFlipBanksAsOneComboWithTheSpinsMultiplier()
	{
		TakeOff(GameMode.FreeSkate);
		// The flip is keyed 0.2 s into a left spin, and the spin is held 0.35 s more to reach a
		// full 180.
		Hold(KeyCode.LeftArrow, "wait 0.2", "key JoystickButton1 0.05", "wait 0.35");
		Assert.Equal(1, Skater.spinCount);
		Assert.Equal("180 HEELFLIP", Hud("UI_trickname_new"));
		Run("wait 0.3");
		// (5 + 25) x 1.25
		Assert.Equal(37, SkatingScore.TOTAL_SCORE);
		Assert.Equal("Combo", Message());
		Assert.Equal("37 PTS", Hud("UI_score_multiplier"));
		// Landing a 180 leaves the skater riding switch.
		Assert.Equal("Switch", Find<UIStateToggleBtn>("UI_stance_system").StateName);
	}

	[Fact]
	public void ASpinStoppedShortBails()
	{
		TakeOff(GameMode.FreeSkate);
		Hold(KeyCode.LeftArrow, "wait 0.4");
		Run("wait 1");
		Assert.Equal(0, SkatingScore.TOTAL_SCORE);
		Assert.Equal(1, SkatingScore.TRICK_BAILED);
	}

	[Fact]
	public void ACareerRunCountsThePickUpsAndTheMinimumScoreAndComboInTheProfile()
	{
		TakeOff(GameMode.Career);
		// JoystickButton2 held 0.15 s lands a METHOD, which has to reach the 60-point minimum
		// combo set in the constructor.
		Run("wait 0.1", "key JoystickButton2 0.15", "wait 2");
		Assert.Equal("METHOD", Hud("UI_trickname_previous"));
		Assert.True(SkatingScore.BEST_COMBO >= PLAYER_CONST.MIN_COMBO_ACHI_SCORE);
		// The extra 3 s lets the skater roll on to all four pick-ups.
		Run("wait 3");
		Assert.Equal(4, Profile.TotalPickedItem());
		Assert.True(Profile.HasPickedup("pickup_0001_mesh"));
		Assert.False(Profile.IsWheelLocked(3));
		foreach (UnlockKey goal in new[] { UnlockKey.Achievement_All_Item, UnlockKey.Achievement_MinScore, UnlockKey.Achievement_MinCombo, UnlockKey.Achievement_Secret_Area })
			Assert.True(Profile.HasAchievedByLevel(goal, 0));
		Assert.Equal(4, Profile.GetAchievementCount(0));
	}

	// Level 1, as track selection opens it, wants its special trick landed after two areas passed in a row:
	// an ollie taken before the first flies over it.
	[Theory]
	[InlineData(3.5, true)]
	[InlineData(2.3, false)]
	public void ThroughTrackSelectionLevelOnesSpecialTrickWantsBothAreas(float coast, bool earned)
	{
		Run("scene RR_Intro", "wait 1");
		CONST.GAME_MODE = GameMode.Career;
		// Unlike EnterLevel, this goes through track selection's continue button, so the level's
		// goals are the ones track selection sets.
		Run("scene track_selection", "wait 1", "tap BTN_CONTINUE", "wait 1.5");
		Assert.Equal(CONST.LEVEL_1, Application.loadedLevelName);
		Run("key UpArrow", "wait 1");
		Push(2);
		// The coast time sets where the ollie happens. After 2.3 s the jump clears the first area;
		// after 3.5 s both areas are passed in a row.
		Run("wait " + coast);
		Ollie();
		Run("wait 1.5");
		Assert.True(Logged("Special Trick Area: special_trick_area2"));
		Assert.Equal(earned, Profile.HasAchievedByLevel(UnlockKey.Achievement_Sp_Trick, 0));
	}

	[Theory]
	[InlineData(AppType.Lite, "upgrade")]
	[InlineData(AppType.Paid, "session_results")]
	public void ACareerRunEndsWhenTheTimeIsUpAndSavesTheRecordsAndCreditsTheProfileBeforeTheNextScreen(AppType app, string next)
	{
		// The app type decides the screen after the results: Lite goes to "upgrade", Paid to
		// "session_results".
		PlayerPrefsExt.SetInt(CONST.KEY_APP_TYPE, (int)app);
		CONST.GAME_TIME = 3;
		// a whole point of experience a point of score, so that this short run's gain shows
		PLAYER_CONST.EXP_GAIN_PER = 100;
		StartRun(GameMode.Career);
		// Set after the run starts, so the end credits 25 on top: 1000 + 25 = 1025.
		Profile.CareerPTS = 1000;
		Push(1);
		Kickflip();
		Run("wait 3");
		Assert.Equal(GameState.ENDING, CONST.GAME_STATE);
		Assert.Equal("ingame_round_end", Clip("Sk_MISC"));
		// Eight seconds covers the end sequence and the scene change.
		Run("wait 8");
		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal("ended", PlayerPrefs.GetString(CONST.KEY_GAME_STATE));
		Assert.Equal(25, SkatingScore.CAREER_TOTAL);
		RecordTemplate best = (RecordTemplate)SkatingScore.GetLocalScore(0)[0];
		Assert.Equal("PLAYER", best.name);
		Assert.Equal(25, best.score);
		Assert.Equal(25, ((RecordTemplate)SkatingScore.GetLocalCombo()[0]).score);
		Assert.Equal(1025, ((RecordTemplate)SkatingScore.GetLocalCareer()[0]).score);
		Assert.Equal(1025, Profile.CareerPTS);
		// At 100, a score of 25 adds 25 experience.
		Assert.Equal(PLAYER_CONST.DEFAULT_EXP_PTS + 25, Profile.ExpPoint);
	}

	[Fact]
	public void SoundsAndVoiceOversPlayTheirPlaceholderClips()
	{
		StartRun(GameMode.FreeSkate);
		Assert.True(GameObject.Find("InGameMusic").audio.isPlaying);
		Push(2);
		Assert.True(Find<AudioSource>("Sk_ROLL").volume > 0);
		Kickflip();
		Run("wait 2");
		Assert.Equal("skate_landing_High", Clip("Sk_SFX"));
		Assert.True(Logged("PlayTrickSFX"));
		// No logged line may contain "Exception".
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
	}

	// The career goals' voice-overs follow one another after the first combo: a bail meanwhile stays
	// silent, and the next bail, once they are over, plays its own.
	[Fact]
	public void ABailDuringAnotherVoiceOverLeavesTheNextBailsVoiceOverToPlay()
	{
		TakeOff(GameMode.Career);
		// The METHOD combo sets off the chain of goal voice-overs.
		Run("wait 0.1", "key JoystickButton2 0.15", "wait 1");
		SpinBail();
		Assert.True(Logged("PlayBailingSFX : True Count: 5"));
		// Ten seconds lets the goal voice-overs finish before the next bails.
		Run("wait 10");
		SpinBail();
		SpinBail();
		Assert.True(Logged("PlayBailingSFX : False Count: 0"));
	}

	[Fact]
	public void ASlowTrickScoresLessAndTheSameTrickAgainPaysLess()
	{
		StartRun(GameMode.FreeSkate);
		Run("axis Vertical 0.1");
		// A tenth of the stick raises the speed slowly to 0.3, with the loop capped at 300 frames.
		for (int i = 0; i < 300 && Skater.mySpeed < 0.3f; i++) Run("wait 0.016");
		Run("axis Vertical 0");
		Kickflip();
		Run("wait 1.5");
		// A trick done that slowly pays something, but less than the full 25.
		Assert.InRange(SkatingScore.TOTAL_SCORE, 1, 24);

		Push(2);
		int before = SkatingScore.TOTAL_SCORE;
		Kickflip();
		Run("wait 1.5");
		Kickflip();
		Run("wait 1.5");
		// 25, then three quarters of it
		Assert.Equal(before + 25 + 18, SkatingScore.TOTAL_SCORE);
	}

	[Fact]
	public void TheSameTrickFourTimesInOneAirPaysLessEachTimeDownToNothing()
	{
		StartRun(GameMode.FreeSkate);
		Push(2);
		// Four flips go in before landing, keyed 0.2 s apart.
		for (int i = 0; i < 4; i++) Run("key JoystickButton1 0.05", "wait 0.15");
		Run("wait 1");
		// 25, 18.75, 6.25, then nothing
		Assert.Equal(49, SkatingScore.TOTAL_SCORE);
	}
}
