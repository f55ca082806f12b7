/*
 * Plays interface sounds and menu music from one object that persists across scenes, using two
 * audio sources: one on the object for short effects and one on a child object for looping music.
 * The first instance to wake becomes the shared instance and later copies destroy themselves, so
 * callers reach it through GetInstance. PlayUIMusic loads the track synchronously from Resources
 * on Android and through a coroutine elsewhere; AdjustUIMusicVolume and StopUIMusic act on that
 * child source afterwards. Effect clips are loaded on first request and cached in fields. Both
 * volumes come from stored player preference levels divided by five.
 */
using UnityEngine;
using System.Collections;

public class UISoundController : MonoBehaviour 
{
	/// <summary>
	/// Cached effect clips, each null until PlaySoundById first loads it from Resources.
	/// </summary>
	AudioClip _clickSound;
	AudioClip _selectSound;
	AudioClip _lockedSound;
	AudioClip _changeSelectionSound;
	AudioClip _popupAppearSound;
	AudioClip _popupCloseSound;
	AudioClip _purchaseSound;
	AudioClip _attribFullSound;
	AudioClip _bonusGiven;
	AudioClip _totalBonus;
	AudioClip _continueSound;
	AudioClip _backSound;
	AudioClip _itemPicked;
	
	/// <summary>
	/// Null until the first Awake runs, so GetInstance returns null before then.
	/// </summary>
	static UISoundController instance = null;
	GameObject uiMusicGO;
	/// <summary>
	/// Request used by loadAudioFileAtPath; disposed once its clip has started playing.
	/// </summary>
	WWW www;
	
	void Awake()
	{
		if( instance == null )
		{
			//ui click sound source
			gameObject.AddComponent("AudioSource");
			
			//ui music source
			uiMusicGO = new GameObject("UIMusic");
			uiMusicGO.transform.parent = transform;
			uiMusicGO.AddComponent("AudioSource");
			
			instance = this;
			// Keeps the object, its cached clips and the music child alive across scene loads.
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			// Any later controller removes its whole object, so only the first instance remains.
			Destroy( gameObject );
		}
	}
	
	public static UISoundController GetInstance()
	{
		return instance;
	}
	
