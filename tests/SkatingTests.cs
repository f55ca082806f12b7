using System;
using System.Collections;
using UnityEngine;
using Xunit;

// The skating run on the level placeholder, as a player plays it with the pad's keys: the run's start,
// tricks and their scoring, bails, grinds, spins and combos, career goals and the end of a career run.
public class SkatingTests : GameTest
{
	public SkatingTests()
	{
		RRXperiaController.KeypadVisible = false;
		CONST.GAME_TIME = 180;
		// the screens a run ends in come with other parts; an empty scene stands where none is yet
		foreach (string next in new[] { CONST.UPGRADE_LITE, CONST.CONGRATS, CONST.SESSION_RESULT })
			if (!Engine.Scenes.ContainsKey(next)) Engine.Scenes[next] = delegate { };
	}

	static SkatingEngine Skater { get { return UnityEngine.Object.FindObjectOfType<SkatingEngine>(); } }
	static PlayerProfile Profile { get { return PlayerProfileManager.GetInstance().GetCurrentProfile(); } }
	static string Hud(string name) { return Find<SpriteText>(name).Text; }

	// Through the intro, which makes the profile, to the level; the first key starts the run.
	static void EnterLevel(GameMode mode)
	{
		Run("scene RR_Intro", "wait 1");
		CONST.GAME_MODE = mode;
		Run("scene " + CONST.LEVEL_1, "wait 0.5");
	}
	static void StartRun(GameMode mode) { EnterLevel(mode); Run("key UpArrow", "wait 1"); }
	static void Push(float seconds) { Run("axis Vertical 1", "wait " + seconds, "axis Vertical 0"); }
	static void Ollie() { Run("key JoystickButton0 0.2"); }
	static void Kickflip() { Run("key JoystickButton1 0.2"); }

	[Fact]
	public void ARunStartsWithTheProfilesCharacterOutfitAndBoardTheTimerAndTheHud()
	{
		Run("scene RR_Intro", "wait 1");
		Profile.CharacterProfileID = 3;
		Profile.SetOutFitByCharacter(3, 1);
		Profile.BoardIndex = 1;
		EnterLevel(GameMode.Career);
		Assert.Contains("CINEMATIC", Program.Show());
		Assert.Equal(GameState.STARTING, CONST.GAME_STATE);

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
		Assert.Equal("00:00", Hud("UI_timer"));
		Push(2);
		Assert.True(Skater.mySpeed > 1.5f);
		Ollie();
		Assert.True(Skater.inAir);
		Run("wait 2");
		Assert.Equal(5, SkatingScore.TOTAL_SCORE);
		Assert.Equal("OLLIE", Hud("UI_trickname_previous").Trim());
		Kickflip();
		Run("wait 2");
		Assert.Equal(30, SkatingScore.TOTAL_SCORE);
		Assert.Equal("000030", Hud("UI_score"));
		Assert.Equal(2, SkatingScore.TRICK_LANDED);
	}

	[Fact]
	public void ACareerRunEndsWhenTheTimeIsUpAndSavesTheRecordsBeforeTheUpgradeScreen()
	{
		CONST.GAME_TIME = 3;
		StartRun(GameMode.Career);
		Push(1);
		Kickflip();
		Run("wait 3");
		Assert.Equal(GameState.ENDING, CONST.GAME_STATE);
		Run("wait 8");
		Assert.Equal(CONST.UPGRADE_LITE, Application.loadedLevelName);
		Assert.Equal("ended", PlayerPrefs.GetString(CONST.KEY_GAME_STATE));
		Assert.Equal(25, SkatingScore.CAREER_TOTAL);
		RecordTemplate best = (RecordTemplate)SkatingScore.GetLocalScore(0)[0];
		Assert.Equal("PLAYER", best.name);
		Assert.Equal(25, best.score);
		Assert.Equal(25, ((RecordTemplate)SkatingScore.GetLocalCombo()[0]).score);
		Assert.Equal(Profile.CareerPTS + 25, ((RecordTemplate)SkatingScore.GetLocalCareer()[0]).score);
	}
}
