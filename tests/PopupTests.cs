/*
 * Opens each kind of popup directly through PopUpController, with a Receiver as the callback
 * target and the callback method names passed in. It checks the shown text, which buttons appear
 * and what the receiver recorded. Receiver appends one entry per call in Calls, so the order and
 * count of entries show which button sent what. Each test first loads the intro with the keypad
 * hidden; the pad tests turn the keypad on themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The popups the screens open: their text, the callback sent for the button chosen, typed names.
public class PopupTests : GameTest
{
	/// <summary>
	/// Records every callback it gets; Confirm adds its text, so an empty text gives "confirm "
	/// with a trailing space.
	/// </summary>
	public class Receiver : MonoBehaviour
	{
		public readonly List<string> Calls = new List<string>();
		void Done() { Calls.Add("done"); }
		void Yes() { Calls.Add("yes"); }
		void No() { Calls.Add("no"); }
		void Confirm(string text) { Calls.Add("confirm " + text); }
		void Cancel() { Calls.Add("cancel"); }
	}

	readonly Receiver receiver;
	readonly PopUpController popup;

	public PopupTests()
	{
		RRXperiaController.KeypadVisible = false;
		Run("scene RR_Intro", "wait 0.5");
		receiver = new GameObject("receiver").AddComponent<Receiver>();
		popup = PopUpController.GetInstance();
	}

	static bool Shows(string text) { return Program.Show().Contains(text); }

	[Fact]
	public void InfoPopupShowsItsTextAndItsCloseButtonSendsOnDone()
	{
		popup.ShowLargeInfoPopup("all done", "note", receiver, "Done");
		Assert.True(Shows("BODY_TEXT: \"ALL DONE\"") && Shows("TITLE_TEXT: \"NOTE\""));
		Run("tap BTN_CLOSE");
		Assert.Equal(new[] { "done" }, receiver.Calls);
		Assert.False(popup.IsPopupActive());
		Assert.False(Shows("ALL DONE"));
	}

	[Fact]
	public void SmallInfoPopupClosesFromItsBackgroundUnlessOnlyTheCloseButtonMay()
	{
		popup.ShowSmallInfoPopup("first", "note", receiver, "Done");
		Run("tap BG_LAYER");
		Assert.Equal(new[] { "done" }, receiver.Calls);

		// The trailing true lets only the close button close the popup, so the background tap is
		// ignored and Done is recorded once per popup.
		popup.ShowSmallInfoPopup("second", "note", receiver, "Done", true);
		Run("tap BG_LAYER");
		Assert.True(popup.IsPopupActive());
		Run("tap BTN_CLOSE");
		Assert.Equal(new[] { "done", "done" }, receiver.Calls);
	}

	// A query popup's background is no button: after an info popup it neither closes nor sends that popup's callback.
	[Fact]
	public void QueryPopupBackgroundSendsNothingAfterAnInfoPopup()
	{
		popup.ShowLargeInfoPopup("note", "note", receiver, "Done");
		Run("tap BTN_CLOSE");
		popup.ShowLargeConfirmPopup("sure?", "warning", receiver, "Confirm", "Cancel");
		Run("tap POPUP_LARGE/BG_LAYER", "tap BTN_CANCEL");
		popup.ShowLargeInfoPopup("note", "note", receiver, "Done");
		Run("tap BTN_CLOSE");
		popup.ShowLargeYesNoPopup("sure?", "warning", receiver, "Yes", "No");
		Run("tap POPUP_LARGE/BG_LAYER", "tap BTN_NO");
		popup.ShowSmallInfoPopup("note", "note", receiver, "Done");
		Run("tap BTN_CLOSE");
		popup.ShowSmallConfirmPopup("buy?", "shop", receiver, "Confirm", "Cancel");
		Run("tap POPUP_SMALL/BG_LAYER", "tap BTN_SMALL_CANCEL");
		// Each query popup is left through its cancel or no button, so the list alternates done
		// with that query's own callback.
		Assert.Equal(new[] { "done", "cancel", "done", "no", "done", "cancel" }, receiver.Calls);
	}

	[Theory]
	[InlineData("BTN_YES", "yes")]
	[InlineData("BTN_NO", "no")]
	public void YesNoPopupSendsTheChosenCallback(string button, string call)
	{
		popup.ShowLargeYesNoPopup("sure?", "warning", receiver, "Yes", "No");
		Assert.True(Shows("BTN_YES: RRUIButton ") && Shows("BTN_NO: RRUIButton ") && Shows("BODY_TEXT: \"SURE?\""));
		Assert.False(Shows("BTN_CLOSE: RRUIButton "));
		Run("tap " + button);
		Assert.Equal(new[] { call }, receiver.Calls);
		Assert.False(Shows("SURE?"));
	}

	[Fact]
	public void SmallConfirmPopupSendsConfirmOrCancel()
	{
		popup.ShowSmallConfirmPopup("buy?", "shop", receiver, "Confirm", "Cancel");
		Run("tap BTN_SMALL_CANCEL");
		popup.ShowSmallConfirmPopup("buy?", "shop", receiver, "Confirm", "Cancel");
		Run("tap BTN_SMALL_CONFIRM");
		Assert.Equal(new[] { "cancel", "confirm " }, receiver.Calls);
	}

	[Fact]
	public void TypedNameArrivesCleanedThroughTheKeyboardAndIsSentOnConfirm()
	{
		popup.TakeUserName("player", receiver, "Confirm", "Cancel");
		Run("wait 0.1");
		Assert.True(Shows("INPUT_TEXT: \"PLAYER\""));
		// Spaces and the ! are dropped and the field is shown in upper case, while the confirmed
		// text keeps its case: "Dax R! the skater 2" arrives as "DaxRtheskater2".
		Run("type Dax R! the skater 2", "wait 0.1");
		Assert.True(Shows("INPUT_TEXT: \"DAXRTHESKATER2\""));
		Run("tap BTN_CONFIRM");
		Assert.Equal(new[] { "confirm DaxRtheskater2" }, receiver.Calls);
	}

	[Fact]
	public void NameInputReopensTheKeyboardFromItsAreaAndCancels()
	{
		popup.TakeUserName("player", receiver, "Confirm", "Cancel");
		// Tapping INPUT_AREA reopens the keyboard, and the second typing replaces the first.
		Run("wait 0.1", "type first", "wait 0.1", "tap INPUT_AREA", "wait 0.1", "type second", "wait 0.1");
		Assert.True(Shows("INPUT_TEXT: \"SECOND\""));
		Run("tap BTN_CANCEL");
		Assert.Equal(new[] { "cancel" }, receiver.Calls);
	}

	[Fact]
	public void ForcedNameInputHidesCancel()
	{
		// The trailing true forces a name: Cancel is hidden, so tapping it sends nothing and the
		// popup stays open.
		popup.TakeUserName("player", receiver, "Confirm", "Cancel", true);
		Run("tap BTN_CANCEL");
		Assert.True(popup.IsPopupActive());
		Assert.Empty(receiver.Calls);
	}

	[Fact]
	public void PadFocusesTheFirstShownButtonMovesAndSelects()
	{
		// With the keypad shown, BTN_NO gets focus first; RightArrow moves it to BTN_YES, a second
		// RightArrow finds no neighbour, and Return presses Yes.
		RRXperiaController.KeypadVisible = true;
		popup.ShowLargeYesNoPopup("sure?", "warning", receiver, "Yes", "No");
		Assert.True(Shows("BTN_NO: RRUIButton OVER"));
		Run("key RightArrow");
		Assert.True(Shows("BTN_NO: RRUIButton NORMAL") && Shows("BTN_YES: RRUIButton OVER"));
		Run("key RightArrow");
		Assert.True(Logged("OnChangeNavigation -> Right no Nav!"));
		Run("key Return", "wait 0.3");
		Assert.Equal(new[] { "yes" }, receiver.Calls);
	}

	[Fact]
	public void PadSelectOnAnInfoPopupClosesIt()
	{
		RRXperiaController.KeypadVisible = true;
		popup.ShowLargeInfoPopup("all done", "note", receiver, "Done");
		// On an info popup, Return presses its close button and sends Done.
		Run("key Return", "wait 0.3");
		Assert.Equal(new[] { "done" }, receiver.Calls);
	}
}
