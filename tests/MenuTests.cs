/*
 * Plays the intro, the loading screen and the main menu through scripted taps, keys and waits. It
 * checks the loaded scene, the scene preferences, the profiles and the popups, and reads the
 * controls' states from the listing Program.Show returns. Shows searches that listing for a
 * fragment, and Flat turns a language string into the form a popup displays, so a popup is
 * recognised by its body text and buttons. Environment switches such as CHECK_LICENSE and NETWORK
 * are set only inside try/finally blocks so later tests run without them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The intro, the loading screen and the main menu, as a player meets them; the controls they rest on.
public class MenuTests : GameTest
{
	/// <summary>
	/// Each test starts with the keypad hidden, so the menu buttons begin in their NORMAL state, as
	/// the assertions expect.
	/// </summary>
	public MenuTests() { RRXperiaController.KeypadVisible = false; }

	static void StartGame() { Run("scene RR_Intro", "wait 1"); }
	static bool Shows(string text) { return Program.Show().Contains(text); }
	/// <summary>
	/// Turns text into its displayed form: trimmed, newlines made spaces and upper-cased, e.g. "
	/// Quit\ngame " becomes "QUIT GAME".
	/// </summary>
	static string Flat(string text) { return text.Trim().Replace("\n", " ").ToUpper(); }

	[Fact]
	public void GameStartsThroughTheIntroAndTheLoadingScreenWithATipToTheMainMenu()
	{
		// A one-character file is written under the downloader's main file name and path, so
		// start-up has an expansion file to find.
		File.WriteAllText(Path.Combine(GooglePlayDownloader.GetExpansionFilePath(), GooglePlayDownloader.MainFileName), "x");
		// The class starts as MediumDevice and must come out as FastDevice, so start-up sets the
		// device class itself.
		CONST.DEVICE_CLASS = DeviceClass.MediumDevice;
		Program.Start();
		Assert.Equal("RR_Intro", Application.loadedLevelName);
		// Only 0.02 s separates the intro from main_menu; the tip is still shown then and must be
		// one of the English tips in upper case, and it is gone a second later.
		Run("wait 0.02");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.Equal(DeviceClass.FastDevice, CONST.DEVICE_CLASS);
		Assert.Contains(Find<SpriteText>("TIPS").Text, EN_LANG.TIPS_STRING.Select(t => t.ToUpper()));
		Run("wait 1");
		Assert.Null(GameObject.Find("TIPS"));
		Assert.True(Shows("CAREER: RRUIButton NORMAL"));
	}

	[Theory]
	[InlineData("FULL_VERSION", "upgrade")]
	[InlineData("BUY_POINT", "skate_shop")]
	public void MainMenuButtonsLoadTheirScreenThroughTheLoadingScene(string button, string scene)
	{
		// Both buttons must store their screen as the current scene and main_menu as the previous
		// one.
		CONST.GAME_MODE = GameMode.FreeSkate;
		StartGame();
		Run("tap " + button, "wait 0.5");
		Assert.Equal(scene, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		Assert.Equal("main_menu", PlayerPrefs.GetString(CONST.KEY_PREV_SCENE));
	}

	[Fact]
	public void FullVersionShowsFreeSkateInTheSlotWhichStartsFreeSkate()
	{
		// In the paid version the FULL_VERSION slot is not shown, and FREE_SKATE switches the game
		// mode and goes on to character_mod.
		PlayerPrefsExt.SetInt(CONST.KEY_APP_TYPE, (int)AppType.Paid);
		StartGame();
		Assert.False(Shows("FULL_VERSION: RRUIButton "));
		Run("tap FREE_SKATE", "wait 0.5");
		Assert.Equal(GameMode.FreeSkate, CONST.GAME_MODE);
		Assert.Equal("character_mod", PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
	}

	[Fact]
	public void FirstLaunchCreatesThePlayerProfileOnlyOnce()
	{
		// No profile exists before the first start; the 350 points set afterwards must survive
		// reloading main_menu, so the profile is not created again.
		Assert.Null(PlayerProfileManager.GetInstance().GetCurrentProfile());
		StartGame();
		PlayerProfile profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		Assert.Equal("PLAYER", profile.Name);
		profile.ExpPoint = 350;
		Run("scene main_menu", "wait 0.5");
		Assert.Equal(350, PlayerProfileManager.GetInstance().GetCurrentProfile().ExpPoint);
	}

	// Yes ends the program (Process.Kill), so no test taps it: the popup and its yes button are the proof.
	[Fact]
	public void ExitAsksForConfirmationAndNoClosesThePopup()
	{
		StartGame();
		Run("tap EXIT_GAME");
		Assert.True(Shows("BODY_TEXT: \"" + Flat(EN_LANG.QUIT_APP) + "\"") && Shows("BTN_YES: RRUIButton "));
		Run("tap BTN_NO");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Assert.False(Shows("BTN_YES: RRUIButton "));
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void DeviceBackAsksToQuitOnce()
	{
		StartGame();
		// After No closes the first quit popup, a second Escape must open it again.
		Run("key Escape", "tap BTN_NO", "key Escape");
		Assert.True(PopUpController.GetInstance().IsPopupActive());
		Assert.True(Shows("BODY_TEXT: \"" + Flat(EN_LANG.QUIT_APP) + "\""));
	}

	[Fact]
	public void MoreGamesAsksBeforeOpeningTheStoreAndNoOpensNothing()
	{
		StartGame();
		Run("tap RR_MORE");
		Assert.True(Shows("BODY_TEXT: \"" + Flat(EN_LANG.OPEN_URL) + "\"") && Shows("BTN_YES: RRUIButton "));
		Run("tap BTN_NO", "wait 0.5");
		Assert.Empty(Application.OpenedURLs);
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Fact]
	public void ArrowKeysMoveTheFocusOverTheShownButtonsAndSelectPressesIt()
	{
		StartGame();
		// From no focus, each DownArrow moves one shown button: CAREER, then FULL_VERSION, then
		// the third, whose Return loads skate_shop, the screen BUY_POINT leads to.
		Run("key DownArrow");
		Assert.True(Shows("CAREER: RRUIButton OVER"));
		Run("key DownArrow");
		Assert.True(Shows("FULL_VERSION: RRUIButton OVER") && Shows("CAREER: RRUIButton NORMAL"));
		Run("key DownArrow", "key Return", "wait 0.5");
		Assert.Equal("skate_shop", PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
	}

	[Fact]
	public void FocusStaysWithoutANeighbourAndWhileAPopupIsOpen()
	{
		StartGame();
		// DownArrow focuses CAREER, where RightArrow has no neighbour and only logs; LeftArrow
		// then reaches EXIT_GAME.
		Run("key DownArrow", "key RightArrow");
		Assert.True(Logged("OnChangeNavigation -> Right no Nav!"));
		Run("key LeftArrow");
		Assert.True(Shows("EXIT_GAME: RRUIButton OVER"));
		// While the exit popup is open, RightArrow must leave RR_MORE unfocused; after No, the
		// same key focuses it.
		Run("tap EXIT_GAME", "key RightArrow");
		Assert.True(Shows("RR_MORE: RRUIButton NORMAL"));
		Run("tap BTN_NO", "key RightArrow");
		Assert.True(Shows("RR_MORE: RRUIButton OVER"));
	}

	[Fact]
	public void TapsAreIgnoredOnHiddenOrDisabledControlsAndWhileInputIsLocked()
	{
		StartGame();
		// A tap while input is locked, a tap on the disabled CAREER, and a tap on FREE_SKATE,
		// which the lite menu does not show, must neither load a scene nor start loading.
		RRUIManager.instance.LockInput();
		Run("tap CAREER", "wait 0.5");
		RRUIManager.instance.UnlockInput();
		Find<RRUIButton>("CAREER").controlIsEnabled = false;
		Run("tap CAREER", "tap FREE_SKATE", "wait 0.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
		Assert.False(UIController.isLoading);
	}

	// Its button opens the store page and ends the program, so no test taps it.
	[Fact]
	public void LicenceCheckWhenSwitchedOnIsRefusedAndShowsTheInvalidAppPopup()
	{
		// The finally clears CHECK_LICENSE even if start-up throws, so the later tests run with
		// the check off.
		Environment.SetEnvironmentVariable("CHECK_LICENSE", "on");
		try { StartGame(); }
		finally { Environment.SetEnvironmentVariable("CHECK_LICENSE", null); }
		Assert.True(Logged("Licesne Response: NOT_LICENSED"));
		Assert.True(LicenseChecker.IsLocked());
		Assert.True(Shows("BODY_TEXT: \"" + Flat(EN_LANG.INVALID_APP) + "\"") && Shows("BTN_CLOSE: RRUIButton "));
		Assert.Empty(Application.OpenedURLs);
	}

	[Fact]
	public void LicenceCheckIsOffByDefault()
	{
		StartGame();
		Assert.False(Logged("Licesne Response"));
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Fact]
	public void WebLinkButtonOpensItsUrlAfterItsDelayOnlyWhenTheNetworkIsReachable()
	{
		// The link is made on a bare GameObject with a 1 s delay, so nothing opens at 0.5 s and
		// the URL is open by 1.1 s.
		UIBtnWWW link = new GameObject("LINK").AddComponent<UIBtnWWW>();
		link.URL = "http://127.0.0.1/page";
		link.delay = 1f;
		Run("tap LINK", "wait 0.5");
		Assert.Empty(Application.OpenedURLs);
		Run("wait 0.6");
		Assert.Equal(new[] { link.URL }, Application.OpenedURLs);
		// With NETWORK off, a second tap given more than its delay opens nothing, so the list
		// still holds only the first URL.
		Environment.SetEnvironmentVariable("NETWORK", "off");
		try { Run("tap LINK", "wait 1.2"); }
		finally { Environment.SetEnvironmentVariable("NETWORK", null); }
		Assert.Single(Application.OpenedURLs);
	}

	[Fact]
	public void ActionButtonSetsTheRayStateUnlessHidden()
	{
		// While hidden, the action button leaves the ray state Inactive; once shown, a tap sets it
		// to Momentary.
		UIManager manager = new GameObject("UIManager").AddComponent<RRUIManager>();
		UIActionBtn action = new GameObject("ACTION").AddComponent<UIActionBtn>();
		action.Hide(true);
		Run("tap ACTION");
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Inactive, manager.RayActive);
		action.Hide(false);
		Run("tap ACTION");
		Assert.Equal(UIManager.RAY_ACTIVE_STATE.Momentary, manager.RayActive);
	}

	[Fact]
	public void AmazonFullScreenBackdropClosesWithItsButton()
	{
		GameObject backdrop = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/UI/AMAZON_AD_BG"));
		Run("wait 0.1", "tap BTN_CLOSE");
		// Unity's overloaded == reports a destroyed object as null, which is how the closed
		// backdrop is detected.
		Assert.True(backdrop == null);
	}

	[Fact]
	public void BillingStartsFromTheMenuAndRefusesAPurchaseWhichChangesNothing()
	{
		StartGame();
		Assert.True(CONST.IS_BILLING_SUPPORTED);
		// The plug-in popup is switched on only for the purchase; the refusal must show the in-app
		// error and leave the app Lite with FULL_VERSION still offered.
		PluginController.ActivatePopup = true;
		try { GoogleIAB.purchaseProduct(CONST.BUNDLE9); Run("wait 0.1"); }
		finally { PluginController.ActivatePopup = false; }
		Assert.True(Shows("BODY_TEXT: \"" + Flat(EN_LANG.IN_APP_ERROR) + "\""));
		Assert.Equal(AppType.Lite, CONST.AppTypeLite);
		Assert.True(Shows("FULL_VERSION: RRUIButton NORMAL"));
	}
}
