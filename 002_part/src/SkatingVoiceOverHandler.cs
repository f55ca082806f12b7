/*
 * Plays commentator voice-over clips for skating events and shop screens, loaded by name from
 * Resources/Audio/voice_overs. Most event methods share one isPlaying lock: they set it, play a
 * one-shot clip and schedule ReleaseLock for the clip's length. Bail, trick and inactivity lines
 * are further throttled by counters and skip a random pick that repeats the previous one, while
 * combo and achievement lines cycle in order. Achievement and unlock requests that arrive while
 * locked are queued by method name and replayed one at a time from ReleaseLock.
 */
using UnityEngine;
using System.Collections;

public class SkatingVoiceOverHandler : MonoBehaviour {
	
	/// <summary>
	/// Lock shared by the event methods; cleared only by ReleaseLock.
	/// </summary>
	private bool isPlaying;
	static public SkatingVoiceOverHandler Instance = null;
	/// <summary>
	/// FIFO queue of method names that ReleaseLock replays through SendMessage; only
	/// PlayAchievementSFX and PlayUnlockSFX add to it.
	/// </summary>
	private ArrayList qedSFX = new ArrayList();
	
	/// <summary>
	/// Start at their thresholds so the first call of each kind may play at once.
	/// </summary>
	private int bailFXCount = CONST.BAIL_FX_COUNT;
	private int trickFXCount = CONST.TRICK_FX_COUNT;
	private int inactiveFXCount = CONST.INACTIVE_FX_COUNT;

	/// <summary>
	/// Written only by the two board methods; nothing here reads it back.
	/// </summary>
	private bool isVOMuted = true;
	
	/// <summary>
	/// -1 matches no array index, so the first random pick is never rejected as a repeat.
	/// </summary>
	private int lastBailIndex = -1; 
	private int lastTrickIndex = -1;
	private int lastSameTrickIndex = -1;
	private int lastInactiveIndex = -1;
	/// <summary>
	/// Combo and achievement indices advance by one before use, so -1 makes the first clip index 0.
	/// </summary>
	private int lastComboIndex = -1;
	private int lastAchievIndex = -1;
	private int boardLastIndex = 0;
	
	private static string[] BAILLING_SFX = {
		"skating_bailing_ahmannnn",
		"skating_bailing_arwwwgh",
		"skating_bailing_atleastyourarehavingfun",
		"skating_bailing_awwww",
		"skating_bailing_awwww_low",
		"skating_bailing_comeon",
		"skating_bailing_errrrr",
		"skating_bailing_feelitdontthink",
		"skating_bailing_ifeelbadforyou",
		"skating_bailing_keepongoing",
		"skating_bailing_atleastyourarehavingfun",
		"skating_bailing_laughing",
		"skating_bailing_laughing_loud",
		"skating_bailing_nevergiveup",
		"skating_bailing_atleastyourarehavingfun",
		"skating_bailing_obstaclearetheretobeconquered",
		"skating_bailing_sonofa",
		"skating_bailing_whatthef",
		"skating_bailing_whatwasthat",
		"skating_bailing_youcandobetter",
		"skating_bailing_youneedtopracticethatone",
		"skating_bailing_youvegottobekiddingme"
	};
	
	private static string[] COMBO_SFX = {
		"skating_combo_youareonaroll",
		"general_goodjob",
		"general_thatswhatiamtalkingabout",
	};
	
	private static string[] NO_ACTIVITY_SFX = {
		"skating_notrick_dontactlikearobotdosomething",
		"skating_random_keepyourfocus"
	};
	
	private static string[] LANDING_SFX = {
		"skating_trick_canyoudothatagain",
		"skating_trick_damnnn",
		"skating_trick_goodone",
		"skating_trick_howdidyoudothat",
		"skating_trick_howthehelldidyoulandedthatone",
		"skating_trick_icallthatluck",
		"skating_trick_incredible",
		"skating_trick_leavemesomebones",
		"skating_trick_narly",
		"skating_trick_nice",
		"skating_trick_rideon",
		"skating_trick_sick",
		"skating_trick_sweet",
		"skating_trick_thatshowiroll",
		"skating_trick_thatwasafluke",
		"skating_trick_thatwasrad",
		"skating_trick_thisistherealdeal",
		"skating_trick_unbelievable",
		"skating_trick_waytogoman",
		"skating_trick_wow",
		"skating_trick_yeahmanyourockedit",
		"skating_trick_yeahthatshowidoit",
		"skating_trick_youaremakingyourway",
	};
	
