/*
 * Tracks scoring for a skating run and drives the score HUD. Each trick code passed to
 * compute_base_score adds points, cut down for repeats found in a pool of recent tricks. It may
 * also raise the multiplier and queue a balance prompt, and it recomputes the running combo score
 * scaled by speed. check_tricklist ends a combo: "perfect" banks it into gTotalScore through
 * compute_trick_total("total"), while "fail" and "reset" discard it. Messages go through
 * add_to_msgQ and are cleared by hide_text after MSG_TIME_UP seconds. Each frame, Update moves the
 * balance knob and rolls the displayed scores toward their targets, so Init must run first to
 * resolve the UI objects and profile.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkatingScoreHandler : MonoBehaviour
{
	/// <summary>
	/// Ring of recent formatted trick strings. compute_base_score writes at trickPoolIndex and
	/// wraps modulo CONST.REPEAT_POOL_SIZE, but scans only slots below trickPoolIndex.
	/// </summary>
	private string[] trickPool = new string[CONST.REPEAT_POOL_SIZE];

	public SkatingEngine gScript;
	/// <summary>
	/// Banked score for the run, capped at 999999 each time a combo is added.
	/// </summary>
	public int gTotalScore;

	//script's local variables
	GameObject UI_ELEMENTS_GO;
	GameObject UI_TEXT_GO;
	/// <summary>
	/// Priority of the message now on screen. add_to_msgQ replaces it only with an equal or higher
	/// priority; hide_text and "balance_hide" drop it back to P1.
	/// </summary>
	UIMSGPriority msgPriority;
	
	private SpriteText 			UIscore_total;
	private SpriteText			UIscore_current;
	private SpriteText			UItrick_new;
	private SpriteText			UItrick_prev;
	private SpriteText 			UItime;
	private SpriteText			UIbonus;
	private SpriteText			UIopponent;
	
	private UIStateToggleBtn	UIstance;
	private UIStateToggleBtn	UImessage;
	private Transform			UIbalance;
	private Transform			UIknob;
	private Transform			UImessage2;
	
	public Color color_timer;
	
	/// <summary>
	/// Combo score shown in the current label: base times multiplier (capped at 99999), then scaled
	/// by the speed factor unless the trick is a plant.
	/// </summary>
	private int		gTempScore;
	/// <summary>
	/// Sum of the combo's trick points after repeat penalties.
	/// </summary>
	private int		gBaseScore;
	/// <summary>
	/// Sum of increase_multiplier amounts. At zero the combo score is just the base score.
	/// </summary>
	private float 	gBaseMultiplier;
	private string	gLastTrick;
	/// <summary>
	/// Display name of the latest trick, or "none" after banking or reset.
	/// </summary>
	private string	gCurrentTrick;
	/// <summary>
	/// gCurrentTrick with its spin prefix, as built by format_string. This is what the repeat pool
	/// stores and compares.
	/// </summary>
	private	string	gTrickString;
	private string	gLastTrickString;
	private int		gRepeatCount;
	
	/// <summary>
	/// Displayed values that check_for_rolling moves one point per frame: cTotal up toward
	/// gTotalScore, cCurrent down toward 0.
	/// </summary>
	private int cTotal;
	private int cCurrent;
	
	/// <summary>
	/// Gate for check_for_rolling; set when a combo is banked or a message hides, cleared by
	/// end_game.
	/// </summary>
	private bool 	isOkToRoll;
	
	private float MSG_TIME_UP = 1.5f;
	
	/// <summary>
	/// Tricks in the current combo, zeroed when the combo is banked or reset.
	/// </summary>
	private int		trick_count;
	/// <summary>
	/// Repeat penalty level 0 to 4, mapped to score factors 1, 0.75, 0.5, 0.25 and 0.
	/// </summary>
	private int		trick_repeat;
	private int		reset_counter;
	private float	msgTimer;
	
	private bool	isCount;
	/// <summary>
	/// "left" or "right"; the direction the knob steps this frame.
	/// </summary>
	private string	knobDir;
	public float	knobSpeed;
	/// <summary>
	/// Knob movement per frame, recomputed by balance_skater every frame.
	/// </summary>
	private float	knobStep;
	private string 	prevTrick = string.Empty;
	/// <summary>
	/// is_repeating_trick turns true on the fourth identical code in a row: repeatCount goes 0, 1,
	/// 2, 3.
	/// </summary>
	private int 	repeatLimit = 3;
	
	/// <summary>
	/// Cleared when a trick starts and set by check_tricklist when the combo resolves.
	/// </summary>
	public bool 	trick_landed;
	private PlayerProfile currentProfile;
	/// <summary>
	/// Read once in Init; it scales how fast the balance knob speeds up.
	/// </summary>
	private float userProfileBalance;
	/// <summary>
	/// The praise shown last, so the same praise is not given on two landings in a row.
	/// </summary>
	private string lastInfoMsg = string.Empty;
	private bool isMessageShowing;
	private int repeatCount;
	private int trickPoolIndex;
	private bool wasShowingBalance;

	/// <summary>
	/// FIFO of deferred MSGPack entries, drained one at a time by hide_text.
	/// </summary>
	private ArrayList msgQ = new ArrayList();
	
	public static SkatingScoreHandler INSTANCE = null;
	
	/// <summary>
	/// Finds HUD children by name under the objects that SkatingGUIHandler exposes, then zeroes the
	/// scoring state. It stores the timer's starting color so display_text "time" can restore it.
	/// </summary>
	public void Init()
	{
		INSTANCE = this;
		currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		userProfileBalance = currentProfile.Balance;

		UI_TEXT_GO = SkatingGUIHandler.UI_TEXT_GO;
		UI_ELEMENTS_GO = SkatingGUIHandler.UI_ELEMENTS_GO;
		
		UIscore_total = Utils.FindChildByName(UI_TEXT_GO, "UI_score").GetComponent<SpriteText>();
		UIscore_current = Utils.FindChildByName(UI_TEXT_GO, "UI_current").GetComponent<SpriteText>();
		UItrick_new = Utils.FindChildByName(UI_TEXT_GO, "UI_trickname_new").GetComponent<SpriteText>();
		UItrick_prev = Utils.FindChildByName(UI_TEXT_GO, "UI_trickname_previous").GetComponent<SpriteText>();
		UItime = Utils.FindChildByName(UI_TEXT_GO, "UI_timer").GetComponent<SpriteText>();
		UIbonus = Utils.FindChildByName(UI_TEXT_GO, "UI_score_multiplier").GetComponent<SpriteText>();
		UIopponent = Utils.FindChildByName(UI_TEXT_GO, "UI_opponent").GetComponent<SpriteText>();

		UIstance = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_stance_system").GetComponent<UIStateToggleBtn>();
		UImessage = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_message_system").GetComponent<UIStateToggleBtn>();
		UIbalance = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_balance_bar").transform;
		UIknob = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_balance_bar_knob").transform;
		UImessage2 = Utils.FindChildByName(UI_ELEMENTS_GO, "UI_message_system").transform;

		UIstance.controlIsEnabled = false;
		
		gTempScore = 0;
		gBaseScore = 0;
		gBaseMultiplier = 0;
		gCurrentTrick = "none";
		gLastTrick = "none";
		gTrickString = string.Empty;
		gLastTrickString = string.Empty;
		
		cTotal = 0;
		cCurrent = 0;
		
		isOkToRoll = false;
		
		trick_landed = false;
		
		UIscore_total.Text = "000000";
		UIscore_current.Text = "00000";
		UItrick_new.Text = string.Empty;
		UItrick_prev.Text = string.Empty;
		UItime.Text = "00:00";
		UIbonus.Text = string.Empty;
		UIopponent.Text = string.Empty;
		
		UIstance.SetToggleState("Regular");
		UImessage.SetToggleState("Disabled");
		UIbalance.renderer.enabled = false;
		UIknob.renderer.enabled = false;
		UImessage.renderer.enabled = false;
		
		color_timer = UItime.color;

		trick_count = 0;
		trick_repeat = 0;
		msgTimer = 0f;
		isCount = false;
		knobStep = 0.001f;
		knobSpeed = 0f;

	}
	
	/// <summary>
	/// Resets only the stance, message and balance visuals; scores are untouched.
	/// </summary>
	public void StartGame(){
		UIstance.SetToggleState("Regular");
		UImessage.SetToggleState("Disabled");
		UIbalance.renderer.enabled = false;
		UIknob.renderer.enabled = false;
		UImessage.renderer.enabled = false;
	}
	
	/// <summary>
	/// The knob moves only while the game is unpaused and grinding or balancing. Score rolling runs
	/// even while paused.
	/// </summary>
	void Update () {
		if (!gScript.gPause){
			if (gScript.isGrind || gScript.isBalance){
				balance_skater();
			}else{
				// Recentering matters because balance_skater gives the knob its random first push
				// only when x is exactly 0.
				UIknob.position = new Vector3(0,UIknob.position.y,UIknob.position.z);
			}
		}

		check_for_rolling();
	}
	
	void LateUpdate () {

	}

	public void display_opponent (string text){
		UIopponent.Text = "OPPONENT: " + text;
	}
	
	/// <summary>
	/// Routes text to one HUD label by key. Unknown keys are ignored.
	/// </summary>
	public void display_text (string tempString, string whichUI){
		switch(whichUI){
		case "newtrick":
			UItrick_new.Text = tempString;
			break;
		case "prevtrick":
			UItrick_prev.Text = tempString;
			break;
		case "time":
			UItime.color = color_timer;
			UItime.Text = tempString;
			break;
		case "score_current":
			UIscore_current.Text = tempString;
			break;
		case "score_total":
			UIscore_total.Text = tempString;
			break;
		case "multiplier":
			UIbonus.Text = tempString;
			break;
		}
	}
	
	public int get_total_score(){
		return gTotalScore;
	}

	/// <summary>
	/// Unknown button names are ignored. "balance_hide" also hides the message, stops knob
	/// acceleration and resets the priority so the next message can show.
	/// </summary>
	public void toggle_button_state(string whichButton, string whatState){
		switch (whichButton){
		case "stance":
			UIstance.SetToggleState(whatState);
			break;
		case "message_show":
			isMessageShowing = true;
			UImessage.SetToggleState(whatState);
			UImessage2.renderer.enabled = true;
			break;
		case "balance_show":
			wasShowingBalance = true;
			UIbalance.renderer.enabled = true;
			UIknob.renderer.enabled = true;
			break;
		case "message_hide":
			isMessageShowing = false;
			UImessage.SetToggleState(whatState);
			UImessage2.renderer.enabled = false;
			break;
		case "balance_hide":
			toggle_button_state("message_hide", "Disabled");
			UIbalance.renderer.enabled = false;
			UIknob.renderer.enabled = false;
			knobSpeed = 0;
			msgPriority = UIMSGPriority.P1;
			break;
		}
	}

	/// <summary>
	/// Counts consecutive identical raw trick codes; any different code resets the count to 0.
	/// </summary>
	private void check_trick_repeat(string trickName)
	{
		if (trickName == prevTrick){
			repeatCount++;
		} else {
			repeatCount = 0;
		}
		
		prevTrick = trickName;
	}
	
	public bool is_repeating_trick()
	{
		return (repeatCount >= repeatLimit);
	}
	
	/// <summary>
	/// Adds one trick to the combo. The multiplier call inside a case recomputes the score before
	/// this trick's points are added, and the final compute_trick_total includes both. An
	/// unrecognised code adds 0 points and keeps the previous gCurrentTrick. Example: the first
	/// trick "trick1" with no spin scores 25 × 1.0 with a 3.5 multiplier, so the current score is
	/// 87 before speed scaling.
	/// </summary>
	public void compute_base_score(string trickExecuted)
	{
	
		trick_landed = false;
		wasShowingBalance = false;
		
		check_trick_repeat (trickExecuted);
		
		int tempPoints = 0;
		switch (trickExecuted){
		case "trick1U":
			tempPoints = 25;
			gCurrentTrick = "ROCKET AIR";
			increase_multiplier(3.5f);
			break;
		case "trick1D":
			tempPoints = 25;
			gCurrentTrick = "JAPAN";
			increase_multiplier(3.5f);
			break;
		case "trick1L":
			tempPoints = 25;
			gCurrentTrick = "JUDO";
			increase_multiplier(3.5f);
			break;
		case "trick1R":
			tempPoints = 25;
			gCurrentTrick = "STALEFISH";
			increase_multiplier(3.5f);
			break;
		case "trick1":
			tempPoints = 25;
			gCurrentTrick = "METHOD";
			increase_multiplier(3.5f);
			break;
		case "trick1GU":
			tempPoints = 20;
			gCurrentTrick = "AIRWALK";
			break;
		case "trick1GD":
			tempPoints = 20;
			gCurrentTrick = "BENIHANA";
			break;
		case "trick1GL":
			tempPoints = 20;
			gCurrentTrick = "NO COMPLY";
			break;
		case "trick1GR":
			tempPoints = 20;
			gCurrentTrick = "HAND-FLIP";
			break;
		case "trick1G":
			tempPoints = 15;
			gCurrentTrick = "BONELESS";
			break;
		case "trick2U":
			tempPoints = 20;
			gCurrentTrick = "NOSE GRIND";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trick2D":
			tempPoints = 20;
			gCurrentTrick = "5-0 GRIND";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trick2L":
			tempPoints = 20;
			gCurrentTrick = "NOSE SLIDE";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trick2R":
			tempPoints = 20;
			gCurrentTrick = "TAIL SLIDE";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trick2":
			tempPoints = 20;
			gCurrentTrick = "50/50";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trick3U":
			tempPoints = 30;
			gCurrentTrick = "NOLLIE KICKFLIP";
			break;
		case "trick3D":
			tempPoints = 25;
			gCurrentTrick = "IMPOSSIBLE";
			break;
		case "trick3L":
			tempPoints = 25;
			gCurrentTrick = "HEELFLIP";
			break;
		case "trick3R":
			tempPoints = 30;
			gCurrentTrick = "NOLLIE HEELFLIP";
			break;
		case "trick3":
			tempPoints = 25;
			gCurrentTrick = "KICKFLIP";
			break;
		case "trick4U":
			tempPoints = 20;
			gCurrentTrick = "NOLLIE";
			break;
		case "trick4D":
			tempPoints = 5;
			gCurrentTrick = "OLLIE";
			break;
		case "trick4L":
			tempPoints = 10;
			gCurrentTrick = "SHOVE-IT BS";
			break;
		case "trick4R":
			tempPoints = 10;
			gCurrentTrick = "SHOVE-IT FS";
			break;
		case "ollie":
			tempPoints = 5;
			gCurrentTrick = "OLLIE";
			break;
		case "trickBU":
			tempPoints = 20;
			gCurrentTrick = "NOSE MANUAL";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trickBD":
			tempPoints = 20;
			gCurrentTrick = "MANUAL";
			increase_multiplier(2.0f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trickBL":
			tempPoints = 20;
			gCurrentTrick = "HAND PLANT";
			increase_multiplier(2.0f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		case "trickBR":
			tempPoints = 20;
			gCurrentTrick = "EGG PLANT";
			increase_multiplier(1.5f);
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
			break;
		}
		
		trick_count++;
		// From the second trick on, the previous trick's string moves to the previous-trick label.
		if (trick_count > 1) {
			gLastTrick = gTrickString;
			display_text(gTrickString, "prevtrick");
		}
		// Taken before format_string overwrites gTrickString, so it holds the previous trick's
		// string.
		gLastTrickString = gTrickString;
		float trick_repeat_times = 1f;
		
		format_string(gCurrentTrick, "newtrick");
		
		//check to see if this trick has already been done
		bool isRepeating = false;
		
		// Each match raises the penalty by one on top of its current level, capped at 4. Example:
		// a level of 0 and two matches gives 2, which means half points.
		for (int i = 0; i < trickPoolIndex; i++){
			if (trickPool[i] == gTrickString){ //match
				isRepeating = true;
				trick_repeat = Mathf.Min(trick_repeat + 1, 4); //reduces score
			}
		}	
		
		//if its not repeating, then the combo has increased.. we check if it's the same trick
		//then it's the same as before, we add more decrease
		if (!isRepeating && gLastTrickString == gTrickString) {
			trick_repeat = Mathf.Min(trick_repeat + 1, 4);
		}else if ( !isRepeating){
			trick_repeat = 0;
		}
		
		print("trick_repeat-> "+trick_repeat);

		switch (trick_repeat){
		case 0:
			trick_repeat_times = 1.0f;
			break;
		case 1:
			trick_repeat_times = 0.75f;
			break;
		case 2:
			trick_repeat_times = 0.5f;
			break;
		case 3:
			trick_repeat_times = 0.25f;
			break;
		case 4:
			trick_repeat_times = 0f;
			break;
		}
		float tempScore = tempPoints * trick_repeat_times;
		// The float sum is truncated. Example: 20 base plus 12.5 stores 32.
		gBaseScore = (int)Mathf.Min(gBaseScore + tempScore, 999999);

		//insert trick into pool
		trickPool[trickPoolIndex] = gTrickString;
		// The index advances after the write; after a wrap, older slots at or above the index are
		// no longer scanned.
		trickPoolIndex=(trickPoolIndex+1)%CONST.REPEAT_POOL_SIZE;
		
		compute_trick_total("current");
	}
	
	/// <summary>
	/// Clears the new-trick label and moves gTrickString to the previous-trick label. Any pending
	/// hide_trcik is replaced, so only the latest call's 3-second clear runs.
	/// </summary>
	private void swap_trick(){
		display_text(string.Empty, "newtrick");
		display_text(gTrickString, "prevtrick");
		
		CancelInvoke ("hide_trcik");
		Invoke ("hide_trcik", 3f);
	}
	
	/// <summary>
	/// Invoke calls this by its string name, so a rename must also change those strings.
	/// </summary>
	private void hide_trcik(){
		display_text(string.Empty, "newtrick");
		display_text(string.Empty, "prevtrick");
	}
	
	/// <summary>
	/// Clearing gTrickString also blanks gLastTrickString for the next trick, so no back-to-back
	/// penalty applies after this fires.
	/// </summary>
	private void hide_prev_trcik(){
		gTrickString = string.Empty;
		display_text(string.Empty, "prevtrick");
	}
	
	/// <summary>
	/// Spin counts 1 to 6 map to 180 times the count; any other count gives no prefix. With no
	/// prefix but a trick name, the result starts with a space, e.g. " METHOD", and that exact
	/// string is what the repeat pool compares.
	/// </summary>
	public void format_string (string whatString, string whichUI){
		string UIstring = string.Empty;
		string spinString = string.Empty;
		switch (gScript.spinCount){
		case 1:
			spinString = "180";
			break;
		case 2:
			spinString = "360";
			break;
		case 3:
			spinString = "540";
			break;
		case 4:
			spinString = "720";
			break;
		case 5:
			spinString = "900";
			break;
		case 6:
			spinString = "1080";
			break;
		}
		
		switch (whichUI){
		case "newtrick":
			if (gCurrentTrick != "none"){
				UIstring = spinString + " " + gCurrentTrick;
			}else if (gScript.spinCount > 0){
				UIstring = spinString + " AIR";
			}else{
				UIstring = string.Empty;
			}
			gTrickString = UIstring;
			display_text(UIstring, "newtrick");
			break;
		case "prevtrick":
			break;
		case "currentscore":
			// Zero-pads to five digits, e.g. "87" becomes "00087". Any other length shows an empty
			// label.
			switch(whatString.Length){
			case 5:
				UIstring = whatString;
				break;
			case 4:
				UIstring = "0" + whatString;
				break;
			case 3:
				UIstring = "00" + whatString;
				break;
			case 2:
				UIstring = "000" + whatString;
				break;
			case 1:
				UIstring = "0000" + whatString;
				break;
			}
			display_text(UIstring, "score_current");
			break;
		case "totalscore":
			// Zero-pads to six digits. Lengths outside 1 to 6 show an empty label.
			switch(whatString.Length){
			case 6:
				UIstring = whatString;
				break;
			case 5:
				UIstring = "0" + whatString;
				break;
			case 4:
				UIstring = "00" + whatString;
				break;
			case 3:
				UIstring = "000" + whatString;
				break;
			case 2:
				UIstring = "0000" + whatString;
				break;
			case 1:
				UIstring = "00000" + whatString;
				break;
			}
			display_text(UIstring, "score_total");
			break;
		}
	}
	
	/// <summary>
	/// "current" recomputes the combo score, "total" banks it and starts the roll animation, and
	/// "reset" throws it away.
	/// </summary>
	private void compute_trick_total(string whichScore){
		float scoreSpeed, scoreFactor;
		switch (whichScore){
		case "current":
			if (gBaseMultiplier <= 0){
				gTempScore = gBaseScore;
			}else{
				// With a multiplier running but no named trick, each recompute adds 2 base points
				// and counts one more trick.
				if(gCurrentTrick == "none"){
					gBaseScore = gBaseScore+2;
					trick_count = trick_count + 1;
				}
				
				gTempScore = (int)Mathf.Min( (gBaseScore*gBaseMultiplier) ,99999f);
			}
			
			// Names containing PLANT (HAND PLANT, EGG PLANT) skip speed scaling.
			if(gCurrentTrick.IndexOf("PLANT") > -1)
			{
				//no speed factor for plants
			}
			else
			{
				// mySpeed is mapped into the scoring-speed range. That value, forced to 1 once it
				// reaches the maximum, is the interpolation factor for the score multiplier;
				// Mathf.Lerp clamps factors to 0..1.
				scoreSpeed = Mathf.Lerp( CONST.SCORING_SPEED_MIN, CONST.SCORING_SPEED_MAX, gScript.mySpeed);
				scoreFactor = Mathf.Lerp( CONST.SPEED_SCORE_MIN, CONST.SPEED_SCORE_MAX, (scoreSpeed >= CONST.SCORING_SPEED_MAX ? 1 : scoreSpeed) );
							
				gTempScore = (int)(gTempScore * scoreFactor);
				print("current -> scoreFactor-> " + scoreFactor + " gCurrentTrick-> " + gCurrentTrick);
			}
			
			format_string(gTempScore.ToString(), "currentscore");
			break;
		case "total":
			// Example: total 100 and combo 50 give gTotalScore 150, cTotal 100 and cCurrent 50.
			// The labels then roll for 50 frames.
			if (gTempScore > 0){
				gTotalScore = Mathf.Min(gTotalScore + gTempScore, 999999);
				// If an earlier roll is still running, the total label first jumps to the total
				// before this add.
				if (cCurrent > 0){
					int tempTotal = gTotalScore - gTempScore;
					format_string(tempTotal.ToString(), "totalscore");
				}
				format_string(gTempScore.ToString(), "currentscore");
				
				cCurrent = gTempScore;
				cTotal = gTotalScore - gTempScore;
				
				isOkToRoll = true;
				gTempScore = 0;
				trick_count = 0;
				
				gCurrentTrick = "none";
				gBaseScore = 0;
				gBaseMultiplier = 0;
				
				// Career mode only, once per level: queues achievement messages and records the
				// unlock.
				if (gTotalScore >= PLAYER_CONST.MIN_ACHI_SCORE && CONST.GAME_MODE == GameMode.Career
				    && !currentProfile.HasAchievedByLevel(UnlockKey.Achievement_MinScore, currentProfile.LevelIndex)) {
					add_to_msgQ(new MSGPack("minScore", UIMSGPriority.P8, string.Empty));
					add_to_msgQ(new MSGPack("Achievement", UIMSGPriority.P7, string.Empty));
					
					int result = currentProfile.UnlockAchievement(UnlockKey.Achievement_MinScore);
					if(result == 4){
						add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P6, string.Empty));
						currentProfile.UnlockLevel(currentProfile.LevelIndex + 1, false);
					}
				}
				
				SkatingScore.TOTAL_SCORE = gTotalScore;
			}else{
				gTempScore = 0;
				trick_count = 0;
				
				gCurrentTrick = "none";
				gBaseScore = 0;
				gBaseMultiplier = 0;
			}
			
			// The finished trick moves to the previous-trick label, and hide_prev_trcik clears it
			// after 3 seconds.
			display_text(string.Empty, "newtrick");
			display_text(gTrickString, "prevtrick");
			
			CancelInvoke("hide_prev_trcik");
			Invoke("hide_prev_trcik", 3f);
			
			// The next combo's repeat scan starts empty. Old strings stay in the array but are not
			// read until overwritten.
			trickPoolIndex = 0;
			print("trickPoolIndex->" + trickPoolIndex);
			
			break;
		case "reset":
			gCurrentTrick = "none";
			gBaseScore = 0;
			gBaseMultiplier = 0;
			gTempScore = 0;
			trick_count = 0;
			cCurrent = 0;
			// Setting cTotal to the total stops any roll in progress, and both labels update at
			// once.
			cTotal = gTotalScore;
			format_string(gTempScore.ToString(), "currentscore");
			format_string(gTotalScore.ToString(), "totalscore");
			break;
		}
	}
	
	/// <summary>
	/// Resolves the combo on landing ("perfect"), on a bail ("fail") or on an abort ("reset"). All
	/// three set trick_landed.
	/// </summary>
	public void check_tricklist (string whatState){
		int comboScore;
		switch (whatState){
		case "perfect":
			// Recomputed without the 99999 cap. With no multiplier this is 0, so the combo
			// messages need one.
			comboScore = (int)(gBaseMultiplier * gBaseScore);
			
			if(gCurrentTrick.IndexOf("PLANT") > -1)
			{
				//no speed factor for plants
			}
			else
			{
				float scoreSpeed = Mathf.Lerp( CONST.SCORING_SPEED_MIN, CONST.SCORING_SPEED_MAX, gScript.mySpeed);
				float scoreFactor = Mathf.Lerp( CONST.SPEED_SCORE_MIN, CONST.SPEED_SCORE_MAX, (scoreSpeed >= CONST.SCORING_SPEED_MAX ? 1 : scoreSpeed) );
				
				comboScore = (int)(comboScore * scoreFactor);
				print("perfect->scoreFactor-> " + scoreFactor + " gCurrentTrick->" + gCurrentTrick);
			}
			
			// Combo tier is chosen by trick_count, checking the monster threshold before mega.
			if (trick_count > 1 && comboScore > 0) {
				string dispString = string.Empty;
				
				if (comboScore > 0){
					dispString = comboScore.ToString() + " PTS";
					
					if(trick_count >= CONST.MONSTER_COMBO_BASE_MULTI)
					{
						add_to_msgQ(new MSGPack("MonsterCombo", UIMSGPriority.P2, dispString));
					}
					else if(trick_count >= CONST.MEGA_COMBO_BASE_MULTI)
					{
						add_to_msgQ(new MSGPack("MegaCombo", UIMSGPriority.P2, dispString));
					}
					else
					{
						add_to_msgQ(new MSGPack("Combo", UIMSGPriority.P2, dispString));
					}
					isCount=true;
					msgTimer = MSG_TIME_UP;
				}
				
				trick_landed = true;
				SkatingScore.TRICK_LANDED++;

				SkatingVoiceOverHandler.Instance.PlayComboSFX();
			}else if(trick_count > 0){
				
				bool praiseShown = false;
				// Sick is checked before Awesome.
				if (gTempScore >= CONST.MIN_SICK_SCORE && !lastInfoMsg.Contains("Sick"))
				{
					praiseShown = true;
					lastInfoMsg = "Sick";
					add_to_msgQ(new MSGPack("Sick", UIMSGPriority.P1, string.Empty));
					
					SkatingVoiceOverHandler.Instance.PlayTrickSFX();
				}
				else if (gTempScore >= CONST.MIN_AWESOME_SCORE && !lastInfoMsg.Contains("Awesome"))
				{
					praiseShown = true;
					lastInfoMsg = "Awesome";
					add_to_msgQ(new MSGPack("Awesome", UIMSGPriority.P1, string.Empty));
					
					SkatingVoiceOverHandler.Instance.PlayTrickSFX();
				}
				
				if(praiseShown)
				{
					isCount=true;
					msgTimer = MSG_TIME_UP;
				}
				
				trick_landed = true;
				SkatingScore.TRICK_LANDED++;
				
				//do not play the repeat sfx if we already play other sfx
				if(is_repeating_trick() && !praiseShown)
				{
					SkatingVoiceOverHandler.Instance.PlaySameTrickSFX();	
				}
				
			}
			
			// Must come before compute_trick_total("total"), which zeroes gTempScore.
			if ( gTempScore > SkatingScore.BEST_COMBO )
			{
				SkatingScore.BEST_COMBO = gTempScore;
			}
			
			
			if (gTempScore >= PLAYER_CONST.MIN_COMBO_ACHI_SCORE && CONST.GAME_MODE == GameMode.Career &&
			    !currentProfile.HasAchievedByLevel(UnlockKey.Achievement_MinCombo, currentProfile.LevelIndex))
			{
				add_to_msgQ(new MSGPack("minCombo", UIMSGPriority.P8, string.Empty));
				add_to_msgQ(new MSGPack("Achievement", UIMSGPriority.P7, string.Empty));
				
				int result = currentProfile.UnlockAchievement(UnlockKey.Achievement_MinCombo);
				if(result == 4){
					add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P6, string.Empty));
					currentProfile.UnlockLevel(currentProfile.LevelIndex + 1, false);
				}
			}
			
			compute_trick_total("total");
			break;
		case "fail":
			// With tricks in progress, the bail is counted and any lost points are announced; with
			// none, the labels are just cleared.
			if (trick_count > 0){
				
				SkatingScore.TRICK_BAILED++;
				
				if(gTempScore > 0)
				{
					string dispMsg = gTempScore.ToString() + " PTS";
					add_to_msgQ(new MSGPack("PointsLost", UIMSGPriority.P4, dispMsg));
				}
			}else{
				toggle_button_state("message_hide", "Disabled");
				display_text(string.Empty, "newtrick");
				display_text(string.Empty, "prevtrick");
				display_text(string.Empty, "multiplier");
				CancelInvoke("hide_trcik");
				CancelInvoke("swap_trick");
			}
			
			compute_trick_total("reset");
			isCount=true;
			msgTimer = MSG_TIME_UP;
			
			trick_landed = true;
			break;
		case "reset":
			toggle_button_state("message_hide", "Disabled");
			//when it's too short
			display_text(string.Empty, "multiplier");
			display_text(string.Empty, "newtrick");
			display_text(string.Empty, "prevtrick");
			display_text(string.Empty, "multiplier");
			CancelInvoke("hide_trcik");
			CancelInvoke("swap_trick");
			compute_trick_total("reset");
			isCount=true;
			msgTimer = MSG_TIME_UP;
			
			trick_landed = true;
			break;
		}
	}

	/// <summary>
	/// Recomputes at once, so the HUD shows the new multiplier before the trick's points are added.
	/// </summary>
	public void increase_multiplier(float amount){
		gBaseMultiplier = gBaseMultiplier + amount;
		compute_trick_total("current");
	}
	
	public void add_to_msgQ(MSGPack msgPack){
		// Balance always shows, whatever the current priority. Its hide timer is cancelled, so it
		// stays up until hidden. Other messages auto-hide after MSG_TIME_UP. Lower-priority
		// messages are queued if at least P4 and dropped otherwise; priorities compare by enum
		// order.
		if (msgPack.priority >= msgPriority || msgPack.msg == "Balance" ){
			CancelInvoke("hide_text");
			Invoke("hide_text", MSG_TIME_UP);
			
			if (msgPack.msg == "Balance"){
				CancelInvoke("hide_text");
				toggle_button_state("balance_show", "Balance");
			}
			
			msgPriority = msgPack.priority;
			toggle_button_state("message_show", msgPack.msg);
			// The message's text, such as "150 PTS", shares the multiplier label.
			display_text(msgPack.dispText, "multiplier");
			
			if(is_that_task_msg(msgPack.msg))
			{
				SkatingVoiceOverHandler.Instance.PlayAchievementSFX();
			}
		}else if(msgPack.priority >= UIMSGPriority.P4){
			RRDebug.Log("Adding MesgQ: " + msgPack.msg);
			
			msgQ.Add(msgPack);
		}
	}
	
	/// <summary>
	/// These message names also play the achievement sound.
	/// </summary>
	bool is_that_task_msg(string msg)
	{
		return ((msg == "foundAllHidden") || (msg == "secretArea") ||  (msg == "trickGoal") || (msg == "minScore") || (msg == "minCombo"));
	}
	
	/// <summary>
	/// Runs by name through Invoke. It drops the priority to P1, so the dequeued message re-sent
	/// through add_to_msgQ always shows. Each re-send schedules the next hide, so the queue drains
	/// one message per MSG_TIME_UP.
	/// </summary>
	private void hide_text(){
		isOkToRoll = true;
		msgPriority = UIMSGPriority.P1;
		display_text (string.Empty, "multiplier");
		toggle_button_state("message_hide", "Disabled");

		if (msgQ.Count > 0){
			MSGPack msgPack = (MSGPack)msgQ[0];
			
			if(msgPack.priority > UIMSGPriority.P2)
			{
				msgQ.RemoveAt(0);
				add_to_msgQ(msgPack);
				RRDebug.Log("Showing MesgQ: " + msgPack.msg + " QLen: " + msgQ.Count);
			}
			else
			{
				//we don't wanna flood popup massage so that the too many messages will go
				//stale in the queue
				check_for_balance();
			}
		}else{
			check_for_balance();
		}
	}
	
	/// <summary>
	/// Moves one point per frame, so roll duration depends on frame rate and score size.
	/// </summary>
	private void check_for_rolling(){
		if(!isOkToRoll) {
		}else {
			if (cCurrent > 0){
				//if we are just rolling up the current score
				cCurrent = Mathf.Max(cCurrent - 1, 0);
				format_string(cCurrent.ToString(), "currentscore");
				
			}
			
			if (cTotal < gTotalScore){
				//if we are moving the current score from total
				cTotal = Mathf.Min(cTotal + 1, gTotalScore);
				format_string(cTotal.ToString(), "totalscore");
			}
		}
	}
	
	/// <summary>
	/// Brings the balance prompt back after another message if the skater is still grinding or
	/// balancing.
	/// </summary>
	private void check_for_balance(){
		
		if (gScript.isGrind || gScript.isBalance){
			add_to_msgQ(new MSGPack("Balance", UIMSGPriority.P3, string.Empty));
		}
	}
	
	private void balance_skater(){
		// knobSpeed × profile balance × frame time is the interpolation factor. With knobSpeed at
		// 0, as set by Init and "balance_hide", the speed stays at MIN_BALANCE_SPEED.
		float balance_speed = Mathf.Lerp(CONST.MIN_BALANCE_SPEED, CONST.MAX_BALANCE_SPEED, knobSpeed * userProfileBalance * Time.deltaTime);
		knobStep = balance_speed;
		
		// Tilt is the default input. A connected controller's buttons or axis, or the Xperia
		// keypad arrows, override it.
		Vector3 axis = Input.acceleration;
		
		
		
		if (PowerVInput.CONNECTED){
			if (PowerVInput.GetKey(PowerVKeyCode.BtnLeft)){
				axis = new Vector3(-1,0,0);
			}else if (PowerVInput.GetKey(PowerVKeyCode.BtnRight)){
				axis = new Vector3(1,0,0);
			}else if (PowerVInput.IS_MOGA_PRO) {
				axis = new Vector3(-PowerVInput.PRO_AXIS_X, 0, 0);
			}
		}else if (RRXperiaController.KeypadVisible){ // Xperia Play
			if (Input.GetKey(KeyCode.LeftArrow)){
				axis = new Vector3(-1,0,0);
			}else if (Input.GetKey(KeyCode.RightArrow)){
				axis = new Vector3(1,0,0);
			}
		}
		
		// Zero input counts as right.
		if (axis.x < 0){
			knobDir = "left";
		}else{
			knobDir = "right";
		}
		// Gives integers -5 to 4, so a centred knob is pushed right 4 times in 10 and left 6 times
		// in 10.
		int rand = UnityEngine.Random.Range(-5,5);
		if (gScript.isGrind || gScript.isBalance){
			if (UIknob.position.x == 0){
				if (rand > 0){
					UIknob.position = new Vector3(UIknob.position.x + knobStep, UIknob.position.y, UIknob.position.z);
					knobDir = "right";
				}else{
					UIknob.position = new Vector3(UIknob.position.x - knobStep, UIknob.position.y, UIknob.position.z);
					knobDir = "left";
				}
			}
			
			// Inside ±4.3 the knob keeps moving in knobDir. Past it, the grind or balance is
			// released and the combo fails.
			if (Mathf.Abs(UIknob.position.x) < 4.3){
				switch(knobDir){
				case "left":
					UIknob.position = new Vector3(UIknob.position.x - knobStep, UIknob.position.y, UIknob.position.z);
					break;
				case "right":
					UIknob.position = new Vector3(UIknob.position.x + knobStep, UIknob.position.y, UIknob.position.z);
					break;
				}
			}else{
				if (gScript.isBalance){
					gScript.release_balance_grind("balance", 1);
					check_tricklist("fail");
				}else if(gScript.isGrind){
					gScript.release_balance_grind("grind", 1);
					check_tricklist("fail");
				}
			}
		}
	}
	
	/// <summary>
	/// Stops rolling and shows the final total at once.
	/// </summary>
	public void end_game(){
		isOkToRoll = false;
		format_string("0", "currentscore");
		format_string(gTotalScore.ToString(), "totalscore");
	}
	
	/// <summary>
	/// Clears scores, labels and visuals. The trick pool index and repeat counters keep their
	/// values.
	/// </summary>
	public void restart_game(){
		gTotalScore = 0;
		gTempScore = 0;
		gBaseScore = 0;
		gBaseMultiplier = 0;
		gCurrentTrick = "none";
		gLastTrick = "none";
		gTrickString = string.Empty;
		
		UIscore_total.Text = "000000";
		UIscore_current.Text = "00000";
		UItrick_new.Text = string.Empty;
		UItrick_prev.Text = string.Empty;
		UItime.Text = "00:00";
		UIbonus.Text = string.Empty;
		
		UIstance.SetToggleState("Regular");
		UImessage.SetToggleState("Disabled");
		UIbalance.renderer.enabled = false;
		UIknob.renderer.enabled = false;
		UImessage.renderer.enabled = false;

		color_timer = UItime.color;
		
		trick_count = 0;
		msgTimer = 0f;
		isCount = false;
		knobStep = 0.001f;
	}
}
