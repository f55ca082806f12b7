/*
 * Each test enters a level through SkatingTests.EnterLevel, usually pauses through Pause, then
 * drives the option pages with host commands and checks time scale, CONST.GAME_STATE, PlayerPrefs
 * and the controls' offsets and colours. Button finds a control by name or parent/name among all
 * UIButtons; Shown and OnScreen build on it.
 */
using UnityEngine;
using Xunit;

// In a run: the pause menu and how Main Menu ends the run for each game mode, Restart, the control
// settings pages, dragging the controls while paused, the trick list, the cinematic bars and touch-to-skip.
public class InGameOptionTests : GameTest
{
	public InGameOptionTests()
	{
		RRXperiaController.KeypadVisible = false;
		// 180 s of run time, so one second into a restarted run the timer reads 02:59.
		CONST.GAME_TIME = 180;
	}

	// A touch starts the run (keys would bring up the pad and hide the on-screen controls); then pause.
	static void Pause(GameMode mode) { SkatingTests.EnterLevel(mode); Run("touch 500 500", "wait 1", "tap UI_timer_hud", "wait 0.1"); }
	// NAME or PARENT/NAME, as the host's tap names a control
	static UIButton Button(string path)
	{
		string[] parts = path.Split('/');
		// Single throws unless exactly one button matches, so a name used on several pages needs
		// its parent, as with ADJUST_CONTROL/BTN_RESUME and GAME_OPTION/BTN_RESUME.
		return System.Linq.Enumerable.Single(Object.FindObjectsOfType<UIButton>(), b => b.name == parts[parts.Length - 1] && (parts.Length == 1 || b.transform.parent.name == parts[0]));
	}
	static bool Shown(string path) { return !Button(path).IsHidden(); }
	/// <summary>
	/// The button's centre projected through its own camera; the result converts to Vector2 by
	/// dropping z and is compared exactly.
	/// </summary>
	static Vector2 OnScreen(string name) { UIButton b = Button(name); return b.renderCamera.WorldToScreenPoint(b.GetCenterPoint()); }
	static SkatingEngine Skater { get { return Object.FindObjectOfType<SkatingEngine>(); } }

