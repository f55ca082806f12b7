/*
 * Opens the option screen from the main menu and drives its settings rows, profile slots, partner
 * and credit logos and paged help screens. It then checks the preferences, the profiles, the
 * popups and the opened URLs. Each test counts PluginController.restorationDone events in
 * restores; OpenOptions zeroes the count once the screen is open, so only restores caused by the
 * test are counted, and Dispose unhooks the handler. Names are entered through Enter. The shown
 * state is read from the Program.Show listing and from each row's TOGGLE state name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The option screen, opened from the main menu: settings, profiles, partners and credits, how to play and
// the trick list.
public class OptionsTests : GameTest, IDisposable
{
	/// <summary>
	/// Holds the number of restorationDone events since OpenOptions reset it; the profile tests
	/// expect one per create, rename or reset.
	/// </summary>
	int restores;
	/// <summary>
	/// The delegate is kept in a field so Dispose removes the same instance it added; a fresh
	/// lambda would not match, and the static event would keep calling finished test objects.
	/// </summary>
	readonly Action countRestore;

	public OptionsTests()
	{
		RRXperiaController.KeypadVisible = false;
		countRestore = delegate { restores++; };
		PluginController.restorationDone += countRestore;
	}

	public new void Dispose()
	{
		PluginController.restorationDone -= countRestore;
		base.Dispose();
	}

	void OpenOptions()
	{
		Run("scene RR_Intro", "wait 1", "tap OPTIONS", "wait 1");
		Assert.Equal("option_menu", Application.loadedLevelName);
		restores = 0;
	}

	// The name popup's keyboard opens on the next fixed step; the name is typed there and confirmed.
	static void Enter(string name) { Run("wait 0.1", "type " + name, "tap BTN_CONFIRM"); }
	static bool Shows(string text) { return Program.Show().Contains(text); }
	/// <summary>
	/// Matches a popup body as displayed, e.g. "Are you\nsure? " is looked for as BODY_TEXT: "ARE
	/// YOU SURE?".
	/// </summary>
	static bool Asks(string message) { return Shows("BODY_TEXT: \"" + message.Trim().Replace("\n", " ").ToUpper() + "\""); }
	/// <summary>
	/// Reads the state name of the TOGGLE child under the named row, e.g. MUSIC_FX gives MAX after
	/// the taps below.
	/// </summary>
	static string Toggle(string row) { return Utils.FindChildByName(GameObject.Find(row), "TOGGLE").GetComponent<UIStateToggleBtn>().StateName; }
	static PlayerProfile Current() { return PlayerProfileManager.GetInstance().GetCurrentProfile(); }

	[Fact]
	public void SettingsChangeWithTheirButtonsShowTheirValueAndContinueKeepsThem()
	{
		OpenOptions();
		Assert.Equal("main_menu", PlayerPrefs.GetString(CONST.KEY_PREV_SCENE));
		Run("tap MUSIC_FX/LEFT", "tap MUSIC_FX/LEFT", "tap MUSIC_FX/LEFT", "tap SOUND_FX/RIGHT", "tap COMMENTS/TOGGLE",
			"tap STEERING/TAB", "tap TRUCKS_FX/RIGHT", "tap LB_DEFAULT/LEFT", "tap LB_AUTO_SUBMIT/RIGHT");
		// Each shown name pairs with the stored int checked after Continue: MAX 4, HIGH 3, OFF 0,
		// TILT 1.
		Assert.Equal(new[] { "MAX", "HIGH", "OFF", "TILT", "HIGH", "OFF", "OFF" },
			new[] { "MUSIC_FX", "SOUND_FX", "COMMENTS", "STEERING", "TRUCKS_FX", "LB_DEFAULT", "LB_AUTO_SUBMIT" }.Select(Toggle));
		Run("tap BTN_CONTINUE", "wait 1");
		Assert.Equal("main_menu", Application.loadedLevelName);
		// The -1 default makes a key that was never saved fail the check instead of reading as 0.
		Assert.Equal(new[] { 4, 3, 0, 1, 3, 0, 0 }, new[] { CONST.KEY_MUSIC_LEVEL, CONST.KEY_SOUND_LEVEL, CONST.KEY_COMMENTARY,
			CONST.KEY_STEERING_MODE, CONST.KEY_TRUCKS_TYPE, CONST.KEY_LB_DEFAULT, CONST.KEY_AUTO_SUBMIT }.Select(k => PlayerPrefs.GetInt(k, -1)));
	}

	[Fact]
	public void BackAsksAndYesRestoresTheValuesTheScreenOpenedWithWhileNoStays()
	{
		// Sound starts at 4, and one RIGHT tap stores 0 at once; Cancel on the back popup keeps
		// the 0, while Confirm puts back 4 and the commentary's opening value.
		PlayerPrefs.SetInt(CONST.KEY_SOUND_LEVEL, 4);
		OpenOptions();
		Run("tap SOUND_FX/RIGHT", "tap COMMENTS/LEFT", "tap BTN_BACK");
		Assert.True(Asks(EN_LANG.OPTION_CANCEL));
		Run("tap BTN_CANCEL", "wait 1");
		Assert.Equal("option_menu", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL));
		Run("tap BTN_BACK", "tap BTN_CONFIRM", "wait 1");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal(4, PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL));
		Assert.Equal(1, PlayerPrefs.GetInt(CONST.KEY_COMMENTARY));
	}

	// The game runs as on Android, where the quality is set from the device and the screen only warns.
	[Fact]
	public void QualityIsLockedOnTheDeviceAndOnlyWarns()
	{
		OpenOptions();
		// After the tap, the row must still show the stored level's QLevel name, and Back only
		// closes the warning.
		int quality = PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL);
		Run("tap QUALITY/TOGGLE");
		Assert.True(Asks(EN_LANG.QUALITY_WARNING));
		Assert.Equal(((QLevel)quality).ToString(), Toggle("QUALITY"));
		Run("tap BTN_BACK");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Assert.Equal(quality, PlayerPrefs.GetInt(CONST.KEY_QUALITY_LEVEL));
	}

	[Fact]
	public void AProfileIsCreatedInAnEmptySlotByTypingANameAndTheRestoreRuns()
	{
		OpenOptions();
		// SLOT_3 gives index 2, since slots count from 1 and indices from 0; the typed name is
		// stored upper-cased and one restore follows.
		Run("tap PROFILES_BTN", "tap SLOT_3/TOGGLE");
		Enter("sk8r");
		Run("wait 0.1");
		Assert.Equal(2, Current().ProfileIndex);
		Assert.Equal("SK8R", Current().Name);
		Assert.True(Shows("1_NAME: \"SK8R\"") && Shows("NAME: \"NAME: SK8R\""));
		Assert.Equal(1, restores);
	}

	[Fact]
	public void RenameAndResetEachAskAndRestore()
	{
		OpenOptions();
		// 700 points are set so the reset to the default value can be seen; rename and reset each
		// fire a restore, two in all.
		Current().ExpPoint = 700;
		Run("tap PROFILES_BTN", "tap BTN_RENAME");
		Enter("Bob");
		Run("tap BTN_RESET");
		Assert.Equal("BOB", Current().Name);
		Assert.True(Asks(EN_LANG.ARE_YOU_SURE));
		Run("tap BTN_YES", "wait 0.1");
		Assert.Equal(PLAYER_CONST.DEFAULT_EXP_PTS, Current().ExpPoint);
		Assert.True(Shows("3_EXP_POINT: \"" + PLAYER_CONST.DEFAULT_EXP_PTS + " EXP\""));
		Assert.Equal(2, restores);
	}

	[Fact]
	public void AnEmptyOrInvalidNameIsAskedForAgain()
	{
		OpenOptions();
		Run("tap PROFILES_BTN", "tap SLOT_2/TOGGLE");
		// An invalid name leaves slot 2 empty and the input popup open for another try; a later
		// invalid rename keeps ZED.
		Enter("!!!");
		Assert.Null(PlayerProfileManager.GetInstance().GetProfileAtIndex(1));
		Assert.Equal(PopupType.InputPopup, PopUpController.GetInstance().currentPopUp);
		Enter("Zed");
		Run("tap BTN_RENAME");
		Enter("???");
		Assert.True(PopUpController.GetInstance().IsPopupActive());
		Assert.Equal("ZED", PlayerProfileManager.GetInstance().GetProfileAtIndex(1).Name);
		Assert.Equal(1, Current().ProfileIndex);
	}

	[Fact]
	public void ErasingTheCurrentProfileMovesToTheFirstOneLeft()
	{
		OpenOptions();
		// Kid is created in SLOT_4 (index 3) and becomes current; erasing it makes PLAYER, the
		// first profile left, current.
		Run("tap PROFILES_BTN", "tap SLOT_4/TOGGLE");
		Enter("Kid");
		Run("tap BTN_ERASE");
		Assert.True(Asks(EN_LANG.ARE_YOU_SURE));
		Run("tap BTN_YES");
		Assert.Null(PlayerProfileManager.GetInstance().GetProfileAtIndex(3));
		Assert.Equal("PLAYER", Current().Name);
		Assert.True(Shows("1_NAME: \"PLAYER\""));
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Fact]
	public void ErasingTheLastProfileForcesANewOneThatAnInvalidNameCannotSkip()
	{
		OpenOptions();
		// With PLAYER, the only profile, erased, the name popup comes up without Cancel; an
		// invalid name must keep it open, with no profile and no NullReferenceException logged.
		Run("tap PROFILES_BTN", "tap BTN_ERASE", "tap BTN_YES");
		Assert.Null(Current());
		Assert.False(Shows("BTN_CANCEL: "));
		Enter("???");
		Assert.Null(Current());
		Assert.False(Shows("BTN_CANCEL: "));
		Assert.False(Logged("NullReferenceException"));
		Enter("Neo");
		Run("wait 0.1");
		Assert.Equal(0, Current().ProfileIndex);
		Assert.Equal("NEO", Current().Name);
		Assert.Equal(1, restores);
	}

	[Fact]
	public void PadLeftOrRightOnAProfileSlotKeepsTheFocusThere()
	{
		OpenOptions();
		// Left and right on the profile slots must not throw, and DownArrow and Return afterwards
		// still open the name popup.
		Run("tap PROFILES_BTN", "key DownArrow", "key RightArrow", "key DownArrow", "key LeftArrow", "key RightArrow");
		Assert.False(Logged("NullReferenceException"));
		Run("key DownArrow", "key Return", "wait 0.1");
		Assert.Equal(PopupType.InputPopup, PopUpController.GetInstance().currentPopUp);
	}

	[Fact]
	public void PartnerAndCreditLogosAskAndYesOpensTheirUrl()
	{
		OpenOptions();
		Run("tap PARTNERS_BTN", "tap LOGO_TORK");
		Assert.True(Asks(EN_LANG.OPEN_URL));
		// No on TORK opens nothing, so only the Bones and Condition links are recorded, in tap
		// order.
		Run("tap BTN_NO", "tap LOGO_BONES", "tap BTN_YES", "tap CREDITS_BTN", "tap LOGO_CONDITION", "tap BTN_YES");
		Assert.Equal(new[] { "http://boneswheels.com/", "http://www.facebook.com/conditionsband" }, Application.OpenedURLs);
		Assert.Equal("option_menu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("BTN_HOW_TO_PLAY", "7")]
	[InlineData("BTN_TRICK_LIST", "4")]
	public void HowToPlayAndTrickListPageWithArrowsAndSwipesAndClose(string button, string lastPage)
	{
		OpenOptions();
		Run("tap " + button, "wait 0.1");
		Assert.Equal("1", ShownPage());
		// PREV on page 1 wraps to the last page (7 or 4); a right-to-left swipe moves forward and
		// wraps back to 1, while NEXT followed by a left-to-right swipe also ends on 1.
		Run("tap BTN_PREV_ARROW");
		Assert.Equal(lastPage, ShownPage());
		Run("swipe 700 300 100 300 0.2");
		Assert.Equal("1", ShownPage());
		Run("tap BTN_NEXT_ARROW", "swipe 100 300 700 300 0.2");
		Assert.Equal("1", ShownPage());
		// While the pages are open, Back opens no popup; after Close the pages are gone and Back
		// asks to cancel the options.
		Run("tap BTN_BACK");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Run("tap BTN_CLOSE", "wait 0.1", "tap BTN_BACK");
		Assert.Null(GameObject.Find("PAGES"));
		Assert.True(Asks(EN_LANG.OPTION_CANCEL));
	}

	// The finger stops and drifts back a little before it lifts: the page turns by the swipe's whole travel.
	[Fact]
	public void TrickListSwipeThatDriftsBackBeforeLiftingTurnsByItsTravel()
	{
		OpenOptions();
		Run("tap BTN_TRICK_LIST", "wait 0.1");
		// From page 1, a rightward swipe that drifts back still turns back one page, wrapping to
		// page 4.
		SwipeRightDriftingBack();
		Assert.Equal("4", ShownPage());
	}
}