	public void PlayUIMusic()
	{
		string audioFileName = string.Empty;
		// Skips loading when music is already playing, so reopening a menu does not restart the
		// track.
		if( !uiMusicGO.audio.isPlaying )
		{
			switch( Application.platform )
			{
				//PC and other platforms
				default:
					// The default and iPhone cases build a file URL and load asynchronously; the
					// clip is assigned and played only when the coroutine finishes.
					audioFileName = "file://" + Application.dataPath + "/StreamingAssets/music_menu_track.mp3";
					StartCoroutine( loadAudioFileAtPath( audioFileName ) );
					break;
					
				//iPhone
				case RuntimePlatform.IPhonePlayer:
					audioFileName = "file://" + Application.dataPath + "/Raw/music_menu_track.mp3";
					StartCoroutine( loadAudioFileAtPath( audioFileName ) );
					break;
					
				//android
				case RuntimePlatform.Android:
					// The level defaults to 2 when unset; level 2 gives 2 / 5 = 0.4 times
					// MUSIC_VOL_FACTOR.
					int sndLevel = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL, 2);
					uiMusicGO.audio.clip = (AudioClip) Resources.Load("Audio/Music/music_menu_track", typeof(AudioClip));
					uiMusicGO.audio.volume = ((float)sndLevel / 5) * CONST.MUSIC_VOL_FACTOR;
					uiMusicGO.audio.loop = true;
					uiMusicGO.audio.Play();
					break;
			}
		}
		// game state: ui
        CONST.GAME_STATE = GameState.UI;
	}
	
	public IEnumerator loadAudioFileAtPath( string file )
	{
		www = new WWW( file );
		// Waits until the file has been read before building the clip from it.
		yield return www;

		// The level is read after loading, so a change made during the load still applies.
		var sndLevel = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL, 2);
		// false asks for a non-3D clip.
		uiMusicGO.audio.clip = www.GetAudioClip( false );
		uiMusicGO.audio.volume = ((float)sndLevel / 5) * CONST.MUSIC_VOL_FACTOR;
		uiMusicGO.audio.loop = true;
		uiMusicGO.audio.Play();
		www.Dispose();
	}
	
	public void AdjustUIMusicVolume()
	{
		// Does nothing while music is stopped or still loading; the loading paths read the level
		// themselves when they start playback.
		if( uiMusicGO.audio.isPlaying )
		{
			int sndLevel = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL, 2);
			uiMusicGO.audio.volume = ((float)sndLevel / 5) * CONST.MUSIC_VOL_FACTOR;
		}
	}
	
	public void StopUIMusic()
	{
		if( uiMusicGO.audio.isPlaying )
		{
			uiMusicGO.audio.Stop();
			// Clearing the clip means the next PlayUIMusic loads the track afresh.
			uiMusicGO.audio.clip = null;
		}
	}
	
	public void PlaySoundById( UISound id )
	{
		// Each case loads its clip once and reuses it; all cases share the one source on this
		// object, so a new sound replaces one still playing.
		switch( id )
		{
			case UISound.ACCEPT_SOUND:
				if( _selectSound == null )
				{
					_selectSound = (AudioClip) Resources.Load("Audio/UI/ui_click_accept", typeof(AudioClip));
				}
				audio.clip = _selectSound;
				break;
				
			case UISound.CLICK_SOUND:
				if( _clickSound == null )
				{
					_clickSound = (AudioClip) Resources.Load("Audio/UI/ui_click_01", typeof(AudioClip));
				}
				audio.clip = _clickSound;
				break;
				
			case UISound.CHANGE_SELECTION_SOUND:
				if( _changeSelectionSound == null )
				{
					_changeSelectionSound = (AudioClip) Resources.Load("Audio/UI/ui_click_08", typeof(AudioClip));
				}
				audio.clip = _changeSelectionSound;
				break;
				
			case UISound.LOCKED_SOUND:
				if( _lockedSound == null )
				{
					_lockedSound = (AudioClip) Resources.Load("Audio/UI/ui_click_06", typeof(AudioClip));
				}
				audio.clip = _lockedSound;
				break;
				
			case UISound.POPUP_APPEAR:
				if( _popupAppearSound == null )
				{
					_popupAppearSound = (AudioClip) Resources.Load("Audio/UI/ui_popup_appear", typeof(AudioClip));
				}
				audio.clip = _popupAppearSound;
				break;
				
			case UISound.POPUP_CLOSE:
				if( _popupCloseSound == null )
				{
					_popupCloseSound = (AudioClip) Resources.Load("Audio/UI/ui_popup_close", typeof(AudioClip));
				}
				audio.clip = _popupCloseSound;
				break;
				
			case UISound.PURCHASE_CONFIRM:
				if( _purchaseSound == null )
				{
					_purchaseSound = (AudioClip) Resources.Load("Audio/UI/ui_confirm_purchase", typeof(AudioClip));
				}
				audio.clip = _purchaseSound;
				break;
			
			case UISound.ATTRIBUTE_FULL:
				if( _attribFullSound == null )
				{
					_attribFullSound = (AudioClip) Resources.Load("Audio/UI/ui_click_locked_02", typeof(AudioClip));
				}
				audio.clip = _attribFullSound;
				break;
				
			case UISound.BONUS_GIVEN:
				if( _bonusGiven == null )
				{
					_bonusGiven = (AudioClip) Resources.Load("Audio/UI/ui_click_04", typeof(AudioClip));
				}
				audio.clip = _bonusGiven;
				break;
				
			case UISound.TOTAL_BONUS:
				if( _totalBonus == null )
				{
					_totalBonus = (AudioClip) Resources.Load("Audio/UI/ui_click_05", typeof(AudioClip));
				}
				audio.clip = _totalBonus;
				break;
				
			case UISound.CONTINUE_SOUND:
				if( _continueSound == null )
				{
					_continueSound = (AudioClip) Resources.Load("Audio/UI/ui_skate_01", typeof(AudioClip));
				}
				audio.clip = _continueSound;
				break;
			
			case UISound.BACK_SOUND:
				if( _backSound == null )
				{
					_backSound = (AudioClip) Resources.Load("Audio/UI/ui_skate_02", typeof(AudioClip));
				}
				audio.clip = _backSound;
				break;
			
			case UISound.ITEM_PICKED:
				if( _itemPicked == null )
				{
					_itemPicked = (AudioClip) Resources.Load("Audio/Level_FX/ingame_pickup_items", typeof(AudioClip));
				}
				audio.clip = _itemPicked;
				break;
		}
		
		// An id with no case leaves the previous clip assigned and plays it again. Because the
		// level is stored as a float the division is fractional: level 2 gives volume 0.4, with no
		// extra factor as music has.
		float sndLevel = PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL, 2);
		audio.volume = sndLevel / 5;
		// Loop and mute are reset on every call so each effect plays once and audibly, whatever
		// was set on the shared source before.
		audio.loop = false;
		audio.mute = false;
		audio.Play();
	}
}
