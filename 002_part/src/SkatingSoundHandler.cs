/*
 * Drives the skateboard's continuous and one-shot sound effects through four child audio sources.
 * Init must run first: it locates the sources by child name, sets the shared instance and derives
 * a volume ceiling from the saved sound level. Each frame Update reads the SkatingEngine state and
 * turns the roll and grind sources up or down, while play_audio and play_grind_sound put clips
 * onto the sources. Clips are chosen by StakingSound string keys, loaded from Resources on first
 * use and cached in fields.
 */
using UnityEngine;

public class SkatingSoundHandler : MonoBehaviour
{
	/// <summary>
	/// Set in Init, not Awake, so it stays null until Init runs, and a later Init call on another
	/// handler replaces it.
	/// </summary>
	static public SkatingSoundHandler INSTANCE = null;
	
	/// <summary>
	/// One-shot effects go to as_sfx, beep and round end to as_misc; as_roll and as_grind carry the
	/// continuous sounds whose volume Update controls.
	/// </summary>
	protected AudioSource as_sfx;
	protected AudioSource as_roll;
	protected AudioSource as_grind;
	protected AudioSource as_misc;
	
	/// <summary>
	/// Clip cache: each field stays null until GetAudioClip first needs that clip, then holds the
	/// loaded clip.
	/// </summary>
	protected AudioClip sfx_roll;
	protected AudioClip sfx_push;
	protected AudioClip sfx_ollie; 
	protected AudioClip sfx_land;
	protected AudioClip sfx_bail;
	protected AudioClip sfx_brake;
	protected AudioClip sfx_railHit;
	protected AudioClip sfx_railGrind;
	protected AudioClip sfx_railSlide;
	
	protected AudioClip sfx_gameend;
	protected AudioClip sfx_beep;
	protected AudioClip sfx_railEnd;
	protected AudioClip sfx_grindEnd;
	
	/// <summary>
	/// Must be assigned before the first Update, which reads its air, grind, bail and speed state
	/// every frame.
	/// </summary>
	public SkatingEngine gScript;
	/// <summary>
	/// Ceiling for every volume set here, equal to the saved level divided by 5; set only in Init.
	/// </summary>
	private float soundLevel;
	
	public void Init()
	{
		INSTANCE = this;
		as_sfx = Utils.FindChildByName(gameObject, "Sk_SFX").audio;
		as_roll= Utils.FindChildByName(gameObject, "Sk_ROLL").audio;
		as_grind = Utils.FindChildByName(gameObject, "Sk_GRIND").audio;
		as_misc = Utils.FindChildByName(gameObject, "Sk_MISC").audio;
		// A missing key gives level 2, so the default volume is 2 / 5.0 = 0.4; a stored 5 gives
		// full volume 1.0.
		int nSoundLevel = PlayerPrefs.GetInt(CONST.KEY_SOUND_LEVEL, 2);
		soundLevel = (nSoundLevel/5.0f);
		
		as_sfx.volume = soundLevel;
		as_roll.volume = soundLevel;
		as_grind.volume = soundLevel;
		as_misc.volume = soundLevel;
	}
	
	/// <summary>
	/// Picks which continuous sound is audible: rolling only on the ground while not grinding,
	/// grinding only on the ground while grinding, and neither in the air.
	/// </summary>
	public virtual void Update()
	{
		if(!gScript.inAir)
		{
			if(!gScript.isGrind)
			{
				// Roll volume follows speed, halved and capped at soundLevel; with soundLevel 0.4,
				// speed 0.6 gives 0.3 while speed 2 gives 1.0, clamped to 0.4. A bail silences it.
				if(gScript.myStat != "bail")
				as_roll.volume = Mathf.Clamp( (gScript.mySpeed/2.0f), 0, soundLevel );
				else 
				as_roll.volume = 0; 
				as_grind.volume = 0;
			}
			else if (gScript.isGrind)
			{
				as_grind.volume = soundLevel;
				as_roll.volume = 0;
			}
		}
		else if (gScript.inAir)
		{
			as_roll.volume = 0;	
			as_grind.volume = 0;
		}
	}
	
	/// <summary>
	/// Both getters report the volume last written by Update or Init, not a saved setting.
	/// </summary>
	public float GetGrindVolume()
	{
		return as_grind.volume;	
	}
	
	public float GetRollVolume()
	{
		return as_roll.volume;	
	}
	
