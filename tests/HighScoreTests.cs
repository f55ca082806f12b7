using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The leaderboard (local records and the online board against the server stand-in), the congratulations
// screen and the session results.
public class HighScoreTests : GameTest, IDisposable
{
	HttpListener server;
	/// <summary>
	/// Requests the holding server never answers; locked because the listener thread adds to it
	/// while the test reads it.
	/// </summary>
	readonly List<HttpListenerContext> held = new List<HttpListenerContext>();

	public HighScoreTests()
	{
		RRXperiaController.KeypadVisible = false;
		SkatingScore.ResetRecord();
		// Static scoring state persists between tests in one process: no record, and the first
		// track current.
		SkatingScore.LEVEL_INDEX = 0;
	}

	/// <summary>
	/// Naming IDisposable again makes this the method the runner calls; closing the listener makes
	/// the thread's GetContext throw, ending its loop, before GameTest's Dispose runs.
	/// </summary>
	void IDisposable.Dispose()
	{
		Environment.SetEnvironmentVariable("WWW_REDIRECT", null);
		if (server != null) server.Close();
		Dispose();
	}

	// The requests go to a free loopback port: the leaderboard stand-in, or (reply given) a server that
	// answers that body, or (reply "") one that holds every request, or (no server) nothing.
	int Serve(bool leaderBoard, string reply = null)
	{
		int port = FreePort();
		Environment.SetEnvironmentVariable("WWW_REDIRECT", "http://127.0.0.1:" + port);
		if (leaderBoard) server = Server.Start(port);
		if (reply == null) return port;
		server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		new Thread(delegate()
		{
			try
			{
				for (;;)
				{
					HttpListenerContext context = server.GetContext();
					// A non-empty reply answers every request with 200 and that body; an empty one
					// keeps the context open so the request hangs until the test aborts it.
					if (reply.Length > 0) Server.Reply(context, 200, reply);
					else lock (held) held.Add(context);
				}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		return port;
	}

	static void Submit(int port, string uuid, string name, int score)
	{
		using (HttpClient client = new HttpClient())
		{
			FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> {
				{ "uuid", uuid }, { "name", name }, { "track", "1" }, { "score", score.ToString() }, { "request_type", "score" },
				{ "hash", Encription.Md5Sum(uuid + "HASH_KEY_PLACEHOLDER") }, { "sending_date", "12/01/2026" } });
			// Waits for the post so the rival's record is stored before the board opens.
			client.PostAsync("http://127.0.0.1:" + port + "/leaderboards/lb/viewscore.php", form).Wait();
		}
	}

	// Runs frames until the condition holds or the real time is up (the requests are real HTTP).
	static bool WaitFor(Func<bool> condition, double seconds = 5)
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Each pass runs 0.05 s of game frames and sleeps 10 ms of real time so background
		// requests can finish; the condition is checked once more after the limit.
		while (!condition() && clock.Elapsed.TotalSeconds < seconds) { Run("wait 0.05"); Thread.Sleep(10); }
		return condition();
	}

	static void OpenFromMainMenu() { Run("scene RR_Intro", "wait 1", "tap HIGH_SCORE", "wait 0.5"); }
	static bool Shows(string text) { return Program.Show().Contains(text); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<SpriteText>().Text; }

	// The name and score shown in that place of the list, "" when the row is hidden.
	static string Row(int place)
	{
		GameObject row = Utils.FindChildByName(GameObject.Find("TOP_LIST"), place.ToString());
		SpriteText name = Utils.FindChildByName(row, "2_NAME").GetComponent<SpriteText>();
		// Rows are children of TOP_LIST named by place number; a hidden name marks an empty row.
		return name.IsHidden() ? "" : name.Text + " " + Utils.FindChildByName(row, "3_HIGH_SCORE").GetComponent<SpriteText>().Text;
	}

	[Fact]
	public void LocalBoardShowsEachListBestFirstThroughTheArrowsAndBackReturnsToTheMainMenu()
	{
		SkatingScore.SaveLocalScore("ANNA", 0, 300);
		SkatingScore.SaveLocalScore("BOB", 0, 900);
		SkatingScore.SaveLocalScore("CID", 4, 700);
		SkatingScore.SaveLocalCombo("DEE", 50);
		SkatingScore.SaveLocalCareerScore("EVE", 4000);
		PlayerPrefs.SetInt(CONST.KEY_LB_DEFAULT, 0);
		OpenFromMainMenu();
		Assert.Equal("leader_board", Application.loadedLevelName);
		// With KEY_LB_DEFAULT at 0 the board opens on the first track's local list, best first,
		// with the unused third row hidden.
		Assert.Equal(new[] { "BOB 900 PTS", "ANNA 300 PTS", "" }, new[] { Row(1), Row(2), Row(3) });
		Assert.True(GameObject.Find("BTN_CONTINUE").GetComponent<RRUIButton>().IsHidden());
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal("INDOOR SKATEPARK CID 700 PTS", Text("TEXT_LEVEL_TITLE") + " " + Row(1));
		Run("tap BTN_RIGHT_ARROW", "tap BTN_RIGHT_ARROW");
		Assert.Equal(EN_LANG.BEST_COMBO_TEXT + " DEE 50 PTS", Text("TEXT_LEVEL_TITLE") + " " + Row(1));
		Run("tap BTN_RIGHT_ARROW");
		Assert.Equal(EN_LANG.TOTAL_CAREER_TEXT + " EVE 4000 PTS", Text("TEXT_LEVEL_TITLE") + " " + Row(1));
		Run("tap BTN_BACK", "wait 0.5");
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void LiteArrowsSkipTheLockedTracksBothWaysAndOneSwipeStepsOneStage()
	{
		PlayerPrefs.SetInt(CONST.KEY_LB_DEFAULT, 0);
		OpenFromMainMenu();
		// Right then left returns to the first track, so the arrows skip the same tracks both
		// ways; the leftward swipe then moves exactly one stage.
		Run("tap BTN_RIGHT_ARROW", "tap BTN_LEFT_ARROW");
		Assert.Equal("COMMUNITY CENTER", Text("TEXT_LEVEL_TITLE"));
		Run("swipe 700 300 300 300 0.3");
		Assert.Equal("INDOOR SKATEPARK", Text("TEXT_LEVEL_TITLE"));
	}

	[Fact]
	public void LocalListKeepsTheBestFifteenBestFirst()
	{
		// (i*7)%16 runs through 0 to 15 once each, since 7 and 16 share no factor, so scores are 0
		// to 150 in tens: P9 gets 150, P2 140, P14 20, P7 10, and P0's 0, sixteenth, falls off.
		for (int i = 0; i < 16; i++) SkatingScore.SaveLocalScore("P" + i, 0, (i * 7) % 16 * 10);
		PlayerPrefs.SetInt(CONST.KEY_LB_DEFAULT, 0);
		OpenFromMainMenu();
		Assert.Equal(new[] { "P9 150 PTS", "P2 140 PTS", "P14 20 PTS", "P7 10 PTS" }, new[] { Row(1), Row(2), Row(14), Row(15) });
	}

	// The stand-in holds a rival's 5000 on the first track, where the player has just scored 1200; the
	// first online visit asks, and the board is shown once the answer's request has come back.
	void AnswerThePermissionPopupAfterARun(string button)
	{
		Submit(Serve(true), "rival", "RIVAL", 5000);
		SkatingScore.TOTAL_SCORE = 1200;
		OpenFromMainMenu();
		// The popup body is matched after trimming, joining lines with spaces and upper-casing.
		Assert.True(Shows("BODY_TEXT: \"" + EN_LANG.INTERNET_PERMISSION.Trim().Replace("\n", " ").ToUpper() + "\""));
		Run("tap " + button);
		Assert.True(WaitFor(() => SkatingScore.HAS_SUBMITTED));
	}

	[Fact]
	public void FirstOnlineVisitAsksThenSendsTheScoreWithItsHashAndShowsTheRankAndTheRecords()
	{
		AnswerThePermissionPopupAfterARun("BTN_YES");
		// Rank 2 because the rival's 5000 is above the submitted 1200; reopening after Back brings
		// no popup, so the answer was kept.
		Assert.Equal(new[] { "2", "RIVAL 5000 PTS", "PLAYER 1200 PTS" }, new[] { Text("TEXT_RANK"), Row(1), Row(2) });
		Run("tap BTN_BACK", "wait 0.5", "tap HIGH_SCORE", "wait 0.5");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Fact]
	public void WithAutoSubmitOffTheOnlineBoardLoadsWithoutSendingTheScore()
	{
		Submit(Serve(true), "rival", "RIVAL", 5000);
		SkatingScore.TOTAL_SCORE = 1200;
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION, 1);
		PlayerPrefs.SetInt(CONST.KEY_AUTO_SUBMIT, 0);
		OpenFromMainMenu();
		Assert.True(WaitFor(() => Row(1) != ""));
		Assert.Equal(new[] { "0", "RIVAL 5000 PTS", "" }, new[] { Text("TEXT_RANK"), Row(1), Row(2) });
	}

	[Fact]
	public void WithoutAServerTheConnectionErrorShowsAndBackClosesItFirst()
	{
		Serve(false);
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION, 1);
		OpenFromMainMenu();
		Assert.True(WaitFor(() => PopUpController.GetInstance().IsPopupActive()));
		Assert.True(Shows("BODY_TEXT: \"" + EN_LANG.CONNECTION_ERROR.Trim().Replace("\n", " ").ToUpper() + "\""));
		Run("tap BTN_BACK", "wait 0.5");
		Assert.False(PopUpController.GetInstance().IsPopupActive());
		Assert.Equal("leader_board", Application.loadedLevelName);
	}