	[Fact]
	public void ThePauseButtonStopsTheGameAndResumeContinues()
	{
		Pause(GameMode.FreeSkate);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(GameState.PAUSED, CONST.GAME_STATE);
		Assert.True(Shown("BTN_MAIN_MENU"));
		Assert.False(Shown("ADJUST_CONTROL/BTN_RESUME"));
		// A full second of forward input while paused leaves the skater at speed 0.
		Run("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.Equal(0f, Skater.mySpeed);

		Run("tap BTN_RESUME", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameState.PLAYING, CONST.GAME_STATE);
		Assert.Null(GameObject.Find("UI_INGAME_OPTION_960(Clone)"));
	}

	[Fact]
	public void TheDeviceBackKeyPausesAndResumes()
	{
		SkatingTests.EnterLevel(GameMode.FreeSkate);
		Run("touch 500 500", "wait 1", "key Escape", "wait 0.1");
		Assert.Equal(GameState.PAUSED, CONST.GAME_STATE);
		Run("key Escape");
		Assert.Equal(GameState.PLAYING, CONST.GAME_STATE);
	}

	[Theory]
	[InlineData(GameMode.FreeSkate, AppType.Lite, "upgrade", "ended")]
	[InlineData(GameMode.Career, AppType.Lite, "upgrade", "quited")]
	[InlineData(GameMode.Career, AppType.Paid, "track_selection", "quited")]
	public void MainMenuEndsTheRunAsTheGameModeWants(GameMode mode, AppType app, string next, string state)
	{
		CONST.AppTypeLite = app;
		Pause(mode);
		// Lite goes to the upgrade scene from either mode and paid career to track_selection; free
		// skate records ended, career quited, and time scale returns to 1 in each case.
		Run("tap BTN_MAIN_MENU", "wait 0.5");
		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal(state, PlayerPrefs.GetString(CONST.KEY_GAME_STATE));
		Assert.Equal(1f, Time.timeScale);
		// only the free skate run ends as a run does, with its records saved
		Assert.Equal(mode == GameMode.FreeSkate, SkatingScore.GetLocalCombo().Count > 0);
	}

	[Fact]
	public void RestartReloadsTheLevelForANewRun()
	{
		Pause(GameMode.Career);
		GameController before = GameController.INSTANCE;
		Run("tap BTN_RESTART", "wait 0.5");
		Assert.Equal(CONST.LEVEL_1, Application.loadedLevelName);
		// A fresh controller, in STARTING until a touch begins the run.
		Assert.NotSame(before, GameController.INSTANCE);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(GameState.STARTING, CONST.GAME_STATE);
		Run("touch 500 500", "wait 1");
		Assert.Equal("02:59", Find<SpriteText>("UI_timer").Text.Trim());
	}

	[Fact]
	public void TheAdjustPageSetsOpacityAndPlayingHand()
	{
		Pause(GameMode.FreeSkate);
		Run("tap BTN_ADJUST_CONTROL");
		Assert.False(Shown("BTN_MAIN_MENU"));
		Assert.True(Shown("OPACITY/MAX"));
		// A tap steps the opacity one level, here from MAX to LOW, which sets the kick button's
		// alpha to 0.25.
		Run("tap OPACITY/MAX");
		Assert.Equal((int)OpacityLevel.LOW, PlayerPrefs.GetInt(CONST.KEY_UI_OPACITY));
		Assert.True(Shown("OPACITY/LOW"));
		Assert.Equal(0.25f, Button("UI_hud_kick").color.a);

		// the hand shown is the one in use; a tap switches to the other and mirrors the buttons
		Run("tap RIGHT_BTN");
		Assert.Equal((int)PlayingHand.LeftHanded, PlayerPrefs.GetInt(CONST.KEY_UI_PLAYING_HAND));
		Assert.True(Shown("LEFT_BTN"));
		// An x scale of -1 mirrors the grab button, and the stick offset becomes the left-hand
		// preset.
		Assert.Equal(-1f, GameObject.Find("UI_hud_grab").transform.localScale.x);
		Assert.Equal(CONST.LEFT_HAND_POSITION_OFFSET, PlayerPrefsX.GetVector3(CONST.KEY_STICK_OFFSET));

		// Resume on this page goes back to the pause menu
		Run("tap ADJUST_CONTROL/BTN_RESUME");
		Assert.True(Shown("BTN_MAIN_MENU"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void LeftHandedTheStickOnTheRightSteersAndPushes()
	{
		Pause(GameMode.FreeSkate);
		Run("tap BTN_ADJUST_CONTROL", "tap RIGHT_BTN", "tap ADJUST_CONTROL/BTN_RESUME", "tap BTN_RESUME");
		// A one-second swipe on the right-hand side, from 822,100 to 900,200, must push the skater
		// and leave a yaw between 5 and 180 degrees.
		Run("swipe 822 100 900 200 1");
		Assert.True(Skater.mySpeed > 0.5f);
		Assert.InRange(Skater.m_trans.eulerAngles.y, 5f, 180f);
	}

	[Fact]
	public void TheNavigationAndPositionPagesSaveTheirSettings()
	{
		Pause(GameMode.FreeSkate);
		Run("tap BTN_ADJUST_CONTROL", "tap BTN_NAVIGATION");
		Assert.True(Shown("STICK"));
		Assert.True(Shown("LOCKED"));
		Assert.True(Shown("TRUCKS/MEDIUM"));
		// Each tap advances its setting one value: steering to TILT, lock to ON (AUTO then shows),
		// trucks from MEDIUM to HIGH, giving a steering value of 0.625.
		Run("tap STICK", "tap LOCKED", "tap TRUCKS/MEDIUM");
		Assert.Equal((int)SteeringSystem.TILT, PlayerPrefs.GetInt(CONST.KEY_STEERING_MODE));
		Assert.Equal(SteeringSystem.TILT, CONST.STERRING_TYPE);
		Assert.Equal((int)ToggleValue.ON, PlayerPrefs.GetInt(CONST.KEY_STICK_LOCK));
		Assert.True(Shown("AUTO"));
		Assert.Equal((int)TruckLevel.HIGH, PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE));
		Assert.Equal(0.625f, CONST.STEERING_VALUE);
		Run("tap NAVIGATION/BTN_CONFIRM");
		Assert.True(Shown("BTN_POSITION"));

		// the top-level position page, not the navigation page's stick-lock row
		Run("tap BTN_POSITION");
		Assert.True(Shown("LAYOUT_1"));
		Assert.True(Shown("BTN_DEFAULT"));
		// Two taps step the layout from 1 to 2 and show LAYOUT_3; BTN_DEFAULT later puts a dragged
		// kick button back at the stored 0,1,0.
		Run("tap LAYOUT_1", "tap LAYOUT_2");
		Assert.Equal(2, PlayerPrefs.GetInt(CONST.KEY_UI_LAYOUT));
		Assert.True(Shown("LAYOUT_3"));
		Assert.Equal(new Vector3(0, 1, 0), PlayerPrefsX.GetVector3(CONST.KEY_KICK_BUTTON));
		Run("drag UI_hud_kick 800 300", "tap BTN_DEFAULT");
		Assert.Equal(new Vector3(0, 1, 0), Button("UI_hud_kick").offset);
		Run("tap POSITION/BTN_CONFIRM");
		Assert.True(Shown("BTN_NAVIGATION"));
	}

	[Fact]
	public void ControlsDraggedWhilePausedStayThereInTheNextRun()
	{
		Pause(GameMode.FreeSkate);
		Run("drag UI_hud_grab 800 300 0.3", "drag UI_analog_stick_base 250 250 0.3");
		// A drag within a control's own side lands it exactly on the point, and its offset is
		// stored in PlayerPrefs as well as on the button.
		Assert.Equal(new Vector2(800, 300), OnScreen("UI_hud_grab"));
		Assert.Equal(new Vector2(250, 250), OnScreen("UI_analog_stick_base"));
		Vector3 grab = PlayerPrefsX.GetVector3(CONST.KEY_GRAB_BUTTON);
		Vector3 stick = PlayerPrefsX.GetVector3(CONST.KEY_STICK_BASE_OFFSET);
		Assert.Equal(grab, Button("UI_hud_grab").offset);
		// outside its own side of the screen a button stays where it was
		Run("drag UI_hud_ollie 200 300 0.3");
		Assert.Equal(Vector3.zero, Button("UI_hud_ollie").offset);

		// Restart builds the run's controls again, and they take the stored offsets.
		Run("tap BTN_RESTART", "wait 0.5", "touch 500 500", "wait 1");
		Assert.Equal(grab, Button("UI_hud_grab").offset);
		Assert.Equal(stick, Button("UI_analog_stick_base").offset);
	}

	// the top and bottom bands, 100 of the reference 480 pixels high, are 133 of this screen's 640
	[Fact]
	public void TheDraggedStickStaysOutOfTheTopAndBottomBandsAsTheScreenScalesThem()
	{
		Pause(GameMode.FreeSkate);
		Run("drag UI_analog_stick_base 250 450");
		Assert.Equal(new Vector2(250, 450), OnScreen("UI_analog_stick_base"));
		// Each target lies in a band: 120 is below 133 and 600 above 640 - 133 = 507, so both
		// drags are refused and the stick stays at 450.
		Run("drag UI_analog_stick_base 250 120", "drag UI_analog_stick_base 250 600");
		Assert.Equal(new Vector2(250, 450), OnScreen("UI_analog_stick_base"));
	}

	[Fact]
	public void ViewTricksOpensTheTrickListWhichPagesAndClosesBackToThePauseMenu()
	{
		Pause(GameMode.FreeSkate);
		Run("tap BTN_VIEW_TRICK", "wait 0.1");
		// A path through the open prefab, in GameObject.Find's slash form, reaches page 2 of the
		// list.
		UIStateToggleBtn page2 = Find<UIStateToggleBtn>("SkatingGUIHandler/TRICK_LIST_960(Clone)/PAGES/2");
		Assert.True(page2.IsHidden());
		Run("tap BTN_NEXT_ARROW");
		Assert.False(page2.IsHidden());
		// Resume waits while the list is open
		Run("tap GAME_OPTION/BTN_RESUME");
		Assert.Equal(0f, Time.timeScale);
		Run("tap BTN_CLOSE", "wait 0.1");
		Assert.Null(GameObject.Find("TRICK_LIST_960(Clone)"));
		Run("tap BTN_RESUME");
		Assert.Equal(GameState.PLAYING, CONST.GAME_STATE);
	}

	[Fact]
	public void TheCinematicBarsSlideInAndAKeySkipsToTheRunAndSlidesThemOut()
	{
		SkatingTests.EnterLevel(GameMode.FreeSkate);
		Transform top = GameObject.Find("CINEMATIC_TOP").transform;
		// Shortly after entry the top bar is still sliding in; after a second it rests at 0 while
		// the run waits to start.
		Assert.InRange(top.localPosition.y, 0.01f, 2f);
		Run("wait 1");
		Assert.Equal(0f, top.localPosition.y);
		Assert.Equal(GameState.STARTING, CONST.GAME_STATE);

		Run("key Space", "wait 0.2");
		// A fifth of a second after the key the bar is partway out, between 0.5 and 4.99; a second
		// later the bars' object is gone and the run is playing.
		Assert.InRange(top.localPosition.y, 0.5f, 4.99f);
		Run("wait 1");
		Assert.Null(GameObject.Find("CINEMATIC_BARS"));
		Assert.Equal(GameState.PLAYING, CONST.GAME_STATE);
	}
}
