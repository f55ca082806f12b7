/*
 * Drives the skate shop, the upgrade screen and the track selection through Run and checks the
 * store calls through GoogleIAB log lines and owned counts in PlayerPrefsExt. GoogleIAB.paid
 * decides whether a purchase succeeds, and Paid turns it on only around the commands it is given.
 * Screen objects are looked up by path under the screen's root clone, while text checks use the
 * Program.Show() dump. The checks follow refusals and successes into profile points, level locks,
 * the app type, and what the main menu and track list then offer.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The skate shop, the upgrade to the full version and the track selection, with the store stand-in that
// refuses every purchase; only these tests set it to paid.
public class ShopTests : GameTest
{
	/// <summary>
	/// Career mode and billing support are switched on before every test; tests that need the full
	/// build or another mode change those values themselves.
	/// </summary>
	public ShopTests()
	{
		RRXperiaController.KeypadVisible = false;
		CONST.GAME_MODE = GameMode.Career;
		CONST.IS_BILLING_SUPPORTED = true;
	}

	static void Open(string mainMenuButton) { Run("scene RR_Intro", "wait 1", "tap " + mainMenuButton, "wait 1"); }
	static void OpenTrack(bool full)
	{
		if (full) CONST.AppTypeLite = AppType.Paid;
		Run("scene RR_Intro", "wait 1", "scene track_selection", "wait 1");
	}
	/// <summary>
	/// The finally block turns paid off again even when a command throws, so a failure here cannot
	/// leave purchases succeeding for later commands.
	/// </summary>
	static void Paid(params string[] commands)
	{
		GoogleIAB.paid = true;
		try { Run(commands); }
		finally { GoogleIAB.paid = false; }
	}
	static bool Shows(string text) { return Program.Show().Contains(text); }
	static bool ShowsBody(string text) { return Shows("BODY_TEXT: \"" + text.Trim().Replace("\n", " ").ToUpper() + "\""); }
	static bool ShowsFailure() { return ShowsBody(EN_LANG.IN_APP_ERROR); }
	static PlayerProfile Profile() { return PlayerProfileManager.GetInstance().GetCurrentProfile(); }
	// An object of a screen by its path from the screen's root, e.g. "SKATE_SHOP_960(Clone)/OVERLAY".
	static Transform At(string path) { return GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)); }
	/// <summary>
	/// Reads visibility from the SpriteRoot on the object found by At, so the path must end on an
	/// object that has one.
	/// </summary>
	static bool Hidden(string path) { return At(path).GetComponent<SpriteRoot>().IsHidden(); }
	static string Title() { return At("TRACK_SELECTION_960(Clone)/TRACK_INFO/UI_COMPO/TITLE_TEXT").GetComponent<SpriteText>().Text; }

	[Fact]
	public void ShopRefusesEveryBundleUnpaidGrantsNothingAndStaysUsable()
	{
		CONST.AppTypeLite = AppType.Paid;
		Open("BUY_POINT");
		Assert.Equal("skate_shop", Application.loadedLevelName);
		// An entry with a space in it is tapped word by word: "BTN_RIGHT_ARROW BTN_PURCHASE" turns
		// to the second pack before buying.
		foreach (string button in new[] { "BTN_100_EXP", "BTN_250_EXP", "BTN_500_EXP", "BTN_700_EXP", "BTN_UNLIM_EXP", "BTN_UNLOCK_ALL", "BTN_PURCHASE", "BTN_RIGHT_ARROW BTN_PURCHASE" })
		{
			foreach (string b in button.Split(' ')) Run("tap " + b);
			Run("wait 0.1");
			Assert.True(ShowsFailure());
			Run("tap BTN_CLOSE");
			Assert.False(PopUpController.GetInstance().IsPopupActive());
		}
		// Each of the eight bundle ids must have been refused in the store log, and none is
		// recorded as owned.
		foreach (string id in new[] { CONST.BUNDLE1, CONST.BUNDLE2, CONST.BUNDLE3, CONST.BUNDLE4, CONST.BUNDLE7, CONST.BUNDLE8, CONST.BUNDLE5, CONST.BUNDLE6 })
		{
			Assert.True(Logged("GoogleIAB: purchase of " + id + " not paid"));
			Assert.Equal(0, PlayerPrefsExt.GetInt(id, 0));
		}
		// The starting 100 points and the level locks are unchanged, and the label still shows 100
		// EXP.
		Assert.Equal(100, Profile().ExpPoint);
		Assert.True(Profile().IsLevelLocked(1) && Profile().IsLevelLocked(4) && Profile().IsLevelLocked(5));
		Assert.True(Shows("PTS: \"100 EXP\""));
	}

	[Fact]
	public void ShopArrowsTurnOverTheTwoPacksAndTheDetailViewOpensAndCloses()
	{
		Open("BUY_POINT");
		string item = "SKATE_SHOP_960(Clone)/PANEL_PURCHASE/ITEM_LIST/";
		// One step right shows pack 2, and its detail view opens while pack 1's stays hidden;
		// tapping the snapshot closes it again.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_VIEW_DETAILS");
		Assert.False(Hidden(item + "2/DETAIL_VIEW/SNAP_SHOT"));
		Assert.True(Hidden(item + "1/DETAIL_VIEW/SNAP_SHOT"));
		Run("tap SNAP_SHOT");
		Assert.True(Hidden(item + "2/DETAIL_VIEW/SNAP_SHOT"));
		// With two packs the arrows wrap: right, right and left from pack 2 land on pack 1.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_VIEW_DETAILS");
		Assert.False(Hidden(item + "1/DETAIL_VIEW/SNAP_SHOT"));
		// Escape closes the open detail view first and leaves the shop loaded.
		Run("key Escape");
		Assert.True(Hidden(item + "1/DETAIL_VIEW/SNAP_SHOT"));
		Assert.Equal("skate_shop", Application.loadedLevelName);
	}

	[Fact]
	public void ShopBackClosesTheFailurePopupFirstThenReturnsToTheScreenThatOpenedIt()
	{
		Open("BUY_POINT");
		// The first Escape only closes the failure popup; the second leaves the shop and goes back
		// to the main menu, the screen that opened it.
		Run("tap BTN_100_EXP", "wait 0.1", "key Escape");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Assert.Equal("skate_shop", Application.loadedLevelName);
		Run("key Escape", "wait 0.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void ShopAsksTheStoreOnlyOnceBillingIsSupported()
	{
		Open("BUY_POINT");
		// With billing off, the first tap does not call the store or show a popup; it switches
		// billing on, so the second tap reaches the store and fails.
		CONST.IS_BILLING_SUPPORTED = false;
		Run("tap BTN_100_EXP", "wait 0.1");
		Assert.False(Logged("GoogleIAB: purchase of"));
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Assert.True(CONST.IS_BILLING_SUPPORTED);
		Run("tap BTN_100_EXP", "wait 0.1");
		Assert.True(ShowsFailure());
	}

	[Fact]
	public void ShopPaidBundleAddsItsPointsAndTheLabelFollows()
	{
		Open("BUY_POINT");
		// BTN_100_EXP adds 200 points once paid, taking the 100 starting points to 300, and the
		// message shows 200 in place of XXX.
		Paid("tap BTN_100_EXP", "wait 0.1");
		Assert.Equal(300, Profile().ExpPoint);
		Assert.True(Shows("PTS: \"300 EXP\""));
		Assert.True(ShowsBody(EN_LANG.EXPERIENCE_POINTS.Replace("XXX", "200")));
	}

	[Fact]
	public void UpgradePurchaseIsRefusedUnpaidAndTheBuildStaysLite()
	{
		Open("FULL_VERSION");
		Assert.Equal("upgrade", Application.loadedLevelName);
		// The upgrade is bundle 9; refused, it leaves the build Lite, and the main menu still
		// offers FULL_VERSION.
		Run("tap PURCHASE", "wait 0.1");
		Assert.True(Logged("GoogleIAB: purchase of " + CONST.BUNDLE9 + " not paid"));
		Assert.True(ShowsFailure());
		Assert.Equal(AppType.Lite, CONST.AppTypeLite);
		Run("tap BTN_CLOSE", "tap BACK_ARROW", "wait 0.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.True(Shows("FULL_VERSION: RRUIButton "));
	}

	[Theory]
	[InlineData("level1_community_center", GameMode.Career, "quited", "track_selection")]
	[InlineData("level1_community_center", GameMode.Career, "started", "session_results")]
	[InlineData("level1_community_center", GameMode.FreeSkate, "quited", "session_results")]
	public void UpgradeBackGoesToTheTracksOnlyAfterQuittingACareerRun(string prev, GameMode mode, string state, string expected)
	{
		Run("scene RR_Intro", "wait 1");
		// Back goes to the tracks only for a career run that was quit on level1_community_center;
		// a run that was started, or a free-skate quit, goes to session_results instead.
		PlayerPrefs.SetString(CONST.KEY_PREV_SCENE, prev);
		PlayerPrefs.SetString(CONST.KEY_GAME_STATE, state);
		CONST.GAME_MODE = mode;
		Run("scene upgrade", "wait 0.1", "tap BACK_ARROW");
		Assert.Equal(expected, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
	}

	[Fact]
	public void UpgradePaidMakesTheFullVersionAndTheMainMenuShowsFreeSkate()
	{
		Open("FULL_VERSION");
		// A paid upgrade switches the app type to Paid, records bundle 9 as owned, and the main
		// menu then shows FREE_SKATE in place of FULL_VERSION.
		Paid("tap PURCHASE", "wait 0.1");
		Assert.Equal(AppType.Paid, CONST.AppTypeLite);
		Assert.Equal(1, PlayerPrefsExt.GetInt(CONST.BUNDLE9, 0));
		Assert.True(ShowsBody(EN_LANG.LITE_TO_FULL));
		Run("tap BTN_CLOSE", "tap BACK_ARROW", "wait 0.5");
		Assert.True(Shows("FREE_SKATE: RRUIButton ") && !Shows("FULL_VERSION: RRUIButton "));
	}

	[Fact]
	public void MainMenuShowsFreeSkateWhenTheFullVersionIsBoughtWhileItIsUp()
	{
		Run("scene RR_Intro", "wait 1");
		// The purchase starts while paid is still off, and its result is only given during the
		// paid wait, so the menu that is already open must update itself.
		GoogleIAB.purchaseProduct(CONST.BUNDLE9);
		Paid("wait 0.1");
		Assert.True(Shows("FREE_SKATE: RRUIButton ") && !Shows("FULL_VERSION: RRUIButton "));
	}

	[Fact]
	public void TrackBrowsesTheSixLevelsShowingWhichAreLockedAndHowToUnlockThem()
	{
		OpenTrack(true);
		Assert.Equal(PLAYER_CONST.GetTrackTitle(0), Title());
		Assert.True(Hidden("TRACK_SELECTION_960(Clone)/BG_LAYER/LOCK_PAD"));
		// Only level 0 is open on a new profile; levels 1 to 3 offer how-to-unlock help, while 4
		// and 5 offer a purchase.
		for (int i = 1; i < 6; i++)
		{
			Run("tap BTN_RIGHT_ARROW");
			Assert.Equal(PLAYER_CONST.GetTrackTitle(i), Title());
			Assert.False(Hidden("TRACK_SELECTION_960(Clone)/BG_LAYER/LOCK_PAD"));
			Assert.Equal(i >= 4, Shows("BTN_PURCHASE: RRUIButton "));
			Assert.Equal(i < 4, Shows("BTN_HOW_UNLOCK: RRUIButton "));
		}
		// A step right from level 5 wraps back to level 0.
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(PLAYER_CONST.GetTrackTitle(0), Title());
		// Three steps left from level 0 go through 5 and 4 to 3, whose how-to text is then shown.
		Run("tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_HOW_UNLOCK");
		Assert.True(ShowsBody(PLAYER_CONST.GetTrackHowTo(3)));
	}

	[Fact]
	public void LiteBuildShowsItsThreeLevelsAndNoUnlockAllInTheShop()
	{
		OpenTrack(false);
		// The Lite build lists only levels 0, 4 and 5, and both arrows wrap within those three.
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(PLAYER_CONST.GetTrackTitle(4), Title());
		Run("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW");
		Assert.Equal(PLAYER_CONST.GetTrackTitle(0), Title());
		Run("tap BTN_LEFT_ARROW");
		Assert.Equal(PLAYER_CONST.GetTrackTitle(5), Title());
		Run("tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW");
		Assert.Equal(PLAYER_CONST.GetTrackTitle(0), Title());
		Run("scene skate_shop", "wait 0.1");
		Assert.False(Shows("BTN_UNLOCK_ALL: RRUIButton "));
	}

	[Fact]
	public void TrackAchievementListMarksTheEarnedOnesAndFourUnlockTheNextLevel()
	{
		CONST.AppTypeLite = AppType.Paid;
		Run("scene RR_Intro", "wait 1");
		// LevelIndex 0 files the three achievements under level 0, the first three of its five.
		Profile().LevelIndex = 0;
		for (int i = 0; i < 3; i++) Profile().UnlockAchievement(UnlockKey.Achievement_MinScore + i);
		Run("scene track_selection", "wait 1", "tap BTN_VIEW_LIST");
		string[] marks = UnityEngine.Object.FindObjectsOfType<UIStateToggleBtn>().Where(t => t.name == "MARK").Select(t => t.StateName).ToArray();
		Assert.Equal(new[] { "ON", "ON", "ON", "OFF", "OFF" }, marks);
		Assert.True(Shows("TEXT: \"" + PLAYER_CONST.GetLevelTodo(0)[4] + "\""));
		Run("tap BTN_CLOSE", "tap BTN_RIGHT_ARROW");
		Assert.True(Profile().IsLevelLocked(1));
		// The step right changed LevelIndex, so it is set back to 0 so that the fourth achievement
		// lands on level 0.
		Profile().LevelIndex = 0;
		Profile().UnlockAchievement(UnlockKey.Achievement_MinScore + 3);
		// Stepping away and back makes the screen check again: four achievements now unlock level
		// 1, and the step onto it saves LevelIndex 1.
		Run("tap BTN_LEFT_ARROW", "tap BTN_RIGHT_ARROW");
		Assert.False(Profile().IsLevelLocked(1));
		Assert.Equal(1, Profile().LevelIndex);
	}

	[Fact]
	public void TrackHidesTheAchievementsInFreeSkate()
	{
		// In free skate the achievement button and text are left off the track screen.
		CONST.GAME_MODE = GameMode.FreeSkate;
		OpenTrack(true);
		Assert.False(Shows("BTN_VIEW_LIST: RRUIButton ") || Shows("ACHIEV_TEXT:"));
	}

	[Fact]
	public void TrackContinueLoadsTheChosenLevelHighScoresOpenTheBoardAndBackGoesToTheBoardRoom()
	{
		OpenTrack(true);
		// One step left from level 0 wraps to locked level 5, so Continue shows the locked info
		// instead of loading.
		Run("tap BTN_LEFT_ARROW", "tap BTN_CONTINUE", "wait 0.1");
		Assert.True(ShowsBody(EN_LANG.LOCKED_INFO));
		Run("tap BTN_CLOSE", "tap BTN_RIGHT_ARROW", "tap BTN_CONTINUE");
		Assert.Equal(CONST.LEVEL_1, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		// Loading level 0 also sets that level's minimum achievement score and trick type.
		Assert.Equal(2000, PLAYER_CONST.MIN_ACHI_SCORE);
		Assert.Equal(SpecialTrickType.DoubleArea, CONST.TRICK_TYPE);
		Run("scene track_selection", "wait 1", "tap BTN_HIGH_SCORE");
		Assert.Equal(CONST.LEADER_BOARD, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		Run("scene track_selection", "wait 1", "tap BTN_BACK");
		Assert.Equal(CONST.SKATE_MOD, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
	}

	[Fact]
	public void TrackPackIsRefusedUnpaidAndUnlocksTheLevelWhenPaid()
	{
		OpenTrack(true);
		// Level 5's pack is bundle 6; the refusal leaves the level locked.
		Run("tap BTN_LEFT_ARROW", "tap BTN_PURCHASE", "wait 0.1");
		Assert.True(Logged("GoogleIAB: purchase of " + CONST.BUNDLE6 + " not paid") && ShowsFailure());
		Assert.True(Profile().IsLevelLocked(5));
		Run("tap BTN_CLOSE");
		// Once paid, the same button unlocks level 5, hides its lock and makes it the saved level.
		Paid("tap BTN_PURCHASE", "wait 0.1");
		Assert.False(Profile().IsLevelLocked(5));
		Assert.True(Hidden("TRACK_SELECTION_960(Clone)/BG_LAYER/LOCK_PAD"));
		Assert.Equal(5, Profile().LevelIndex);
	}

	[Fact]
	public void OwnedPackIsAppliedAgainWithoutTheStore()
	{
		// Bundle 5 is marked as owned before the screen opens, so the purchase on level 4 is
		// applied from that record without asking the store.
		PlayerPrefsExt.SetInt(CONST.BUNDLE5, 1);
		OpenTrack(true);
		Run("tap BTN_LEFT_ARROW", "tap BTN_LEFT_ARROW", "tap BTN_PURCHASE", "wait 0.1");
		Assert.False(Logged("GoogleIAB: purchase of"));
		Assert.False(Profile().IsLevelLocked(4));
		Assert.True(ShowsBody(EN_LANG.UNLOCKED_INDOOR_SKATEPARK_LOCATION));
	}
}