	[Fact]
	public void AHangingRequestIsDroppedAfterItsTimeOut()
	{
		Serve(false, "");
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION, 1);
		// frames keep real time while a request is out: a shorter time-out keeps the test short
		float timeOut = CONST.TIME_OUT;
		CONST.TIME_OUT = 2f;
		try
		{
			OpenFromMainMenu();
			Assert.True(WaitFor(() => { lock (held) return held.Exists(c => c.Request.Url.AbsolutePath.EndsWith("viewscore.php")); }));
			Run("wait " + (CONST.TIME_OUT + 0.5f));
		}
		finally { CONST.TIME_OUT = timeOut; }
		// Aborting the held responses ends the WWW tasks, which have no time-out of their own; a
		// further second of frames lets any late handling show before the asserts.
		lock (held) held.ForEach(c => c.Response.Abort());
		WaitFor(() => false, 1);
		Assert.False(SkatingScore.HAS_SUBMITTED);
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Theory]
	[InlineData("<1>")]
	[InlineData("<1><1,ANNA,many,12/01/2026>")]
	[InlineData("<1><1,ANNA,10,12/01/2026;>")]
	[InlineData("<x><1,ANNA,10,12/01/2026>")]
	public void AMalformedReplyShowsNothing(string reply)
	{
		Serve(false, reply);
		PlayerPrefs.SetInt(CONST.KEY_INTERNET_PERMISSION, 1);
		OpenFromMainMenu();
		Assert.True(WaitFor(() => SkatingScore.HAS_SUBMITTED));
		Assert.Equal(new[] { "0", "" }, new[] { Text("TEXT_RANK"), Row(1) });
		Assert.False(PopUpController.GetInstance().IsPopupActive());
	}

	[Fact]
	public void CongratsContinueGoesToTheSessionResultsWhoseContinueGoesOnToTrackSelection()
	{
		PlayerPrefs.SetInt(CONST.KEY_LB_DEFAULT, 0);
		SkatingScore.TOTAL_SCORE = 1200;
		Run("scene RR_Intro", "wait 1", "scene congrats", "wait 0.5", "tap BTN_CONTINUE", "wait 0.5");
		Assert.Equal("session_results", Application.loadedLevelName);
		Run("tap BTN_CONTINUE", "wait 0.1");
		// The results' Continue stores track selection as the current scene and resets the session
		// total to 0.
		Assert.Equal(CONST.LEVEL_SELECTION, PlayerPrefs.GetString(CONST.KEY_CURRENT_SCENE));
		Assert.Equal(0, SkatingScore.TOTAL_SCORE);
	}
}