	/// <summary>
	/// Assigning a new clip to the shared source and calling Play cuts off whatever that source was
	/// playing. Keys without a case here, such as the rail slide and grind loops, do nothing; those
	/// go through play_grind_sound.
	/// </summary>
	public void play_audio(string whichSound)
	{
		switch(whichSound)
		{
			
			case StakingSound.PUSH_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;
			case StakingSound.BREAK_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;
			case StakingSound.OLLIE_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;
			case StakingSound.LAND_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;
			case StakingSound.BAIL_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;			
			case StakingSound.R_HIT_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;			
			case StakingSound.SLIDING_END_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;
			case StakingSound.GRIND_END_FX:
				as_sfx.clip = GetAudioClip(whichSound);
				as_sfx.Play();
			break;	
			// Beep and round end use the separate misc source, so they do not cut off skating
			// effects on as_sfx.
			case StakingSound.BEEP_FX:
				as_misc.clip = GetAudioClip(whichSound);
				as_misc.Play();
			break;	
			case StakingSound.END_FX:
				as_misc.clip = GetAudioClip(whichSound);
				as_misc.Play();
			break;	
		}
	}
	
	/// <summary>
	/// Loads each clip from Resources on first request and reuses the cached field afterwards; if
	/// the load yields null the field stays null and the next request tries again. Unknown keys
	/// print a message and return null.
	/// </summary>
	private AudioClip GetAudioClip(string whichClip)
	{
		switch (whichClip)
		{
			case StakingSound.PUSH_FX:
			sfx_push = (sfx_push == null) ?(AudioClip) Resources.Load("Audio/Skate_FX/skate_push", typeof(AudioClip)) : sfx_push;
			return sfx_push;
			
			case StakingSound.BREAK_FX:
			sfx_brake = (sfx_brake == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_braking", typeof(AudioClip)) : sfx_brake;
			return sfx_brake;
			
			case StakingSound.OLLIE_FX :
			sfx_ollie = (sfx_ollie == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_ollie", typeof(AudioClip)) : sfx_ollie;
			return sfx_ollie;
			
			case StakingSound.LAND_FX :
			sfx_land = (sfx_land == null ) ? (AudioClip)Resources.Load("Audio/Skate_FX/skate_landing_High", typeof(AudioClip)) : sfx_land;
			return sfx_land;
			
			case StakingSound.BAIL_FX :
			sfx_bail = (sfx_bail == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_bail", typeof(AudioClip)) : sfx_bail;
			return sfx_bail;
			
			case StakingSound.RAIL_SLIDE_FX :
			sfx_railSlide = (sfx_railSlide == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_sliding_loop", typeof(AudioClip)) : sfx_railSlide;
			return sfx_railSlide;
				
			case StakingSound.RAIL_GRIND_FX :
			sfx_railGrind = (sfx_railGrind == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_grinding_loop", typeof(AudioClip)) : sfx_railGrind;
			return sfx_railGrind;
			
			case StakingSound.SLIDING_END_FX:
			sfx_railEnd = (sfx_railEnd == null) ? (AudioClip)Resources.Load("Audio/Skate_FX/skate_sliding_end", typeof(AudioClip)) : sfx_railEnd;
			return sfx_railEnd;
			
			case StakingSound.GRIND_END_FX :	
			sfx_grindEnd = (sfx_grindEnd == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_grinding_end", typeof(AudioClip)) : sfx_grindEnd;
			return sfx_grindEnd;			
			
			case StakingSound.R_HIT_FX :
			sfx_railHit = (sfx_railHit == null) ? (AudioClip) Resources.Load("Audio/Skate_FX/skate_grinding_start", typeof(AudioClip)) : sfx_railHit;
			return sfx_railHit;
			
			case StakingSound.BEEP_FX :
			sfx_beep = (sfx_beep == null ) ? (AudioClip) Resources.Load("Audio/Level_FX/ingame_timer_runningout_beep", typeof(AudioClip)) : sfx_beep;
			return sfx_beep;
			
			case StakingSound.END_FX :	
				sfx_gameend = (sfx_gameend == null) ? (AudioClip) Resources.Load("Audio/Level_FX/ingame_round_end", typeof(AudioClip)) : sfx_gameend;
			return sfx_gameend;
			
			default :
				print("NUllll");
				return null;
		}
	}
	
	/// <summary>
	/// Puts the clip on the grind source; it is heard only while Update keeps that source's volume
	/// up, that is while grinding on the ground.
	/// </summary>
	public void play_grind_sound(string whichSound)
	{
		as_grind.clip = GetAudioClip(whichSound);
		as_grind.Play();
	}
	
	/// <summary>
	/// Mutes or unmutes every AudioSource that GetComponentsInChildren finds on this object and its
	/// children, not only the four found in Init.
	/// </summary>
	public void mute_sktingFX(bool state)
	{
		AudioSource[] arrayOfSounds =  gameObject.GetComponentsInChildren<AudioSource>();
		
		foreach(AudioSource s in arrayOfSounds)
		{
			s.mute = state;	
		}
	}
}
