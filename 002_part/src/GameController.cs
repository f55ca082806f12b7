/*
 * Starts a skating run: Awake claims a single live controller, creates the music object and loads
 * the current profile's level index. Start then builds the player character, attaches skating,
 * sound, rail and achievement components, and, unless the fast flag is set, adds per-mesh lightmap
 * projections tied to a shared controller object. It also starts a random looping music track and
 * stops the Android sensors the game does not use. PauseGame, ResumeGame and AdjustTimeScale share
 * the fixed step captured in Start, so Start must run before any time scaling.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	public LayerMask layer;
	public CharacterProfile mmProfile;
	private PlayerProfile profile;
	private int levelIndex;
	private GameObject gameMusicGO;
	public SkatingEngine engine;
	private WWW www;
	/// <summary>
	/// Unscaled physics step; Start overwrites this default with the engine's value so
	/// AdjustTimeScale always scales from the base and never compounds earlier scaling.
	/// </summary>
	private float gameFixedDelta = 0.02f;
	/// <summary>
	/// Resource names under Audio/Music; Start picks one with Random.Range(0,3), whose integer
	/// upper bound is exclusive, giving index 0 to 2.
	/// </summary>
	private string[] musicTrack = {"1-whenitwontsaveyou",
								  "2-abovethecrawl",
								  "3-betterlife"};
	
	static public GameController INSTANCE = null;
	
	void Awake () {
		this.gameObject.name = this.GetType().ToString();
		// The first controller becomes INSTANCE and owns the music object; any later one destroys
		// its own GameObject.
		if (INSTANCE == null) {
			INSTANCE = this;
			gameMusicGO = new GameObject("InGameMusic");
			gameMusicGO.AddComponent("AudioSource");
		} else {
			Destroy(this.gameObject);
		}
		
		UISoundController.GetInstance().StopUIMusic();
		profile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		levelIndex = profile.LevelIndex;
	}

	void Start () {
		
		// Read before any AdjustTimeScale call, while fixedDeltaTime is still unscaled.
		gameFixedDelta = Time.fixedDeltaTime;
		
		// The projection components added below find this object through listenForGameObjectNamed,
		// so both names must match.
		GameObject go = GameObject.Find("Char_Lmap_controller");
		ShaderLightMapData sd = (ShaderLightMapData)go.AddComponent("ShaderLightMapData");
		sd.locatorStartName = "Loc_LMw_Start";
		sd.locatorEndName = "Loc_LMw_End";
		sd.texturePath = CONST.GetCharLMPath(levelIndex);
		
		GameObject playerGO = profile.GetProfileCharacter(CONST.PLAYER_DIFF_FAST);
		GameObject audioGO = Utils.FindChildByName(playerGO,"AudioComponent");
		audioGO.AddComponent("SkatingSoundHandler");
		GameObject colGO = Utils.FindChildByName(playerGO, "PROXY_COLLISION");
		colGO.AddComponent("SkatingAchievementHandler");

        playerGO.AddComponent("SkatingRailHandler");
		engine = (SkatingEngine)playerGO.AddComponent("SkatingEngine");
		
		ShaderLightMapProjection smp = null;
		// Per-mesh lightmap projections are added only when CONST.PLAYER_DIFF_FAST is false; each
		// of the five meshes gets identical settings.
		if (!CONST.PLAYER_DIFF_FAST) {
			smp = (ShaderLightMapProjection)Utils.FindChildByName(playerGO, "skater_mesh").AddComponent("ShaderLightMapProjection");
			smp.listenForGameObjectNamed = "Char_Lmap_controller";
			smp.lightmapProjectionSize = CONST.CHAR_LM_PROJ;
			smp.updateFrameRate = CONST.CHAR_LM_UPDATE;
			
			smp = (ShaderLightMapProjection)Utils.FindChildByName(playerGO, "board_mesh").AddComponent("ShaderLightMapProjection");
			smp.listenForGameObjectNamed = "Char_Lmap_controller";
			smp.lightmapProjectionSize = CONST.CHAR_LM_PROJ;
			smp.updateFrameRate = CONST.CHAR_LM_UPDATE;
			
			smp = (ShaderLightMapProjection)Utils.FindChildByName(playerGO, "shoes_mesh").AddComponent("ShaderLightMapProjection");
			smp.listenForGameObjectNamed = "Char_Lmap_controller";
			smp.lightmapProjectionSize = CONST.CHAR_LM_PROJ;
			smp.updateFrameRate = CONST.CHAR_LM_UPDATE;
			
			smp = (ShaderLightMapProjection)Utils.FindChildByName(playerGO, "trucks_mesh").AddComponent("ShaderLightMapProjection");
			smp.listenForGameObjectNamed = "Char_Lmap_controller";
			smp.lightmapProjectionSize = CONST.CHAR_LM_PROJ;
			smp.updateFrameRate = CONST.CHAR_LM_UPDATE;
			
			smp = (ShaderLightMapProjection)Utils.FindChildByName(playerGO, "wheels_mesh").AddComponent("ShaderLightMapProjection");

			smp.listenForGameObjectNamed = "Char_Lmap_controller";
			smp.lightmapProjectionSize = CONST.CHAR_LM_PROJ;
			smp.updateFrameRate = CONST.CHAR_LM_UPDATE;
		}

		// Set In Game Music
		
		string ogg = musicTrack[UnityEngine.Random.Range(0,3)];
		int volume = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL, 2);
		
		gameMusicGO.audio.clip = (AudioClip)Resources.Load("Audio/Music/" + ogg, typeof(AudioClip));
		// Stored level over 5, times the factor: the default level 2 gives 0.4 ×
		// CONST.MUSIC_VOL_FACTOR.
		gameMusicGO.audio.volume = (volume / 5f) * CONST.MUSIC_VOL_FACTOR;
		gameMusicGO.audio.loop = true;
		gameMusicGO.audio.Play();

        // Only marks the run as starting; play begins when StartGame is called.
        CONST.GAME_STATE = GameState.STARTING;

		// Each sensor is stopped only if the device reports having it.
		if (SensorAndroid.hasGyro()) {
			Input.gyro.enabled = false;
			SensorAndroid.stopGyro();
			Debug.Log("Gyro Stopped!");
		}
		
		if (SensorAndroid.hasLightSensor()) {
            SensorAndroid.stopLightSensor();
            Debug.Log("Light Sensor Stopped!");
        }
		
		if (SensorAndroid.hasMagneticSensor()) {
            SensorAndroid.stopMagneticSensor();
            Debug.Log("Magnetic Sensor Stopped!");
        }
		
		if (SensorAndroid.hasProximitySensor()) {
            SensorAndroid.stopProximitySensor();
            Debug.Log("Proximity Sensor Stopped!");
        }
	}
	
	/// <summary>
	/// Coroutine that waits for the WWW download, then applies the same volume and looping setup as
	/// Start before disposing the request.
	/// </summary>
	public IEnumerator loadAudioFileAtPath(string file){
		www = new UnityEngine.WWW(file);
       	yield return www;
		
		int volume = PlayerPrefs.GetInt(CONST.KEY_MUSIC_LEVEL, 2);
      	gameMusicGO.audio.clip = www.GetAudioClip(false);
		gameMusicGO.audio.volume = (volume / 5f) * CONST.MUSIC_VOL_FACTOR;
		gameMusicGO.audio.loop = true;
		gameMusicGO.audio.Play();		
		www.Dispose();
	}
	
	public void StartGame () {
		// In the non-full version the banner ad is hidden, if the ad system exists, before the
		// engine and GUI start.
		if (!CONST.IS_FULL_VERSION && RRAdSystem.INSTANCE != null) {
			RRAdSystem.INSTANCE.HideBannerAd();
		}
		
		engine.StartGame();
		SkatingGUIHandler.INSTANCE.StartGame();
	}
	
	public void PauseGame () {
		// Muting rather than stopping lets ResumeGame continue the track from the same position.
		gameMusicGO.audio.mute = true;
		CONST.GAME_STATE = GameState.PAUSED;
		AdjustTimeScale(0);
	}
	
	public void ResumeGame () {
		gameMusicGO.audio.mute = false;
		CONST.GAME_STATE = GameState.PLAYING;
		AdjustTimeScale(1);
	}
	
	public void AdjustTimeScale (float timeScale) {
		// Fixed step scales with time: a base of 0.02 at timeScale 0.5 gives 0.01, keeping physics
		// steps per game second constant.
		Time.timeScale = timeScale;
		Time.fixedDeltaTime = this.gameFixedDelta * timeScale;
	}
}
