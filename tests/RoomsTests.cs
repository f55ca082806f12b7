/*
 * Runs the character room and the skateboard room through scene loads, taps and key presses given
 * to Run, then checks the text dump from Program.Show(), the loaded level and the current profile.
 * Every test enters through RR_Intro; the character room is reached by tapping CAREER and the
 * skateboard room by loading its scene. Prices, stat upgrades, the wrapping of item lists and the
 * saved indices are all read back from the profile, and exits to other screens are checked through
 * KEY_CURRENT_SCENE or the loaded level name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The character room and the skateboard room, entered from the main menu as a player would.
public class RoomsTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the keypad is hidden before each one starts.
	/// </summary>
	public RoomsTests() { RRXperiaController.KeypadVisible = false; }

	static PlayerProfile Profile { get { return PlayerProfileManager.GetInstance().GetCurrentProfile(); } }
	static bool Shows(string text) { return Program.Show().Contains(text); }
	/// <summary>
	/// Normalises the expected text the same way the dump shows body text: trimmed, newlines turned
	/// into spaces and upper-cased, so "Hi\nthere " is looked for as BODY_TEXT: "HI THERE".
	/// </summary>
	static bool ShowsBody(string text) { return Shows("BODY_TEXT: \"" + text.Trim().Replace("\n", " ").ToUpper() + "\""); }

	// Career from the main menu; the first visit asks about the tutorial, which is declined.
	static void EnterCharacterRoom(int points)
	{
		Run("scene RR_Intro", "wait 1");
		// Points are set only after RR_Intro has loaded, since Profile reads the current profile
		// and a fresh state has none.
		Profile.ExpPoint = points;
		Run("tap CAREER", "wait 1", "tap BTN_NO");
	}

	// The first visit's tutorial question, accepted.
	static void OpenTutorial() { Run("scene RR_Intro", "wait 1", "tap CAREER", "wait 1", "tap BTN_YES", "wait 0.1"); }

	/// <summary>
	/// The skateboard room is loaded by scene name after the intro, which skips the character room
	/// and its tutorial question.
	/// </summary>
	static void EnterSkateboardRoom() { Run("scene RR_Intro", "wait 1", "scene skateboard_mod", "wait 0.1"); }

	[Fact]
	public void CareerOpensTheCharacterRoomWhereAConfirmedUnlockSpendsPointsAndChoosesTheCharacter()
	{
		EnterCharacterRoom(300);
		Assert.Equal("character_mod", Application.loadedLevelName);
		Assert.Equal(GameMode.Career, CONST.GAME_MODE);
		Assert.Equal(66f, Find<Camera>("3DCamera").fieldOfView);
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(1, Profile.CharacterProfileID);
		// Character 3 (shown as CHARACTER_4) is locked, so it is displayed with its lock and its
		// 200-point cost, but the chosen character stays 2.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW");
		Assert.NotNull(GameObject.Find("CHARACTER_4"));
		Assert.Null(GameObject.Find("CHARACTER_3"));
		Assert.True(Shows("LOCK_PAD: SpriteRoot") && Shows("COST_TEXT: \"COST: 200 EXP\""));
		Assert.Equal(2, Profile.CharacterProfileID);
		// The unlock asks for confirmation first; only after BTN_YES are the 200 points taken,
		// leaving 300 - 200 = 100, and character 3 becomes the chosen one.
		Run("tap BTN_UNLOCK");
		Assert.True(ShowsBody(EN_LANG.ONPURCHASE_ITEM));
		Run("tap BTN_YES");
		Assert.False(Profile.IsCharacterLocked(3));
		Assert.Equal(100, Profile.ExpPoint);
		Assert.Equal(3, Profile.CharacterProfileID);
	}

	[Fact]
	public void AnOutfitIsUnlockedForPointsAndTheOutfitAndShoesAreSavedForTheCharacter()
	{
		EnterCharacterRoom(100);
		// One step right shows outfit 1, which is locked, so the saved outfit stays 0 until the
		// 100-point unlock is confirmed, which also uses up all 100 points.
		Run("tap OUTFIT_BTN", "wait 1", "tap BTN_RIGHT_ARROW");
		Assert.Equal(0, Profile.GetOutFitByCharacter(0));
		Run("tap BTN_UNLOCK", "tap BTN_YES");
		Assert.False(Profile.IsOutfitLocked(0, 1));
		Assert.Equal(1, Profile.GetOutFitByCharacter(0));
		Assert.Equal(0, Profile.ExpPoint);
		// Shoes need no unlock: one step saves shoe 1, and the next step wraps back to 0.
		Run("tap SHOES_BTN", "wait 1", "tap BTN_RIGHT_ARROW");
		Assert.Equal(1, Profile.GetShoeByCharacter(0));
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(0, Profile.GetShoeByCharacter(0));
	}

	[Fact]
	public void UpgradesArePreviewedChargedOnConfirmAndDroppedOnCancel()
	{
		EnterCharacterRoom(100);
		// Each stat tap adds 5 and costs 10 points, shown as a preview: two taps show 100 - 20 =
		// 80 EXP, but nothing is charged or saved until CONFIRM.
		Run("tap BTN_UPGRADE", "wait 1", "tap BTN_SPEED", "tap BTN_SPIN");
		Assert.True(Shows("PTS: \"80 EXP\""));
		Assert.Equal(100, Profile.ExpPoint);
		Run("tap CONFIRM", "wait 1");
		Assert.Equal(5f, Profile.GetSpeedByCharacter(0));
		Assert.Equal(5f, Profile.GetSpinByCharacter(0));
		Assert.Equal(80, Profile.ExpPoint);
		// CANCEL drops the ollie and balance preview, so neither stat nor the points change, and
		// the room goes back to the PLAYER tab.
		Run("tap BTN_UPGRADE", "wait 1", "tap BTN_OLLIE", "tap BTN_BALANCE", "tap CANCEL", "wait 1");
		Assert.Equal(0f, Profile.GetOllieByCharacter(0) + Profile.GetBalanceByCharacter(0));
		Assert.Equal(80, Profile.ExpPoint);
		Assert.True(Shows("TITLES: UIStateToggleBtn PLAYER"));
	}

	[Fact]
	public void AnUpgradeStopsAtFullAndWithTooFewPointsOffersTheShop()
	{
		EnterCharacterRoom(10);
		// Ollie is raised to full beforehand, so tapping it neither charges nor opens a popup.
		Profile.UpgradeCharacterOllie(0, 65);
		Run("tap BTN_UPGRADE", "wait 1", "tap BTN_OLLIE");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		// Speed takes the last 10 points; spin then finds 0 left and offers the shop, so CONFIRM
		// saves speed 5 and leaves spin at 0.
		Run("tap BTN_SPEED", "tap BTN_SPIN");
		Assert.True(ShowsBody(EN_LANG.EMPTY_EXP));
		Run("tap CONFIRM", "wait 1");
		Assert.Equal(5f, Profile.GetSpeedByCharacter(0));
		Assert.Equal(0f, Profile.GetSpinByCharacter(0));
		Assert.Equal(0, Profile.ExpPoint);
	}

	[Fact]
	public void WithTooFewPointsALockedCharacterOffersTheShopAndTheRoomReopensOnIt()
	{
		EnterCharacterRoom(100);
		// One step left from character 0 wraps round to character 7, which costs more than the 100
		// points held.
		Run("tap BTN_LEFT_ARROW", "tap BTN_UNLOCK");
		Assert.True(ShowsBody(EN_LANG.EMPTY_EXP));
		Run("tap BTN_YES", "wait 0.5");
		Assert.Equal(CONST.SKATE_SHOP, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		Assert.True(Profile.IsCharacterLocked(7));
		Assert.Equal(100, Profile.ExpPoint);
		// After the visit to the shop, the room opens again on character 7's title; the character
		// is still locked and the points were not spent.
		Run("scene character_mod", "wait 1");
		Assert.True(Shows("TITLES: UIStateToggleBtn PLAYER"));
		Assert.True(Shows("TITLE_TEXT: \"" + PLAYER_CONST.GetCharacterTitle(7) + "\""));
	}

	[Fact]
	public void ALockedCharacterKeepsTheTabsAndContinueShut()
	{
		EnterCharacterRoom(100);
		// Three steps right stop on locked character 3, so the OUTFIT tab stays off and the
		// locked-info body is shown.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap OUTFIT_BTN", "wait 1");
		Assert.True(Shows("TITLES: UIStateToggleBtn PLAYER") && Shows("OUTFIT_BTN: UIStateToggleBtn OFF"));
		// The expected text has no closing quote, so this checks only that the body text starts
		// with LOCKED_INFO.
		Assert.True(Shows("BODY_TEXT: \"" + EN_LANG.LOCKED_INFO.Trim().Replace("\n", " ").ToUpper()));
		Run("tap BTN_CLOSE", "tap BTN_CONTINUE", "wait 1");
		Assert.Equal("character_mod", Application.loadedLevelName);
	}

	[Fact]
	public void TheStanceButtonSwitchesTheStance()
	{
		EnterCharacterRoom(100);
		Assert.False(Shows("BTN_STANCE_GOOFY"));
		// The button on screen names the current stance; tapping it switches the profile to the
		// other stance, and the other button then takes its place.
		Run("tap BTN_STANCE_REGULAR");
		Assert.Equal(StanceType.Goofy, Profile.StanceState);
		Run("tap BTN_STANCE_GOOFY");
		Assert.Equal(StanceType.Regular, Profile.StanceState);
	}

	[Fact]
	public void TheTutorialClosesAfterItsLastUnseenPageNotAfterSevenTurns()
	{
		OpenTutorial();
		// Three back-and-forth pairs of turns come first, so the six NEXT taps that follow are not
		// enough to close it and leave it on page 7.
		Run("tap BTN_NEXT_ARROW", "tap BTN_PREV_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_PREV_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_PREV_ARROW");
		Run("tap BTN_NEXT_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_NEXT_ARROW", "tap BTN_NEXT_ARROW", "wait 0.1");
		Assert.Equal("7", ShownPage());
		// Only the NEXT tap on the last page closes the tutorial, after nine NEXT taps in all.
		Run("tap BTN_NEXT_ARROW", "wait 0.1");
		Assert.Null(GameObject.Find("PAGES"));
	}

	[Fact]
	public void ATutorialSwipeToTheRightTurnsBackThoughTheFingerDriftsLeftAsItLifts()
	{
		OpenTutorial();
		// The swipe is counted as a backward turn, and it lands on page 7 from the page the
		// tutorial opens on.
		SwipeRightDriftingBack();
		Assert.Equal("7", ShownPage());
	}

	[Fact]
	public void CharacterRoomGoesBackToTheMenuAndOnToTheSkateboardRoomWhichGoesBack()
	{
		EnterCharacterRoom(100);
		Run("tap BTN_BACK", "wait 1");
		Assert.Equal("main_menu", Application.loadedLevelName);
		// On the second CAREER visit the tutorial question is not asked, so BTN_CONTINUE from the
		// character room leads straight to the skateboard room.
		Run("tap CAREER", "wait 1", "tap BTN_CONTINUE", "wait 1");
		Assert.Equal("skateboard_mod", Application.loadedLevelName);
		// Escape in the skateboard room goes back to the character room rather than to the menu.
		Run("key Escape", "wait 1");
		Assert.Equal("character_mod", Application.loadedLevelName);
	}

	[Fact]
	public void AnUnlockedBoardIsSavedALockedOneSaysHowToUnlockItAndTheListWraps()
	{
		EnterSkateboardRoom();
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(1, Profile.BoardIndex);
		// Board 2 is locked, so its unlock shows BOARD_HOWTO[2] instead of a price, and the saved
		// board stays 1.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_UNLOCK");
		Assert.Equal(1, Profile.BoardIndex);
		Assert.True(ShowsBody(EN_LANG.BOARD_HOWTO[2]) && Shows("LOCK_PAD: SpriteRoot"));
		Run("tap BTN_CLOSE", "tap BTN_CONTINUE", "wait 1");
		Assert.Equal("skateboard_mod", Application.loadedLevelName);
		Run("tap BTN_CLOSE");
		// Stepping on from the shown board wraps past the end of the list, so the saved board ends
		// at 0; the log must contain no exception from the wrap.
		for (int i = 0; i < 6; i++) Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(0, Profile.BoardIndex);
		Assert.DoesNotContain(Engine.Log, l => l.Contains("Exception"));
	}

	[Fact]
	public void TheListsStartAtTheSavedItemAndStepToTheFirstAndTheLast()
	{
		Run("scene RR_Intro", "wait 1");
		Profile.BoardIndex = 1;
		Profile.WheelIndex = 2;
		// Each list opens on the item saved in the profile, so one step left from board 1 saves
		// board 0.
		Run("scene skateboard_mod", "wait 0.1", "tap BTN_LEFT_ARROW");
		Assert.Equal(0, Profile.BoardIndex);
		Run("tap BTN_LEFT_ARROW");
		// One more step left from the first board wraps to the last entry of VISIBLE_BOARD.
		Assert.True(Shows("TITLE_TEXT: \"" + PLAYER_CONST.GetBoardTitle(PLAYER_CONST.VISIBLE_BOARD.Last()) + "\""));
		// The wheel list opens on saved wheel 2; locked wheel 3 is shown but not saved, and the
		// next step wraps to 0 and saves it.
		Run("tap BTN_RIGHT_ARROW", "tap WHEELS_BTN", "wait 1", "tap BTN_RIGHT_ARROW");
		Assert.True(Shows("LOCK_PAD: SpriteRoot") && Shows("TITLE_TEXT: \"" + PLAYER_CONST.GetWheelTitle(3) + "\""));
		Assert.Equal(2, Profile.WheelIndex);
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(0, Profile.WheelIndex);
	}

	[Fact]
	public void TruckTightnessStepsUpAndDownAroundItsFiveLevelsAndIsSaved()
	{
		EnterSkateboardRoom();
		// Two steps up from the starting tightness reach MAX, which is saved to KEY_TRUCKS_TYPE.
		Run("tap TRUCKS_BTN", "wait 1", "tap BTN_PLUS", "tap BTN_PLUS");
		Assert.Equal((int)TruckLevel.MAX, PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE));
		// A third step wraps round to LOWEST, and one step down from there wraps back to MAX and
		// saves it.
		Run("tap BTN_PLUS");
		Assert.True(Shows("TIGHTNESS: UIStateToggleBtn LOWEST"));
		Run("tap BTN_MINUS");
		Assert.Equal((int)TruckLevel.MAX, PlayerPrefs.GetInt(CONST.KEY_TRUCKS_TYPE));
	}

	[Fact]
	public void ContinuePlaysTheConfirmationAndGoesOnAndTheShopReturnsToTheSameTab()
	{
		EnterSkateboardRoom();
		// With commentary set to 0, the confirmation voice is muted but its volume is still set to
		// VO_VOL_FACTOR.
		PlayerPrefs.SetInt(CONST.KEY_COMMENTARY, 0);
		Run("tap BTN_CONTINUE");
		AudioSource voice = Find<AudioSource>("SkatingVoiceOverHandler");
		Assert.True(voice.mute);
		Assert.Equal(CONST.VO_VOL_FACTOR, voice.volume);
		Run("wait 0.5");
		Assert.Equal(CONST.LEVEL_SELECTION, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		// The shop is opened from the TRUCKS tab, and the room opens on that tab again when it is
		// loaded afterwards.
		Run("scene skateboard_mod", "wait 0.1", "tap TRUCKS_BTN", "wait 1", "tap BTN_BUY_PTS", "wait 0.5");
		Assert.Equal(CONST.SKATE_SHOP, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		Run("scene skateboard_mod", "wait 0.1");
		Assert.True(Shows("TITLES: UIStateToggleBtn TRUCKS"));
	}
}