	private static string[] SAME_TRICK_SFX = {
		"skating_trickrepeating_comeonbecreative",
		"skating_trickrepeating_expressyourself"			
	};
	
	private static string[] ACCOMPLISHMENT_SFX = {
		"general_goodjob",
		"general_thatswhatiamtalkingabout",
		"general_youcandothis"
	};
	
	private static string[] CHAR_SELECTION_CONFIRM = {
		"skateshop_pressingplay_enoughtalkingshowmewhatyougot"
	};
	
	private static string[] BOARD_SELECTION_SFX = 
	{
		"selection_ohyeahgottalovethestyle",
		"selection_thatsaniceone"
	};
	
	private static string[] BOARD_SELECTION_CONFIRM = {
		"selection_rockinandrollin"
	};
	
	private static string[] UNLOCKABLE_SFX = {
		"unlock_congratsyouhaveunlockedanewitem"	
	};
	
	/// <summary>
	/// Keeps the first instance as Instance; later instances leave it unchanged.
	/// </summary>
	private void Awake()
	{
		if(Instance == null)
		{
			Instance = this;
		}
	}
	
	/// <summary>
	/// After a play the counter resets to 0, and each later call, locked or not, adds one until it
	/// reaches the threshold. With a threshold of 2: play, skip (1), skip (2), then the next call
	/// may play. Trick and inactivity lines work the same way.
	/// </summary>
	public void PlayBailingSFX() {
		RRDebug.Log("PlayBailingSFX : " + isPlaying + " Count: " + bailFXCount);
		if(!isPlaying && bailFXCount >= CONST.BAIL_FX_COUNT) {
			isPlaying = true;
			
			// Reseeding with the frame count makes the pick depend only on the frame, so two calls
			// in the same frame draw the same index.
			Random.seed = Time.frameCount;
			int nSkip = Random.Range(0, BAILLING_SFX.Length);			
			// A repeat of the last pick plays nothing, frees the lock and restores the counter to
			// the threshold so the very next call tries again.
			if(lastBailIndex == nSkip) {
				isPlaying = false;
				bailFXCount = CONST.BAIL_FX_COUNT;
				return;
			}
			// The clip must load, since its length is read directly to time ReleaseLock.
			AudioClip clip = GetClip(BAILLING_SFX[nSkip]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			// ReleaseLock runs after the clip's length in seconds, freeing the lock and starting
			// any queued line.
			Invoke("ReleaseLock", time);
			
			lastBailIndex = nSkip;
			bailFXCount = 0;
		}
		else {
			bailFXCount++;	
		}
	}
	
	public void PlayTrickSFX() {
		RRDebug.Log("PlayTrickSFX : " + isPlaying + " Count: " + trickFXCount);
		if(!isPlaying && trickFXCount >= CONST.TRICK_FX_COUNT) {
			isPlaying = true;
			
			Random.seed = Time.frameCount;
			int nSkip = Random.Range(0, LANDING_SFX.Length);
			if(lastTrickIndex == nSkip) {
				isPlaying = false;
				trickFXCount = CONST.TRICK_FX_COUNT;
				return;
			}
			AudioClip clip = GetClip(LANDING_SFX[nSkip]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time); 
			
			lastTrickIndex = nSkip;
			trickFXCount = 0;
		}
		else {
			trickFXCount++;	
		}
	}
	
	/// <summary>
	/// No counter here, so any unlocked call may play; with two clips and repeat picks dropped,
	/// successive plays alternate between them.
	/// </summary>
	public void PlaySameTrickSFX() {
		RRDebug.Log("PlaySameTrickSFX : " + isPlaying);
		if(!isPlaying) {
			isPlaying = true;
			
			Random.seed = Time.frameCount;
			int nSkip = Random.Range(0, SAME_TRICK_SFX.Length);
			if(lastSameTrickIndex == nSkip) {
				isPlaying = false;
				return;
			}
			AudioClip clip = GetClip(SAME_TRICK_SFX[nSkip]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time); 
			
			lastSameTrickIndex = nSkip;
		}
	}
	
	public void PlayNoActivitySFX() {
		RRDebug.Log("PlayNoActivitySFX : " + isPlaying + " Count: " + inactiveFXCount);
		if(!isPlaying && inactiveFXCount >= CONST.INACTIVE_FX_COUNT) {
			isPlaying = true;
			
			Random.seed = Time.frameCount;
			// With two clips and repeat picks dropped, successive plays alternate between them.
			int nSkip = Random.Range(0, NO_ACTIVITY_SFX.Length);	
			if(lastInactiveIndex == nSkip) {
				isPlaying = false;
				inactiveFXCount = CONST.INACTIVE_FX_COUNT;
				return;
			}
			AudioClip clip = GetClip(NO_ACTIVITY_SFX[nSkip]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time); 
			
			lastInactiveIndex = nSkip;
			inactiveFXCount = 0;
		}
		else {
			inactiveFXCount++;	
		}
	}
	
	/// <summary>
	/// Cycles the three combo clips in order 0, 1, 2, 0; a call while locked is dropped, not
	/// queued.
	/// </summary>
	public void PlayComboSFX() {
		RRDebug.Log("PlayComboSFX : " + isPlaying);
		if(!isPlaying) {
			isPlaying = true;
			
			lastComboIndex = (++lastComboIndex) % COMBO_SFX.Length;
			AudioClip clip = GetClip(COMBO_SFX[lastComboIndex]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time); 
		}
	}
	
	/// <summary>
	/// Cycles its three clips in order like the combo line, but a call while locked is queued for
	/// ReleaseLock to replay.
	/// </summary>
	public void PlayAchievementSFX() {
		if(!isPlaying) {
			isPlaying = true;
			
			lastAchievIndex = (lastAchievIndex + 1) % ACCOMPLISHMENT_SFX.Length;
			AudioClip clip = GetClip(ACCOMPLISHMENT_SFX[lastAchievIndex]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time); 
		}
		else {
			qedSFX.Add("PlayAchievementSFX");	
		}
	}
	
	/// <summary>
	/// Always plays the single unlock clip; queued like achievements when locked.
	/// </summary>
	public void PlayUnlockSFX() 
	{
		if(!isPlaying) {
			isPlaying = true;
			
			AudioClip clip = GetClip(UNLOCKABLE_SFX[0]);
			float time = clip.length;
			audio.PlayOneShot(clip);
			Invoke("ReleaseLock", time);	
		}
		else {
			qedSFX.Add("PlayUnlockSFX");	
		}
	}
	
	/// <summary>
	/// Bypasses the lock and plays with the source's current mute and volume, so it can overlap an
	/// event line.
	/// </summary>
	public void PlayCharConfirmSFX() {
		AudioClip clip = GetClip(CHAR_SELECTION_CONFIRM[0]);
		audio.PlayOneShot(clip);	
	}
	
	public void PlayBoardConfirmSFX() 
	{
		// Setting 1, also the default when no key is stored, unmutes; any other value mutes. This
		// confirm also bypasses the lock.
		int commentSetting = PlayerPrefs.GetInt(CONST.KEY_COMMENTARY, 1);
		isVOMuted = (commentSetting == 1) ? false : true;
		audio.mute = isVOMuted;
		audio.volume = CONST.VO_VOL_FACTOR;
		
		AudioClip clip = GetClip(BOARD_SELECTION_CONFIRM[0]);
		audio.PlayOneShot(clip);	
	}
	
	/// <summary>
	/// Applies the same commentary check, then alternates the two selection clips, starting with
	/// index 0.
	/// </summary>
	public void PlayBoardSelectionSFX() 
	{		
		int commentSetting = PlayerPrefs.GetInt(CONST.KEY_COMMENTARY, 1);
		isVOMuted = (commentSetting == 1) ? false : true;
		audio.mute = isVOMuted;
		audio.volume = CONST.VO_VOL_FACTOR;
		
		int voSkipIndex = boardLastIndex % 2; // To iterate between 0 and n - 1
		AudioClip clip = GetClip(BOARD_SELECTION_SFX[voSkipIndex]);
		audio.PlayOneShot(clip);
		boardLastIndex++;
	}
	
	/// <summary>
	/// Clears the lock before dequeuing, so the replayed method finds it free and plays; that play
	/// schedules the next ReleaseLock, draining the queue one clip at a time.
	/// </summary>
	private void ReleaseLock() {
		isPlaying = false;
		if(qedSFX.Count > 0)
		{
			string callback = (string)qedSFX[0];
			qedSFX.RemoveAt(0);
			// SendMessage calls the named method on every script attached to this GameObject.
			SendMessage(callback);
			RRDebug.Log("Calling from Q: " + callback);
		}
	}
	
	/// <summary>
	/// Yields null when no AudioClip exists at that path, because the as-cast gives null for a
	/// missing or non-clip asset.
	/// </summary>
	private AudioClip GetClip(string clipName) {
		return Resources.Load("Audio/voice_overs/" + clipName) as AudioClip;
	}
}
