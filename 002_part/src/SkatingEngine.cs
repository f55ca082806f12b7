using System;
using UnityEngine;

public class SkatingEngine : MonoBehaviour {
	// inspector bindings
	public		SkatingSoundHandler		sound_script;
	
	// local parameters
	private		SkatingGUIHandler		ui_script;
	/// <summary>
	/// Found in the scene in Awake. This class gives it grind requests through grindTrick,
	/// resetTrick and find_node, calls follow_nodes while isGrind is set, and parks or raises its
	/// vObj depending on the surface.
	/// </summary>
	private		SkatingRailHandler		rail_script;
	/// <summary>
	/// Receives score, multiplier, button-state and message-queue calls; Awake looks it up in the
	/// scene like the other handlers.
	/// </summary>
	public		SkatingScoreHandler		score_script;
	
	/// <summary>
	/// Outfit texture for the profile's own stance and its goofy version; switch_stance puts
	/// outfitB on sk_mat when the skater becomes switched and outfitA when it returns.
	/// </summary>
	private		Texture					outfitA;
	private		Texture					outfitB;
	
	/// <summary>
	/// Board textures that switch_stance swaps on board_mat in step with the outfit textures.
	/// </summary>
	private		Texture					boardA;
	private		Texture					boardB;
	
	/// <summary>
	/// g_proxy is the prefab CreateShadow instantiates, r_proxy is this GameObject, and m_proxy is
	/// the scene object proxy_main.
	/// </summary>
	private 	GameObject				g_proxy;
	private		GameObject				r_proxy;
	private		GameObject				m_proxy;
	

	/// <summary>
	/// SKATER_ROOT under this object. Its Animation component must hold every clip named in
	/// play_animation, init_animations and blend_animations.
	/// </summary>
	private 	Transform				skater_mesh;
	/// <summary>
	/// The shadow_mesh child of the advanced shadow prefab or the shadow_root child of the
	/// board-only one. pause_game and blend_animations drive its Animation, and toggle_shadow
	/// drives its renderer in the simple case.
	/// </summary>
	private 	Transform				shadow_mesh;
	
	/// <summary>
	/// Camera.main; LateUpdate writes its position and rotation from cb_tail_trans every frame.
	/// </summary>
	private 	Camera					cam;

	/// <summary>
	/// Root of the camera rig. LateUpdate puts it on the skater in x and z and smooths only its
	/// height and rotation.
	/// </summary>
	private 	GameObject				cambox_root;
	private 	Transform				cambox_tail;
	
	
	/// <summary>
	/// Skater and board shadow meshes, looked up only when advaceShadowEnabled; toggle_shadow reads
	/// them only in that case.
	/// </summary>
	private 	Transform				sm1;
	private		Transform				sm2;
	
	/// <summary>
	/// Skater mesh under this object. Its renderer material is fetched once so switch_stance can
	/// swap its mainTexture.
	/// </summary>
	private 	Transform				sk_obj;
	private 	Material				sk_mat;
	
	private 	Transform				board_obj;
	private 	Material				board_mat;
	
	
	/// <summary>
	/// Terrain mapper under proxy_main. map_terrain casts along its forward axis, and move_skater
	/// measures the master and ground proxies' distances from it.
	/// </summary>
	private 	Transform				t_trans;
	/// <summary>
	/// Ground proxy. map_terrain copies sr2_trans into it on normal surfaces while isOkToLand
	/// holds, and move_skater snaps m_trans onto it on the ground.
	/// </summary>
	private 	Transform				g_trans;
	private 	Transform				r_trans;
	public 		Transform				m_trans; // master for everyone to follow
	
	private 	Transform				cam_trans;
	public 		Transform				cb_root_trans;
	/// <summary>
	/// Tail of the camera rig. LateUpdate eases it toward the chosen campos transform and then
	/// copies it into the camera.
	/// </summary>
	private 	Transform				cb_tail_trans;
	
	/// <summary>
	/// Camera targets: campos_1 by default and while dropping back off a switch wall, campos_2 on
	/// grinds, campos_3 while climbing a switch wall, and campos_end at round end.
	/// </summary>
	private 	Transform				campos_1;
	private 	Transform				campos_2;
	private 	Transform				campos_3;
	private 	Transform				campos_end;
	/// <summary>
	/// Front box under proxy_main. Its forward axis gives the slope angle in move_skater, and it is
	/// the first spin peg after every landing or restart.
	/// </summary>
	public 		Transform				bf_trans; // balance point
	/// <summary>
	/// count_spins swaps spinPeg between this box and bf_trans after each counted half turn.
	/// </summary>
	private 	Transform				bb_trans; // balance point 2
	
	/// <summary>
	/// Side boxes whose forward axes aim the two sideways rays in check_terrainHeight; the br_trans
	/// ray sets px to "left" and the bl_trans ray sets it to "right".
	/// </summary>
	private 	Transform				bl_trans; // bumpye bumpye 
	private 	Transform				br_trans; // bumpye bumpye
	/// <summary>
	/// Written by check_terrainHeight from its forward, side and grind rays; the angle of its up
	/// axis from world up is the steepness tested there.
	/// </summary>
	private 	Transform				sr_trans; // surface_rot
	/// <summary>
	/// Written by check_surface from the hit under the terrain mapper; map_terrain copies it into
	/// g_trans.
	/// </summary>
	private 	Transform				sr2_trans; // surface_rot2
	/// <summary>
	/// check_surface puts it on the master and aims it straight down while on a switch or vert
	/// surface; while a switch jump descends, move_skater copies its rotation into m_trans.
	/// </summary>
	private 	Transform				switch_ptr;
	/// <summary>
	/// Public; check_keys turns it about its up axis while grinding with the right button held.
	/// </summary>
	public 		Transform				balance_ptr;
	
	/// <summary>
	/// Scene object startPosition01; its position and rotation seed restartPos and restartRot.
	/// </summary>
	private 	Transform				start_node;
	private 	GameObject				colObj;
	public 		Transform				col_trans;
	/// <summary>
	/// Helper whose rotation ends each grounded frame as vRot degrees about the ground proxy's up
	/// axis; steering slerps m_trans toward it.
	/// </summary>
	private 	Transform				rot_follow; // proxy_r360
	
	/// <summary>
	/// Effect anchors: blood spawns at the neck joint, and sparks are parented to one of the two
	/// truck joints.
	/// </summary>
	private 	GameObject				bloodSplatGO;
	private		GameObject				frontSparkGO;
	private		GameObject				rearSparkGO;
	/// <summary>
	/// Last spark created by add_spark; remove_spark destroys whatever it refers to.
	/// </summary>
	private 	GameObject				sparkGO;
	
	
	// engine parameters
	public 		bool		button_U;
	public 		bool		button_D;
	public 		bool		button_L;
	public 		bool		button_R;
	
	/// <summary>
	/// Action buttons: 1 starts and ends grabs, 2 asks for a grind, 3 crouches and kicks, 4
	/// crouches and ollies.
	/// </summary>
	public 		bool		button_1;
	public 		bool		button_2;
	public 		bool		button_3;
	public 		bool		button_4;
	
	/// <summary>
	/// Suffix built by check_key_combo; it is empty when no direction is held, which gives base
	/// names such as "trick3".
	/// </summary>
	private 	string 		dirPressed;
	
	/// <summary>
	/// Command slot: callers set it and call push_command, which acts on it and sets it back to
	/// "none".
	/// </summary>
	public 		string		sCommand;
	/// <summary>
	/// Defaults here are replaced in Awake by PlayerPrefs values.
	/// </summary>
	private		bool		sparkEnabled = true;
	private		bool		bloodEnabled = true;
	private		bool		advaceShadowEnabled = true;
	private		float		sending_rate = 0.0667f;
	
	// timers
	private 		float		last_U;
	private 		float		last_D;
	private 		float		last_L;
	private 		float		last_R;
	
	/// <summary>
	/// Set by the apply_button methods from Time.time; Awake starts them at 1000.
	/// </summary>
	public 			float		last_1;
	public 			float		last_2;
	public 			float		last_3;
	public 			float		last_4;
	
	/// <summary>
	/// State flags. Awake clears them, and restart and check_landing reset several again.
	/// </summary>
	public 			bool		inAir; 
	private 		bool		isSwitched; 
	/// <summary>
	/// Set while left or right is held in the air; check_landing judges whether the spin was
	/// completed.
	/// </summary>
	private 		bool		isSpin;
	private 		bool		isPlaying;
	/// <summary>
	/// True during grabs and kick tricks; a landing while it is still true is pushed as a bail.
	/// </summary>
	private 		bool		isTrick;
	
	
	/// <summary>
	/// Public and never set true in this class. While it holds, move_skater hands movement to
	/// rail_script.follow_nodes and input skips spinning and leaning.
	/// </summary>
	public 			bool		isGrind; 
	/// <summary>
	/// True from switch_transition(1) until the skater exits the wall; spin counting then uses cVec
	/// and the camera uses campos_1 or campos_3.
	/// </summary>
	private 		bool		isSwitchJump;
	/// <summary>
	/// True during a manual or a hand/egg plant; release_balance_grind clears it.
	/// </summary>
	public 			bool		isBalance; 
	/// <summary>
	/// Set by switch_transition(3); a fresh press of button 3 or 4 while it is set ends the plant.
	/// </summary>
	private 		bool		isPlant; 
	/// <summary>
	/// When false, play_animation returns at once, so every command is dropped until releaseLock or
	/// a caller sets it back.
	/// </summary>
	public 			bool		isOkToInterrupt;
	
	private 		bool		isMoving;
	/// <summary>
	/// Cleared by bumps and set again by resolve_pos once fy has run down to zero.
	/// </summary>
	private 		bool		isOkToPass;
	/// <summary>
	/// Cleared by determine_surface_rot on near-vertical surfaces the skater is not aligned with;
	/// while false, g_trans stops following sr2_trans and m_trans is not snapped to g_trans.
	/// </summary>
	private 		bool		isOkToLand;
	private 		bool		isOkToRotate;
	/// <summary>
	/// False during a switch jump; map_terrain then tracks the wall through sr2_trans or
	/// switch_ptr.
	/// </summary>
	public 			bool		isOkToCast;
	/// <summary>
	/// Set by a revert and cleared when the ground tilts down or levels; while set, steering and
	/// ground alignment are skipped.
	/// </summary>
	private			bool		isRevert;
	private			bool		isBoost;
	
	/// <summary>
	/// Forward step per frame at 60 fps: move_skater translates by mySpeed*60*deltaTime units along
	/// the master's forward axis.
	/// </summary>
	public 			float		mySpeed;
	
	/// <summary>
	/// Press/release edge flags for buttons 1, 4 and 3; actions fire on the change, not on every
	/// held frame.
	/// </summary>
	private 		bool		grabHold;
	private 		bool		jumpHold;
	private 		bool		kickHold;
	/// <summary>
	/// Grow by about 60 per second while left or right is held in the air; rotation starts once
	/// they reach CONST.SPIN_DELAY.
	/// </summary>
	private 		float		spinHoldL = 0;
	private 		float		spinHoldR = 0;
	
	/// <summary>
	/// Grows at the same rate while down is held; braking starts at 10, about a sixth of a second
	/// at 60 fps.
	/// </summary>
	private 		float		brakeHold = 0;
	
	/// <summary>
	/// True while a direction stays held, so the press timestamps above are taken only on the first
	/// frame.
	/// </summary>
	private 		bool		hold_U;
	private 		bool		hold_D;
	private 		bool		hold_L;
	private 		bool		hold_R;
	
	public 			bool		hold_2;
	
	/// <summary>
	/// Gap between two presses of a direction; under 0.3 s in the air it queues a manual or, on the
	/// ground, a plant. Fresh presses of buttons 1 to 4 reset them to 1000.
	/// </summary>
	private 		float		timeDiff_U;
	private 		float		timeDiff_D;
	private 		float		timeDiff_L;
	private 		float		timeDiff_R;
	
	/// <summary>
	/// Current state name, usually equal to the command that set it; compared throughout to gate
	/// input and landing.
	/// </summary>
	public 			string		myStat;
	private			string		currentAnim;
	/// <summary>
	/// Clip to crossfade; blend_animations acts only when it differs from prevAnim.
	/// </summary>
	private			string		nextAnim;
	/// <summary>
	/// Priority of the running state: play_animation accepts only a higher level. Example: crouch
	/// (4) replaces idle (1), but a push (3) during crouch is refused until something resets this
	/// to 0.
	/// </summary>
	public 			int			animOverride;
	/// <summary>
	/// "land" makes check_animation swap to idle_air when the skater leaves the ground; "air" and
	/// "both" keep the current clip.
	/// </summary>
	private			string		animClass;
	
	/// <summary>
	/// Crossfade time in seconds, set back to 0.2 by each accepted play_animation.
	/// </summary>
	private			float		blendFactor;
	/// <summary>
	/// 0 gives normal camera smoothing and 1 slower smoothing after a revert or bump; LateUpdate
	/// returns it to 0 once fTimer reaches 1, about 1.7 s at 0.6 per second.
	/// </summary>
	private 		int			cfollowType;
	private 		float		fTimer;
	
	/// <summary>
	/// Upward impulse. In the air it decays by 5.4 per second; on the ground, each frame with
	/// button 4 held adds 1, up to userProfileOllie.
	/// </summary>
	private 		float		pop;
	private			int			spinRate;
	/// <summary>
	/// Half turns counted by count_spins, capped at 6; restart and landing set it to 0.
	/// </summary>
	public 			int			spinCount;
	private 		string		spinLock;
	/// <summary>
	/// Reference transform for counting spins off switch walls; it alternates between bf_trans and
	/// bb_trans after each count.
	/// </summary>
	private 		Transform	spinPeg;
	private 		float		lastAngle;
	/// <summary>
	/// "grab" or "kick", set by push_command; check_landing lets only grabs land with the board's
	/// nose tilted up.
	/// </summary>
	private			string		trickType;
	
	/// <summary>
	/// "tiltDown", "tiltUp" or "levelled", decided from the slope each grounded frame in
	/// move_skater.
	/// </summary>
	private 		string		tiltDir;
	/// <summary>
	/// Queued by a quick double tap: manualTrick in the air, plantTrick on the ground. Landing or a
	/// wall contact consumes them, and fresh action presses clear them.
	/// </summary>
	private 		string		manualTrick;
	private 		string		plantTrick;
	
	/// <summary>
	/// Sideways shove set to 0.4 by a steep side hit; resolve_pos moves the master by
	/// fx*60*deltaTime toward px and decays it by 6 per second, about 0.07 s from 0.4.
	/// </summary>
	private 		float		fx;
	/// <summary>
	/// Set to 0.8 by bumps; resolve_pos decays it by 1.8 per second, about 0.44 s, and then allows
	/// passing again and leaves cancelled_bump.
	/// </summary>
	private 		float		fy;
	private 		string		px;
	/// <summary>
	/// Bumps in quick succession; reaching CONST.BUMP_RESET_COUNT restarts the skater, and
	/// reset_bump_count clears it above CONST.BUMP_RESET_SPEED.
	/// </summary>
	private 		int			bumpCount;
	
	private 		float		lastBump;
	
	
	
	/// <summary>
	/// Lerp weights from 0 to 1: pressureY picks the push speed and camera pull-back, pressureX the
	/// spin rate and steering strength.
	/// </summary>
	public 			float		pressureX;
	public 			float		pressureY;
	
	/// <summary>
	/// Length of the terrain mapper's ray: 50 on switch and vert surfaces and after restart, 100
	/// elsewhere.
	/// </summary>
	private 		float		castLength;
	/// <summary>
	/// Chooses the move_skater branch: "normal", "vert" or "switch" for walls, or "reset" for a
	/// one-frame snap back to a flat pose.
	/// </summary>
	private			string		surfaceType;
	/// <summary>
	/// Class of the last surface hit: "switch" for switch and vert names, "normal" otherwise.
	/// </summary>
	private			string		lastSurface;
	/// <summary>
	/// Set when a wall ride starts; move_skater then keeps the skater in the air and drives it up
	/// and down the wall.
	/// </summary>
	private			bool		isAlignedToSwitch;
	private 		bool		isswitchArea;
	/// <summary>
	/// "up" while climbing a switch wall, "down" once speed has fallen to 0.2, "none" after
	/// leaving.
	/// </summary>
	private 		string		switchJumpDir;
	private 		float		switchAngle;
	
	/// <summary>
	/// Name of the last collider hit under the skater; LateUpdate and move_skater match substrings
	/// of it such as "ramps_", "ramp" and "wall".
	/// </summary>
	private 		string		colName;

	/// <summary>
	/// Start node position lowered by 5 in Awake; in multiplayer, restart takes the start node
	/// position again without that offset.
	/// </summary>
	public 			Vector3		restartPos;
	public 			Vector3		restartRot;
	
	/// <summary>
	/// Time of the last idle or bored state; after 10 s at rest in idle a bored animation starts.
	/// </summary>
	private			float 		elapsedTime;
	
	/// <summary>
	/// Bails counted by push_land inside a 6 s window; the third bail plays bailC and sets it back
	/// to 0.
	/// </summary>
	private 		int			bailCount;
	private 		float 		lastBailTime;
	
	// time parameters
	private			string		gMode;
	/// <summary>
	/// Remaining seconds, lowered once a second by update_time or set by sync_server_time.
	/// </summary>
	public 			int			gTime;
	private			int			tmins;
	/// <summary>
	/// Seconds shown on the clock; update_time counts it down from 60 and wraps it, separately from
	/// gTime.
	/// </summary>
	private			int			tsecs;
	/// <summary>
	/// True from Awake until StartGame and during pauses; it stops Update, LateUpdate and
	/// update_time.
	/// </summary>
	public 			bool		gPause;
	/// <summary>
	/// Clip speed saved on pause and restored on resume.
	/// </summary>
	private			float		gPauseFrame;
	/// <summary>
	/// True only on level ground; end_game waits for it before playing the round-end sequence.
	/// </summary>
	private			bool		isReadyToEnd;
	/// <summary>
	/// Once set, Update zeroes mySpeed every frame before moving.
	/// </summary>
	private			bool		isExiting; // meltdown fix

	/// <summary>
	/// Reference axis for counting spins on a switch jump; it flips between up and down after each
	/// count.
	/// </summary>
	private 		Vector3		cVec;
	private 		Vector3		switchVec;
	/// <summary>
	/// Yaw target in degrees; reverts and bounces store the master's new yaw here so steering keeps
	/// it.
	/// </summary>
	public 			float		vRot;
	
	/// <summary>
	/// "normal" allows steering; "cancelled_bump", "cancelled_inclined" and "cancelled_revert"
	/// block it until resolve_pos or level ground set it back.
	/// </summary>
	private 		string		navMode;
	
	/// <summary>
	/// Transform of g_proxy, shifted by stretch_shadow.
	/// </summary>
	private			Transform	shadowRoot;
	/// <summary>
	/// Height of stopfallbox_box; map_terrain restarts the skater when the master drops below it.
	/// </summary>
	private			float		levelMinHeight;
	private			PlayerProfile currentProfile; 
	
	private float last_sent = 0;
	/// <summary>
	/// Profile stats: Ollie caps pop, Speed caps ground speed and push boost, Spin scales the spin
	/// rate.
	/// </summary>
	private float userProfileOllie = 0;
	private float userProfileSpeed = 0;
	private float userProfileSpin = 0;
	
	/// <summary>
	/// Camera pull-back behind the target, smoothed toward pressureY times CONST.CAM_SPEED_FX_DIST.
	/// </summary>
	private float currentDistance = 0;
	private float distanceVelocity = 0;
	
	/// <summary>
	/// Set when a grind is left by a button press and cleared after CONST.VERT_LOCK_TIME; while
	/// set, ramps keep rail_script.vObj parked.
	/// </summary>
	private bool isVertLocked = false;
	
	/// <summary>
	/// Extra speed added on downhill frames; set by switch_transition(0) and eased toward 0 each
	/// grounded frame.
	/// </summary>
	public float speedBurst = 0;
	
	/// <summary>
	/// Set after bumps, bounces and switch exits, and cleared by UnlockMoving after the given
	/// delay.
	/// </summary>
	public bool isMoveingLock = false;
	
	private float lastSwitchTime = 0;
	
	/// <summary>
	/// Start time and flag of a grab; calculate_grab_time closes it and keeps the longest as a
	/// rounded record.
	/// </summary>
	private float grabStartAt;
	private bool  hasGrabStarted = false;
	
	/// <summary>
	/// Start point and flag of a manual, closed by calculate_manual_dist.
	/// </summary>
	private bool  hasManuStarted = false;
	private Vector3 manualStartAt = Vector3.zero;
	
	/// <summary>
	/// Flags for slides and grinds; release_balance_grind picks which one to close from
	/// rail_script.isSliding.
	/// </summary>
	private bool  hasSlideStarted = false;
	private bool  hasGrindStarted = false;
	
	private Vector3 grindStartAt = Vector3.zero;
	private Vector3 slideStartAt = Vector3.zero;
	
	/// <summary>
	/// Terrain rotation found by the last check_terrainHeight; identity when no ray hit. An ollie
	/// on release needs its Euler angles to be near zero.
	/// </summary>
	private Quaternion lastSurfaceRot = Quaternion.identity;

	/// <summary>
	/// Base height for the "reset" surface branch, which puts the master one unit above it.
	/// </summary>
	private float bumpY = 0;
	/// <summary>
	/// When true, check_landing forces a bail and check_terrainHeight casts straight down while
	/// stopped; map_terrain clears it whenever the mapper ray hits.
	/// </summary>
	private bool  hasFoundDownRay = false;
	
	/// <summary>
	/// Set by check_surface when the surface name contains "ramps_".
	/// </summary>
	private bool  wasRamps;
	/// <summary>
	/// Offsets and signs that stretch_shadow applied last time, kept so the next call can undo them
	/// first.
	/// </summary>
	private float pivotX;
	private float pivotZ;
	private float signX = 1f;
	private float signZ = 1f;
	/// <summary>
	/// True from a bump or bail restart until start_game runs after the air_idle2 clip length;
	/// while set, air spins are ignored.
	/// </summary>
	private bool  isRestarting;
	private float minInteval = 3f;
	
	/// <summary>
	/// Makes the first restart skip rail_script.find_point.
	/// </summary>
	private bool  isStartingFirstTime = true;
	
	/// <summary>
	/// Runs once when the object loads. It copies settings and profile stats, gives this engine to
	/// the four handlers and initializes them, resolves every proxy by scene name, clears state,
	/// prepares rails, and parks all proxies at the lowered start node with the camera at the rig
	/// tail. Every Find result is dereferenced directly, so each named object must exist.
	/// </summary>
	void Awake(){

		// get all game objects __________________________________________
		
		sending_rate = CONST.MM_SYNC_RATE;
		// Each effect counts as on when its key has never been saved, because the default read is
		// 1.
		sparkEnabled = PlayerPrefs.GetInt(CONST.KEY_SPARK_EFFECT, 1) == 1;
		bloodEnabled = PlayerPrefs.GetInt(CONST.KEY_BLOOD_EFFECT, 1) == 1;
		advaceShadowEnabled = PlayerPrefs.GetInt(CONST.KEY_ADVANCE_SHADOW, 1) == 1;
		
		currentProfile = PlayerProfileManager.GetInstance().GetCurrentProfile();
		userProfileOllie = currentProfile.Ollie;
		userProfileSpin = currentProfile.Spin;
		userProfileSpeed = currentProfile.Speed;
		
		// Clears record statics such as the longest grind before this run adds to them.
		SkatingScore.ResetRecord();
		SkatingScore.LEVEL_INDEX = currentProfile.LevelIndex;
		
		// _______________________________________________________
		outfitA = currentProfile.RefProfile.GetOFTexture();
		outfitB = currentProfile.RefProfile.GetOFGoofyVersion();
		
		boardA = currentProfile.RefProfile.GetBoardTexture();
		boardB = currentProfile.RefProfile.GetBoardGoofyVersion();
		
		GameObject startNode = null;
		
		// *************** attach receiver scripts to player
		sound_script = (SkatingSoundHandler)FindObjectOfType(typeof(SkatingSoundHandler));
		ui_script = (SkatingGUIHandler)FindObjectOfType(typeof(SkatingGUIHandler));
		rail_script = (SkatingRailHandler)FindObjectOfType(typeof(SkatingRailHandler));
		score_script = (SkatingScoreHandler)FindObjectOfType(typeof(SkatingScoreHandler));
		
		sound_script.gScript = this;
		score_script.gScript = this;
		ui_script.gScript = this;
		rail_script.gScript = this;
		
		sound_script.Init();
		ui_script.Init();
		rail_script.Init();
		score_script.Init();
		
		// Only the height of the fall box is kept; map_terrain compares the master's y with it.
		Transform levelStopFallBox = GameObject.Find("stopfallbox_box").transform;
		levelMinHeight = levelStopFallBox.position.y;
		
		//_____________________ proxies

		r_proxy		=  this.gameObject;
		// The shadow prefab depends on advaceShadowEnabled, so the child names searched below must
		// match that prefab.
		g_proxy		= CreateShadow();
		m_proxy		= GameObject.Find("proxy_main");
		
		cam			= Camera.main;
		cambox_root	= GameObject.Find("proxy_cambox_root");
		
		//_______________ objs

		skater_mesh	= Utils.FindChildByName(r_proxy, "SKATER_ROOT").transform;
		
		if(advaceShadowEnabled){
			shadow_mesh	= Utils.FindChildByName(g_proxy, "shadow_mesh").transform;
		} else {
			shadow_mesh	= Utils.FindChildByName(g_proxy, "shadow_root").transform;
		}
		
		shadowRoot 	= g_proxy.transform;
		
		bloodSplatGO = Utils.FindChildByName(skater_mesh.gameObject, "neck_jt");
		// frontSparkGO is taken from backTrucks_jt and rearSparkGO from frontTrucks_jt; add_spark
		// picks between them by a side index.
		frontSparkGO = Utils.FindChildByName(skater_mesh.gameObject, "backTrucks_jt");
		rearSparkGO = Utils.FindChildByName(skater_mesh.gameObject, "frontTrucks_jt");
		
		sr_trans 	= GameObject.Find("proxy_surface_rot").transform;
		sr2_trans 	= GameObject.Find("proxy_surface_rotation").transform;
		
		switch_ptr = GameObject.Find("proxy_switch_pointer").transform;
		balance_ptr = GameObject.Find("proxy_balance").transform;
		
		startNode	= GameObject.Find("startPosition01");
		RRDebug.Log("SP-> "+startNode.name);
		start_node 	= startNode.transform;
		
		colObj = GameObject.Find("collision");
		col_trans = colObj.transform;
		
		rot_follow	= GameObject.Find("proxy_r360").transform;
		
		if(advaceShadowEnabled){
			sm1			= Utils.FindChildByName(g_proxy, "skater_mesh").transform;
			sm2			= Utils.FindChildByName(g_proxy, "board_mesh").transform;
		}
		
		sk_obj		= Utils.FindChildByName(r_proxy, "skater_mesh").transform;
		// Reading renderer.material gives this renderer its own material instance, so texture
		// swaps affect only this skater.
		sk_mat		= sk_obj.renderer.material;
		
		board_obj	= Utils.FindChildByName(r_proxy, "board_mesh").transform;
		board_mat	= board_obj.renderer.material;
		
		
		r_trans		= r_proxy.transform;
		g_trans		= g_proxy.transform;
		m_trans		= m_proxy.transform;
		t_trans		= Utils.FindChildByName(m_proxy, "proxy_terrainmapper").transform;
		
		cam_trans	= cam.transform;
		cb_root_trans = cambox_root.transform;
		
		cb_tail_trans = Utils.FindChildByName(cambox_root, "proxy_cambox_tail").transform;
		
		campos_1	= Utils.FindChildByName(cambox_root, "proxy_campos_1").transform;
		campos_2	= Utils.FindChildByName(cambox_root, "proxy_campos_2").transform;
		campos_3	= Utils.FindChildByName(cambox_root, "proxy_campos_3").transform;
		
		campos_end	= Utils.FindChildByName(m_proxy, "proxy_campos_end").transform;
		
		bf_trans	= Utils.FindChildByName(m_proxy, "proxy_colbox_f").transform;
		bb_trans	= Utils.FindChildByName(m_proxy, "proxy_colbox_b").transform;
		
		bl_trans	= Utils.FindChildByName(m_proxy, "proxy_colbox_l").transform;
		br_trans	= Utils.FindChildByName(m_proxy, "proxy_colbox_r").transform;
		
		//_____________________ objs
		
		// flag to determine the state of multitask
		inAir 		= false;
		isSwitched 	= false; 
		isSpin 		= false;
		isPlaying 	= false; 
		isTrick 	= false;
		
		isGrind 	= false; 
		isSwitchJump= false;
		isBalance	= false;
		isPlant		= false;
		isOkToInterrupt	= true;
		
		isMoving 	= false;
		isOkToPass	= true;
		isOkToLand	= true;
		isOkToCast 	= true;
		isRevert	= false;
		isBoost		= false; // if true player gets a boost of speed
		
		mySpeed 	= 0; 
		
		myStat 		= "idle";
		currentAnim	= "idle";
		nextAnim	= "idle";
		animOverride = 0;
		animClass	= "land";

		blendFactor = 0.2f;
		
		// hold events
		jumpHold	= false;
		kickHold	= false;
		grabHold	= false;
		spinHoldL	= 0;
		spinHoldR	= 0;
		brakeHold	= 0;
		
		// timers
		last_U		= 100;
		last_D		= 100;
		last_L		= 100;
		last_R		= 100;
		
		last_1		= 1000;
		last_2		= 1000;
		last_3		= 1000;
		last_4		= 1000;
		
		hold_2		= false;
		cfollowType = 0;
		
		pop			= 0.0f;
		spinRate	= 0;
		// Spin counting starts against the front box.
		spinPeg		= bf_trans;
		spinLock	= "none";
		spinCount	= 0;
		lastAngle	= 0f;
		
		manualTrick	= "none";
		plantTrick	= "none";
		
		fx			= 0;
		fy 			= 0;
		px			= "left";
		bumpCount	= 0;
		castLength	= 50;
		
		surfaceType	= "normal";
		lastSurface	= "normal";
		
		isAlignedToSwitch = false;
		isswitchArea= false;
		switchAngle	= 180f;
		
		elapsedTime	= Time.time;
		bailCount	= 0;
		lastBailTime = 0;
		
		// Needs skater_mesh, which is resolved above.
		init_animations();
		
		// Rail setup runs after the handlers' Init calls.
		rail_script.apply_colliders();
		rail_script.init_rails();
		rail_script.init_points();
		rail_script.init_achievement();
		
		restartPos	= start_node.position;
		restartRot	= start_node.eulerAngles;
		
		// game parameters
		gMode		= "game";
		// Multiplayer rounds use their own length.
		if(CONST.GAME_MODE == GameMode.MultiPlayer){
			gTime		= CONST.MM_GAME_TIME;
		} else {
			gTime		= CONST.GAME_TIME;
		}
		tmins		= 0;
		tsecs		= 60;
		// Stays paused until StartGame.
		gPause		= true;
		gPauseFrame = 0;
		isReadyToEnd = false;
		isExiting	= false;
		cVec		= Vector3.up;
		
		vRot		= 0;
		navMode		= "normal";
		cam.enabled = false;
		
		// The start node position is lowered by 5 units for single-player use; restart in
		// multiplayer uses the start node directly.
		restartPos	= new Vector3(restartPos.x, restartPos.y-5, restartPos.z);
		
		// All proxies and the camera rig begin together so the first frames do not smooth across a
		// gap.
		m_trans.position = restartPos;
		m_trans.eulerAngles = new Vector3(0, 0, 0);
		
		r_trans.position = m_trans.position;
		r_trans.rotation = m_trans.rotation;
		
		g_trans.position = m_trans.position;
		g_trans.rotation = m_trans.rotation;
		
		sr2_trans.position = m_trans.position;
		sr2_trans.rotation = m_trans.rotation;
		
		cb_root_trans.position = m_trans.position;
		cb_root_trans.rotation = m_trans.rotation;
		
		cam_trans.position = cb_tail_trans.position;
		cam_trans.rotation = cb_tail_trans.rotation;
	}
	
	
	GameObject CreateShadow ()
	{
		// The advanced prefab carries skater and board shadow meshes; the other carries a single
		// shadow.
		if(advaceShadowEnabled){
			return Instantiate( Resources.Load("Prefabs/3D/character_shadow")) as GameObject;
		}
		return Instantiate( Resources.Load("Prefabs/3D/Board_Shadow")) as GameObject;
	}
	
	/**
	 * Adjust animation speed to prevent screen tear...
	 */
	void init_animations(){
		
		//KICKFLIP
		skater_mesh.animation["kick_kickflip"].speed = 1.1f;
		skater_mesh.animation["kick_nollie_kickflip"].speed = 1.15f;
		
		//HEELFLIP
		skater_mesh.animation["kick_heelflip"].speed = 1.15f;
		skater_mesh.animation["kick_nollie_heelflip"].speed = 1.15f;
		
		// IMPOSSIBLE
		skater_mesh.animation["kick_impossible"].speed = 1f;
		
		// 360 Shuv it FS
		skater_mesh.animation["shoveit_FS"].speed = 1.2f;
		
		// GRAB
		skater_mesh.animation["judo_end"].speed = 1.1f;
	}
	
	/// <summary>
	/// Called to begin play. It unpauses, runs restart, and in Career and Multiplayer starts
	/// update_time every second after a one-second delay; other modes show a fixed 00:00 clock.
	/// </summary>
	public void StartGame () {
		// called from gui handler to start the main engine
		gPause = false;

		restart();
		
		// in some modes the timer is disabled
		if(CONST.GAME_MODE == GameMode.Career || CONST.GAME_MODE == GameMode.MultiPlayer){
			InvokeRepeating("update_time", 1, 1);
		} else {
			score_script.display_text("00:00", "time");
		}
		
		sCommand = "idle";
		push_command();
		
		ui_script.ChangeUIMode(CONST.NORMAL_MODE);
	}

	/// <summary>
	/// Per-frame order: GUI update, input and push boost only outside a bail, then movement and
	/// animation blending. In "roundend" mode end_game runs every frame instead of input, and the
	/// stick is reset so no input carries over.
	/// </summary>
	void Update () {

		if(gPause){return;}
		
		// main game functions
		if(gMode == "game"){
			ui_script.update_UI();
			
			if(myStat != "bail"){
				check_keys();
				boost_skater();
			} else {
				// During a bail the GUI's active button is cleared, so no button shows as pressed.
				ui_script.activeButton = ButtonInput.NotActive;	
			}
		// roundend functions
		} else if(gMode == "roundend"){
			end_game();
			
			// reset stick
			ui_script.reset_stick();
			ui_script.reset_values();
		}
		
		
		// post process
		if(isExiting){
			mySpeed=0;
		}
		
		move_skater();
		
		
		
		blend_animations();
	}
	
	/// <summary>
	/// Public push entry. A push starts only on the ground, idle, not grinding or balancing, and
	/// with the board's roll within CONST.MAX_PUSH_ANGLE.
	/// </summary>
	public void push_skater () {
		if(inAir){return;}
		
		// Angle of the board's right axis from world up, minus 90, is the sideways roll: 0 on flat
		// ground, or 10 when the right axis sits 100 degrees from up.
		float angle = Mathf.Abs(Vector3.Angle(m_trans.right, Vector3.up) - 90);
		
		if (!isGrind && !isBalance && myStat == "idle" && angle <= CONST.MAX_PUSH_ANGLE) {
			sCommand = "up";
			push_command();
		}
	}
	
	/// <summary>
	/// Scales the cap on push speed. A bump sets it to 0, and boost_skater eases it back toward 1
	/// at CONST.BUMP_SPEED_FACTOR per second.
	/// </summary>
	float bumpFactor = 1.0f;
	/// <summary>
	/// Adds speed during the second half of the push_cycle clip, only on normal surfaces and only
	/// within the push roll limit; isBoost reports whether this frame boosted.
	/// </summary>
	private void boost_skater(){
		float animTime = skater_mesh.animation["push_cycle"].time;
		
		switch(surfaceType){
		case "normal":
			
			float angle = Mathf.Abs(Vector3.Angle(m_trans.right, Vector3.up) - 90);
		
			if(skater_mesh.animation.IsPlaying("push_cycle") && angle <= CONST.MAX_PUSH_ANGLE)
			{
				// AnimationState.time is in seconds, so only clip time beyond 0.5 s adds speed.
				if(animTime > 0.5f){
					bumpFactor = Mathf.Lerp(bumpFactor, 1.0f, Time.deltaTime * CONST.BUMP_SPEED_FACTOR);
					
					// boost the push and also factor in the bump
					float convertedSpeed = Mathf.Lerp(CONST.MIN_PUSH_SPEED, CONST.MAX_PUSH_SPEED, pressureY);
					// Per-frame gain is the pressure-chosen push speed times 60*deltaTime, capped
					// at userProfileSpeed*bumpFactor. Because Min is used, a low bumpFactor right
					// after a bump also pulls mySpeed down to the cap.
					mySpeed = Mathf.Min(mySpeed + (convertedSpeed * 60 * Time.deltaTime), userProfileSpeed * bumpFactor);
					isBoost = true;
				}
			} else {
				isBoost = false;
			}
			break;
		default:
			 isBoost = false;
			break;
		}
	}
	
	/// <summary>
	/// Toggles pause in game mode, except during a bail. Pausing freezes the current clip on both
	/// meshes and cancels the pending releaseLock; resuming restores the saved speed and, if a
	/// timed state was playing, schedules releaseLock again for the clip's full length.
	/// </summary>
	public void pause_game () {
		
		switch(gMode){
		case "game":
			if(myStat == "bail"){return;}
			
			if(!gPause){
				gPause = true;
				gPauseFrame = skater_mesh.animation[nextAnim].speed;
				skater_mesh.animation[nextAnim].speed = 0;
				shadow_mesh.animation[nextAnim].speed = 0;
				
				CancelInvoke("releaseLock");
			} else if(gPause){
				gPause = false;
				skater_mesh.animation[nextAnim].speed = gPauseFrame;
				shadow_mesh.animation[nextAnim].speed = gPauseFrame;
				
				if(!isPlaying){return;}
				
				Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
			}
			
			break;	
		}
	}
	
	/// <summary>
	/// Moves the camera rig after all movement this frame. The root follows the master, the tail
	/// eases toward a target picked by state, and the camera copies the tail.
	/// </summary>
	private void LateUpdate(){
		if(gPause){return;}
		
		
		// Except on surfaces whose name contains "ramps_", the ground proxy takes the visible
		// model's x and z and keeps its own height.
		if(colName != null && colName.IndexOf("ramps_") <= -1){
			g_trans.position = new Vector3(r_trans.position.x, g_trans.position.y, r_trans.position.z );
		}
		
		float lerpSmooth	= 0;
		float slerpSmooth	= 0;
		
		// Smoothing factors per 60 fps frame: follow type 0 uses 0.1 for height and 0.05 for
		// rotation, or 0.03 during a switch jump; type 1 uses 0.05 and 0.02.
		switch(cfollowType){
		case 0:
			lerpSmooth = 0.1f;
			
			if(isSwitchJump){
				slerpSmooth = 0.03f;
			} else {
				slerpSmooth = 0.05f;
			}
			break;
		case 1:
			lerpSmooth = 0.05f;
			slerpSmooth = 0.02f;
			break;
		}
		
		// Factors are multiplied by 60*deltaTime, so 0.1 closes 10% of the gap per frame at 60 fps
		// whatever the frame rate.
		Vector3 rp = Vector3.Lerp(cb_root_trans.position, m_trans.position, lerpSmooth*60*Time.deltaTime);
		Quaternion rq = Quaternion.Slerp(cb_root_trans.rotation, m_trans.rotation, slerpSmooth*60*Time.deltaTime);
		
		cb_root_trans.position = new Vector3(m_trans.position.x, rp.y, m_trans.position.z);
		cb_root_trans.eulerAngles = rq.eulerAngles;
		
		Transform desiredPos = null;
		
		if(isGrind){
			
			desiredPos = campos_2;
			
			if(!isSwitched){
				// While grinding, campos_2 slides sideways at 12 units per second to +5, or to -5
				// when switched, so the camera swings to one side of the rail.
				desiredPos.localPosition = new Vector3(Mathf.Min(desiredPos.localPosition.x+(12*Time.deltaTime), 5), desiredPos.localPosition.y, desiredPos.localPosition.z);
			} else if(isSwitched){
				desiredPos.localPosition = new Vector3(Mathf.Max(desiredPos.localPosition.x-(12*Time.deltaTime), -5), desiredPos.localPosition.y, desiredPos.localPosition.z);
			}
		
		} else if(isSwitchJump){
			
			if(switchJumpDir == "up"){
				desiredPos = campos_3;
			} else {
				desiredPos = campos_1;
			}

		} else if(myStat == "roundend"){

			if(!isSwitched){
				// At round end the end camera sits 20 units to the side matching the stance and
				// looks at a point 10 units above the master.
				campos_end.localPosition = new Vector3(20, campos_end.localPosition.y, campos_end.localPosition.z);
			} else if(isSwitched){
				campos_end.localPosition = new Vector3(-20, campos_end.localPosition.y, campos_end.localPosition.z);
			}
			
			Vector3 targetPos = new Vector3(m_trans.position.x, m_trans.position.y + 10, m_trans.position.z);
			
			campos_end.LookAt(targetPos, Vector3.up);
			
			desiredPos = campos_end;
		} else {

			desiredPos = campos_1;
		}
		
		// Backward axis of the chosen target; the speed pull-back moves the target along it.
		Vector3 fwd				= desiredPos.rotation * -Vector3.forward;
		
		currentDistance = Mathf.SmoothDamp(currentDistance, pressureY * CONST.CAM_SPEED_FX_DIST, ref distanceVelocity, CONST.CAM_SPEED_FX_TIME);
		
		// Grinds and balances use no pull-back.
		if(isGrind || isBalance){
			currentDistance = 0;
		}
		
		Vector3 lerpedPos		= Vector3.Lerp(cb_tail_trans.position, desiredPos.position + (fwd * currentDistance), 1.5f * Time.deltaTime);
		// Rotation follows faster at speed: the factor is max(1, mySpeed)*0.025 per 60 fps frame,
		// so speed 2 gives 0.05.
		Quaternion lerpedRot	= Quaternion.Slerp(cb_tail_trans.rotation, desiredPos.rotation, Mathf.Max(1, mySpeed) * 0.025f*60*Time.deltaTime);
		
		cb_tail_trans.position	= lerpedPos;
		cb_tail_trans.rotation	= lerpedRot;
		
		cam_trans.position = cb_tail_trans.position;
		
		cam_trans.eulerAngles = new Vector3(cb_tail_trans.eulerAngles.x, cb_tail_trans.eulerAngles.y, cb_tail_trans.eulerAngles.z);
		
		// The slow follow lasts until fTimer reaches 1 at 0.6 per second, then normal smoothing
		// returns.
		if(cfollowType > 0){
			if(fTimer < 1)
			{
				fTimer = Mathf.Min(fTimer + (0.6f * Time.deltaTime), 1);
			} else {
				cfollowType = 0;
				fTimer = 0;
			}
		}
	}
	
	/// <summary>
	/// Picks the first held direction in the order up, down, left, right; with none held,
	/// dirPressed stays empty.
	/// </summary>
	private void check_key_combo(){
		
		dirPressed = string.Empty;
		
		if(button_U){
			dirPressed = "U";
		} else if(button_D){
			dirPressed = "D";
		} else if(button_L){
			dirPressed = "L";
		} else if(button_R){
			dirPressed = "R";
		} 
	}
	
	/// <summary>
	/// Turns button states into commands on press and release edges. Directions run first and may
	/// queue manualTrick or plantTrick; a fresh press of any action button then clears those queues
	/// and the press gaps, so a double tap must come just before landing or wall contact.
	/// </summary>
	private void check_keys () {
		float spinF;
		
		// up
		if(!button_U){
			hold_U = false;
		} else if(button_U){
			// The gap is measured only on the first frame of a press.
			if(!hold_U){
				// this is for implementing manual trick
				timeDiff_U			= Mathf.Abs(Time.time - last_U);
				last_U				= Time.time;
			}
			
			if(inAir){
				
				// In the air, two presses of up within 0.3 s queue the nose manual that push_land
				// plays on landing.
				if(timeDiff_U < 0.3){
					manualTrick = "trickBU";
				}
			}
			
			hold_U				= true;
			
		}
	
		
		// apply brake
		if(!button_D){
			brakeHold = 0;
			hold_D = false;
		} else if(button_D){
			// Grows by about 60 per second while held.
			brakeHold += 1 * 60 * Time.deltaTime;
			
			if(!hold_D){
				timeDiff_D	= Mathf.Abs(Time.time - last_D);
				last_D		= Time.time;
			}
			
			if(!inAir){
				// Braking needs the ground, forward speed, about a sixth of a second of hold and
				// neither side pressed.
				if(mySpeed > 0 && brakeHold >= 10 && !button_L && !button_R){
					sCommand	= "down";
					push_command();
				}
			} else if(inAir){
				// In the air, two presses of down within 0.3 s queue the other manual.
				if(timeDiff_D < 0.3){
					manualTrick = "trickBD";
				}
			}
			
			hold_D				= true;
		}
		
			
		// spin dir

		if(isSwitchJump){
			spinF = (CONST.VERT_SPIN_RATE * userProfileSpin);
		}else {
			spinF = (Mathf.Min(CONST.MIN_SPIN_RATE + mySpeed, CONST.MAX_SPIN_RATE) * userProfileSpin);
		}
		
		// During a bail the ground proxy takes the visible model's rotation.
		if(myStat == "bail"){
			g_trans.rotation = r_trans.rotation;
		}
		
		// pressureX scales the spin from 0 at no pressure to the full rate at 1.
		float finalSpin = Mathf.Lerp(0, spinF, pressureX);
		
		// to left
		if(!button_L){
			spinHoldL	= 0;
			hold_L 		= false;
			
			// Letting go of left ends a left lean by returning to idle with the priority cleared.
			if(myStat == "lean_left"){
				animOverride = 0;
				sCommand = "idle";
				push_command();
			}
			
		} else if(button_L){
			
			if(!hold_L){
				timeDiff_L		= Mathf.Abs(Time.time - last_L);
				last_L			= Time.time;
			} 
			
			if(!button_R && myStat != "bail" && !isGrind && !isBalance) {
				
				// Air spin: after CONST.SPIN_DELAY of hold, the visible model turns left by
				// finalSpin per 60 fps frame, and each step is checked for a completed half turn.
				if(inAir && !isRestarting){
					
					isSpin = true;
					spinHoldL	= spinHoldL + 1*60*Time.deltaTime;
					
					if(spinHoldL >= CONST.SPIN_DELAY){
						r_trans.Rotate(0, -finalSpin*60*Time.deltaTime, 0);
						
						count_spins();
					}
					
					// end spin code
				} else {
					// post flip tricks
					if(timeDiff_L < 0.3 && prevAnim == "crouch" && !kickHold && !jumpHold) {
						if(!isBalance){
							plantTrick = "trickBL";
						}
						
					} else {
						// Otherwise the left button leans, which turns to a kick turn when the
						// skater is at rest.
						if(!isGrind && !isBalance){
							sCommand = "lean_left";
							push_command();
						}
					}
				}
			}
			
			hold_L = true;
		}
		
		// to right
		if(!button_R){
			spinHoldR = 0;
			hold_R = false;
			
			// Letting go of right ends a right lean in the same way.
			if(myStat == "lean_right"){
				animOverride = 0;
				sCommand = "idle";
				push_command();
			}
			
		} else if(button_R) {
			
			if(!hold_R){
				timeDiff_R = Mathf.Abs(Time.time - last_R);
				last_R = Time.time;
			} 
			
			if(!button_L && myStat != "bail" && !isGrind && !isBalance){
				
				// Air spin to the right, mirroring the left case with a positive yaw.
				if(inAir  && !isRestarting){
					
					isSpin = true;
					spinHoldR	= spinHoldR + 1*60*Time.deltaTime;
					
					if(spinHoldR >= CONST.SPIN_DELAY){
						r_trans.Rotate(0, finalSpin*60*Time.deltaTime, 0);
						count_spins();
					}
					
					// end spin code
				} else {
					// post flip tricks
					if(timeDiff_R < 0.3f && prevAnim == "crouch" && !kickHold && !jumpHold) {
						if(!isBalance){
							plantTrick = "trickBR";
						}
						
					} else {
						if (!isGrind) {
							if(!isBalance){
								sCommand		= "lean_right";
								push_command();
							}
						} else if(isGrind){
							// While grinding, right turns balance_ptr by up to 2 degrees per 60
							// fps frame, scaled by pressureX.
							balance_ptr.Rotate(0, Mathf.Lerp(0, 2.0f, pressureX) * 60 * Time.deltaTime, 0);
						}
						
					}
				}
			}
			
			hold_R = true;
		}
		
		// 2 -> grind tricks
		if(!button_2){
			hold_2 = false;
		} else if(button_2) {
			// A fresh press of button 2 clears the double-tap queues and, when not balancing or
			// grinding, asks rail_script for a grind named after the held direction.
			if(!hold_2){
				timeDiff_U = 1000;
				timeDiff_D = 1000;
				timeDiff_L = 1000;
				timeDiff_R = 1000;
				
				manualTrick = "none";
				plantTrick = "none";
				
				if(!isBalance){
					if(!isGrind){
						check_key_combo();
						
						float dist		= Vector3.Distance (m_trans.position, rail_script.lastPos);
						// No grind is requested within 12 units of rail_script.lastPos or during a
						// bail.
						if(dist > 12 && myStat != "bail"){
							spinCount = 0;
							rail_script.grindTrick = "trick2"+dirPressed;
							rail_script.resetTrick = true;
							rail_script.find_node();
						}
					}
				}
			}
		}
		
		
		// add kick flip or impossible with input from any direction
		if(!button_3){
			if(kickHold){
				// Releasing button 3 from a grounded crouch pops a kick trick: pop is the larger
				// of CONST.MIN_KICK_POP and the Ollie stat above speed 0.5, otherwise 4.5.
				if(!inAir){
					if(myStat == "crouch"){
						RRDebug.Log("inAir-> point6");
						
						if(mySpeed > 0.5f){
							pop = Mathf.Max(CONST.MIN_KICK_POP, userProfileOllie);
						} else {
							pop = 4.5f;
						}
						
						// A one-frame lift of 90*deltaTime, 1.5 units at 60 fps.
						m_trans.Translate(0,90*Time.deltaTime, 0, Space.Self);
						
						check_key_combo();
						
						sCommand = "trick3"+dirPressed;
						push_command();
					}
				} else if(myStat == "crouch") {
					RRDebug.Log("isOkToInterrupt-> point7");
					
					check_key_combo();
					
					sCommand = "trick3"+dirPressed;

					push_command();
				}
			}
			
			kickHold=false;
			
		} else if(button_3){
			if(!kickHold){
				
				timeDiff_U = 1000;
				timeDiff_D = 1000;
				timeDiff_L = 1000;
				timeDiff_R = 1000;
				
				manualTrick = "none";
				plantTrick = "none";
				
				if(!inAir){
					// A fresh press of button 3 on the ground crouches, unless bailing or locked.
					if(myStat != "bail" && isOkToInterrupt){
						RRDebug.Log("isOkToInterrupt-> point2");
						sCommand = "crouch";
						push_command();
					}
				} else if(inAir){

					// A fresh press in the air plays the kick trick at once, as long as there is
					// forward speed.
					if(mySpeed > 0){
						RRDebug.Log("inAir-> point1");

						check_key_combo();
						sCommand = "trick3"+dirPressed;
						
						push_command();	
					}
				}

				// Kicking off a grind ends it, blocks ramp grind contact for CONST.VERT_LOCK_TIME
				// and moves the skater 1.5 units sideways and up at 60 fps before the kick trick.
				if(isGrind){
					RRDebug.Log("isGrind-> point3");
					isVertLocked = true;
					CancelInvoke("UnlockVertLock");
					Invoke("UnlockVertLock", CONST.VERT_LOCK_TIME);
					
					release_balance_grind("grind", 0);

					if(mySpeed > 0.5){
						pop = Mathf.Max(CONST.MIN_KICK_POP, userProfileOllie);
					} else {
						pop = 4.5f;
					}
					m_trans.Translate(90*Time.deltaTime,90*Time.deltaTime, 0, Space.Self);

					check_key_combo();
					
					sCommand = "trick3"+dirPressed;
					
					push_command();
					
				}
				
				if(isBalance){
					
					// During a plant, button 3 only ends the plant; during a manual it ends the
					// manual silently and kicks a trick with a new pop.
					if(isPlant){
						release_balance_grind("balance", 0);
					} else {
						RRDebug.Log("isBalance-> point4");
						release_balance_grind("balance", 2);
						
						if(mySpeed > 0.5f){
							pop = Mathf.Max(CONST.MIN_KICK_POP, userProfileOllie);
						} else {
							pop = 4.5f;
						}
						
						m_trans.Translate(0,90*Time.deltaTime, 0, Space.Self);
						
						check_key_combo();
						
						sCommand = "trick3"+dirPressed;
						
						push_command();
					}
				}
				
				kickHold = true;
			} else if(!inAir && myStat == "idle"){
				RRDebug.Log("crouch-> point5");
				sCommand = "crouch";
				push_command();
			}
		}
		
		// grab tricks
		if(!button_1){
			
			// Releasing button 1 mid-air ends the matching grab. An unmatched state leaves
			// sCommand at "none" from the last push_command, so nothing plays.
			if(grabHold){
				if(inAir){
					
					switch(myStat){
					case "trick1":
						sCommand = "trick1_end";
						break;
					case "trick1U":
						sCommand = "trick1U_end";
						break;
					case "trick1D":
						sCommand = "trick1D_end";
						break;
					case "trick1L":
						sCommand = "trick1L_end";
						break;
					case "trick1R":
						sCommand = "trick1R_end";
						break;
					}
					
					push_command();
				}
				
				grabHold=false;
			}
		} else if(button_1){
			
			if(!grabHold){
				timeDiff_U = 1000;
				timeDiff_D = 1000;
				timeDiff_L = 1000;
				timeDiff_R = 1000;
				
				manualTrick = "none";
				plantTrick = "none";
				
				// A fresh press of button 1 grabs in the air or plays a ground grab flip trick
				// such as the boneless.
				if(inAir){
					
					check_key_combo();
					
					sCommand = "trick1"+dirPressed;
					push_command();
					
				} else {
					
					check_key_combo();
					
					sCommand = "trick1G"+dirPressed;
					push_command();
				}
				
				// Grabbing from a grind ends it, blocks ramp grind contact, shifts the skater
				// sideways and plays the ground grab.
				if(isGrind){
					isVertLocked = true;
					CancelInvoke("UnlockVertLock");
					Invoke("UnlockVertLock", CONST.VERT_LOCK_TIME);

					release_balance_grind("grind", 0);

					animOverride = 0;
					m_trans.Translate(90*Time.deltaTime,0, 0, Space.Self);
					
					check_key_combo();
					
					sCommand = "trick1G"+dirPressed;
					
					push_command();
					
				}
				
				// Any grab press ends a balance through the normal release.
				if(isBalance){
					release_balance_grind("balance", 0);
				}
				
				grabHold=true;
				
			}
		}
		
		// ollie tricks
		if(!button_4){
			if(jumpHold){
				if(!inAir){
					// An ollie on release needs the ground and a terrain rotation with Euler
					// angles summing under 1 degree in magnitude.
					if(lastSurfaceRot.eulerAngles.magnitude < 1f){
						check_key_combo();
						sCommand = "trick4"+dirPressed;
						push_command();
					}
				}
				
				// Releasing button 4 on a grind ends it with a jump; pop is set to 3.4 after the
				// command.
				if(isGrind){
					isVertLocked = true;
					CancelInvoke("UnlockVertLock");
					Invoke("UnlockVertLock", CONST.VERT_LOCK_TIME);
					
					release_balance_grind("grind", 0);
					
					m_trans.Translate(90*Time.deltaTime,90*Time.deltaTime, 0, Space.Self);
					
					check_key_combo();
					sCommand = "trick4"+dirPressed;
					push_command();
					
					pop = 3.4f;
				}
				
				// Releasing button 4 during a balance ends it silently and ollies.
				if(isBalance){
					release_balance_grind("balance", 2);
					
					check_key_combo();
					sCommand = "trick4"+dirPressed;
					push_command();
				}
				
				jumpHold = false;
			}
		} else if(button_4){
			if(!jumpHold){
				timeDiff_U = 1000;
				timeDiff_D = 1000;
				timeDiff_L = 1000;
				timeDiff_R = 1000;
				
				manualTrick = "none";
				plantTrick = "none";
				
				// A fresh press of button 4 crouches on the ground and ends a plant.
				if(!inAir){
					sCommand = "crouch";
					push_command();
				}
				
				if(isBalance){
					if(isPlant){
						release_balance_grind("balance", 0);
					}
				}
				
				jumpHold = true;
			} else if(!inAir && myStat == "idle" && myStat != "crouch"){
				sCommand = "crouch";
				push_command();
			}
			
			if(!inAir){
				// Each grounded frame with button 4 held charges pop by 1, up to the Ollie stat.
				pop = Mathf.Min(pop + 1, userProfileOllie);
			}
		}
	
	}
	
	/// <summary>
	/// Invoked after CONST.VERT_LOCK_TIME to allow ramp grind contact again.
	/// </summary>
	private void UnlockVertLock () {
		RRDebug.Log("UnlockVertLock -> " + Time.time);
		isVertLocked = false;
	}
	
	/*
	 * on counting the spin,
	 * the rotation must exceed 120 degrees.
	 */
	private void count_spins () {
		// Called after each spin step. Counts reach at most 6, a grind or balance sets the count
		// back to 0, and the multiplier rises 1.25 at one count plus 0.25 per extra count, so 3
		// counts give 1.75.
		float angle;
		if(!isSwitchJump){
			// Off switch walls, a count needs the visible forward to be more than 120 degrees from
			// spinPeg's forward; spinPeg then swaps to the other box, so the next count is
			// measured from it.
			angle = Vector3.Angle(r_trans.forward, spinPeg.forward);
			
			if(angle > 120){
				spinCount		= Mathf.Min(spinCount + 1, 6);
				
				if(isGrind || isBalance)
				{
					spinCount		= 0;	
				}
				
				score_script.format_string(spinCount.ToString(), "newtrick");
				// Only this branch marks the trick as not landed on the score handler.
				score_script.trick_landed = false;
				switch(spinCount){
				case 1:
					score_script.increase_multiplier(1.25f);
					break;
				case 2:
					score_script.increase_multiplier(1.50f);
					break;
				case 3:
					score_script.increase_multiplier(1.75f);
					break;
				case 4:
					score_script.increase_multiplier(2.00f);
					break;
				case 5:
					score_script.increase_multiplier(2.25f);
					break;
				case 6:
					score_script.increase_multiplier(2.50f);
					break;
				}
				
				switch(spinPeg.name){
					case "proxy_colbox_f":
						spinPeg = bb_trans;
						break;
					case "proxy_colbox_b":
						spinPeg = bf_trans;
						break;
				}
			}	
		} else if(isSwitchJump){
			
			// On a switch jump the reference is cVec, which flips between up and down after each
			// count.
			angle = Vector3.Angle(r_trans.forward, cVec);
			
			if(angle > 120){
				spinCount		= Mathf.Min(spinCount + 1, 6);
				
				if(isGrind || isBalance)
				{
					spinCount		= 0;	
				}
				
				score_script.format_string(spinCount.ToString(), "newtrick");
				switch(spinCount){
				case 1:
					score_script.increase_multiplier(1.25f);
					break;
				case 2:
					score_script.increase_multiplier(1.50f);
					break;
				case 3:
					score_script.increase_multiplier(1.75f);
					break;
				case 4:
					score_script.increase_multiplier(2.00f);
					break;
				case 5:
					score_script.increase_multiplier(2.25f);
					break;
				case 6:
					score_script.increase_multiplier(2.50f);
					break;
				}
				
				if(cVec == Vector3.up){
					cVec = Vector3.down;
				} else if(cVec == Vector3.down){
					cVec = Vector3.up;
				}
			}	
		}
	}
	
	/// <summary>
	/// Maps sCommand to a clip name and a priority level for play_animation, then sets sCommand to
	/// "none" so a command runs once. Levels rise from idle 1 and lean or brake 2 through air
	/// tricks 6, landings 8 and grinds 9 to bail 20 and round end 100; an unknown command does
	/// nothing.
	/// </summary>
	public void push_command () {

		switch(sCommand){
			case "idle":
				play_animation("idle", 1);
				break;
			case "boredA":
				play_animation("boredA", 1);
				break;
			case "boredB":
				play_animation("boredB", 1);
				break;
			case "boredC":
				play_animation("boredC", 1);
				break;
			case "idle_air":
				play_animation("idle_air", 1);
				break;
			case "up":						// push now
				play_animation("push", 3);
				break;
			case "down":
				play_animation("brake", 2);
				break;
			case "lean_forward":
				play_animation("lean_forward", 2);
				break;
			case "lean_back":
				play_animation("lean_back", 2);
				break;
			case "lean_left":
				play_animation("lean_left", 2);
				break;
			case "lean_right":
				play_animation("lean_right", 2);
				break;
			case "crouch":
				play_animation("crouch", 4);
				break;
			case "bounce":
				play_animation("bounce", 5);
				break;
			case "land":
				play_animation("land", 8);
				break;
			case "offbalanceR":
				play_animation("offbalanceR", 8);
				break;
			case "offbalanceL":
				play_animation("offbalanceL", 8);
				break;
			case "revert":
				play_animation("revert", 8);
				break;
			case "bail":
				play_animation("bail", 20);
				break;
			case "trick4U":
				play_animation("trick4U", 6);
				break;
			case "trick4D":
				// "trick4D" and "trick4" both play the plain ollie.
				play_animation("ollie", 5);
				break;
			case "trick4L":					// toy machine
				play_animation("trick4L", 6);
				break;
			case "trick4R":					// front board
				play_animation("trick4R", 6);
				break;
			case "trick4":
				play_animation("ollie", 5);
				break;
			case "trickBU":					// balance N S
				play_animation("trickBU", 9);
				break;
			case "trickBD":					// balance N S
				play_animation("trickBD", 9);
				break;
			case "trickBL":					// plant board
				play_animation("trickBL", 9);
				break;
			case "trickBR":					// plant board
				play_animation("trickBR", 9);
				break;
			case "trickBU_end":				// balance N S
				play_animation("trickBU_end", 10);
				break;
			case "trickBD_end":				// balance N S
				play_animation("trickBD_end", 10);
				break;
			case "trickBL_end":				// plant board
				play_animation("trickBL_end", 10);
				break;
			case "trickBR_end":				// plant board
				play_animation("trickBR_end", 10);
				break;
			case "trick1U":					// rocket
				play_animation("trick1U", 6);
				// trickType is recorded even when play_animation refuses the clip.
				trickType = "grab";
				break;
			case "trick1D":					// benihana
				play_animation("trick1D", 6);
				trickType = "grab";
				break;
			case "trick1L":					// judo
				play_animation("trick1L", 6);
				trickType = "grab";
				break;
			case "trick1R":					// stalefish
				play_animation("trick1R", 6);
				trickType = "grab";
				break;
			case "trick1":					// method
				play_animation("trick1", 6);
				trickType = "grab";
				break;
			case "trick1U_end":				// rocket
				play_animation("trick1U_end", 7);
				break;
			case "trick1D_end":				// benihana
				play_animation("trick1D_end", 7);
				break;
			case "trick1R_end":				// stalefish
				play_animation("trick1R_end", 7);
				break;
			case "trick1L_end":				// judo
				play_animation("trick1L_end", 7);
				break;
			case "trick1_end":				// method
				play_animation("trick1_end", 7);
				break;
			case "trick1GU":				// airwalk
				play_animation("trick1GU", 7);
				trickType = "grab";
				break;
			case "trick1GD":				// shuvit
				play_animation("trick1GD", 7);
				trickType = "grab";
				break;
			case "trick1GL":				// fingerflip
				play_animation("trick1GL", 7);
				trickType = "grab";
				break;
			case "trick1GR":
				play_animation("trick1GR", 7);
				trickType = "grab";
				break;
			case "trick1G":					// boneless
				play_animation("trick1G", 7);
				trickType = "grab";
				break;
			case "trick1GU_end":			// airwalk
				play_animation("trick1GU_end", 7);
				break;
			
			case "trick2U":					// grind nose
				play_animation("trick2U", 9);
				break;
			case "trick2D":					// grind tail
				play_animation("trick2D", 9);
				break;
			case "trick2R":					// slide
				play_animation("trick2R", 9);
				break;
			case "trick2L":					// bfs
				play_animation("trick2L", 9);
				break;
			case "trick2":					// grind 50 50
				play_animation("trick2", 9);
				break;
			case "trick3U":					// kickflip
				play_animation("trick3U", 6);
				trickType = "kick";
				break;
			case "trick3D":					// impossible
				play_animation("trick3D", 6);
				trickType = "kick";
				break;
			case "trick3L":					// heelflip
				play_animation("trick3L", 6);
				trickType = "kick";
				break;
			case "trick3R":					// nollie heelflip
				play_animation("trick3R", 6);
				trickType = "kick";
				break;
			case "trick3":					// kickflip
				play_animation("trick3", 6);
				trickType = "kick";
				break;
			case "roundend":
				play_animation("roundend", 100);
				break;
		}
		
		sCommand = "none";
	}
	
	
	/// <summary>
	/// Applies the sideways shove from wall side rays and runs down the bump timer; when fy reaches
	/// zero, passing is allowed and a bump's navigation block ends.
	/// </summary>
	private void resolve_pos () {
		if(fx > 0) { fx = Mathf.Max(fx - (6 * Time.deltaTime), 0);}
		
		if(fy > 0) {fy = Mathf.Max(fy - (1.8f * Time.deltaTime), 0);} else {
			isOkToPass = true;
			
			switch(navMode){
				case "cancelled_bump":
					navMode = "normal";
					break;
			}
		}
		
		switch(px){
			case "left":
				m_trans.Translate(fx * 60 * Time.deltaTime, 0, 0, Space.Self);
				break;
			case "right":
				m_trans.Translate(-fx * 60 * Time.deltaTime, 0, 0, Space.Self);
				break;
		}
	}
	
	/// <summary>
	/// Turns the skater round on the ground. In the air it does nothing; during a bail or lean it
	/// only stops the skater. rType 0 is a revert and rType 1 a bump. Both play the revert clip,
	/// score it as perfect, flip the master 180 degrees plus an 8-degree offset, toggle stance and
	/// switch the camera to slow follow.
	/// </summary>
	private void rotate_180 (int rType) {
		if(myStat != "bail" && myStat != "lean_right" && myStat != "lean_left"){

			if(!inAir){
				if(isBalance){
					release_balance_grind("balance", 2);
				}
				sCommand	= "revert";
				push_command();
				score_script.check_tricklist("perfect");
			} else if(inAir){
				return;
			}

			// flip switcher
			m_trans.Rotate(0, 180, 0);
			vRot		= m_trans.eulerAngles.y;
			switch_stance();

			float currTime;
			float diffTime;
			
			//When rotate
			switch(rType){
				case 0:
					
					isRevert = true;
					m_trans.Rotate(0, -8, 0);

					break;
				case 1:
					/*-----------------
					 * EVERY BUMP IS COUNTED,
					 * TOO MANY BUMPS IN A ROW RESTART THE SKATER
					 * ----------------*/
					
					switch(bumpCount){
						case  0:
							bumpCount = 1;
							lastBump = Time.time;
							break;
						default:
							currTime = Time.time;
							diffTime = currTime - lastBump;
							
							if(diffTime < CONST.BUMP_TIME_THRESHOLD){
								bumpCount = Mathf.Min(bumpCount + 1, CONST.BUMP_RESET_COUNT);
								lastBump = Time.time;
								RRDebug.Log("bumpCount-> "+ bumpCount);
							} else {
								bumpCount = 0;
								lastBump = Time.time;
							}
							
							// Reaching CONST.BUMP_RESET_COUNT restarts the skater at once, and the
							// rest of the turn is skipped.
							if(bumpCount >= CONST.BUMP_RESET_COUNT){
								bumpCount = 0;
								lastBump = Time.time;
								mySpeed = 0;

								isRestarting = true;
								restart();
								return;

							}
							break;
					}
					
					// After a bump the push cap starts again from 0 and speed is set to
					// CONST.SPEED_AFTER_BUMP.
					bumpFactor = 0.0f;
					m_trans.Rotate(0, -8, 0);
					mySpeed = CONST.SPEED_AFTER_BUMP;
					
					
					break;
			}
			
			// camera follow should be activated here
			cfollowType = 1;
			fTimer = 0;
		} else {
			mySpeed = 0;
		}
	}
	
	
	
	/// <summary>
	/// Toggles between stance and switch by mirroring the three proxies on x and swapping outfit
	/// and board textures. The stance button shows the profile's stance name when the new state
	/// matches it, and "Switch" otherwise.
	/// </summary>
	private void switch_stance () {
		
		if(!isSwitched){
			
			r_trans.localScale = new Vector3(-1, r_trans.localScale.y, r_trans.localScale.z);
			g_trans.localScale = new Vector3(-1, g_trans.localScale.y, g_trans.localScale.z);
			m_trans.localScale = new Vector3(-1, m_trans.localScale.y, m_trans.localScale.z);
			
			isSwitched	= true;
			
			sk_mat.mainTexture = outfitB;
			board_mat.mainTexture = boardB;
			
			// update UI display
			if (currentProfile.StanceState == StanceType.Goofy) {
				score_script.toggle_button_state("stance", "Goofy");
			} else {
				score_script.toggle_button_state("stance", "Switch");
			}

			
		} else if(isSwitched){
			r_trans.localScale = new Vector3(1, r_trans.localScale.y, r_trans.localScale.z);
			g_trans.localScale = new Vector3(1, g_trans.localScale.y, g_trans.localScale.z);
			m_trans.localScale = new Vector3(1, m_trans.localScale.y, m_trans.localScale.z);
			
			isSwitched	= false;
			
			sk_mat.mainTexture = outfitA;
			board_mat.mainTexture = boardA;
			
			// update UI display
			if (currentProfile.StanceState == StanceType.Regular) {
				score_script.toggle_button_state("stance", "Regular");
			} else {
				score_script.toggle_button_state("stance", "Switch");
			}
		}
	}
	
	/// <summary>
	/// Clears the bump run once speed exceeds CONST.BUMP_RESET_SPEED; it runs on every exit of
	/// move_skater.
	/// </summary>
	private void reset_bump_count () {
		if(mySpeed > CONST.BUMP_RESET_SPEED){
			bumpCount = 0;
		}
	}
	
	/// <summary>
	/// Runs each frame after input. It samples the terrain, hands grinds to rail_script, then
	/// branches by surfaceType: walls drive the climb and return, "reset" snaps to a flat pose and
	/// returns, and "normal" runs ground or air physics. Finally it moves the master forward by
	/// speed and copies its position into the visible model.
	/// </summary>
	private void move_skater () {
		
		// A per-second rate of 18 lets the visible model reach the master's rotation within a few
		// frames.
		Quaternion slerped = Quaternion.Slerp(r_trans.rotation, m_trans.rotation, 18 * Time.deltaTime);
		Quaternion lerped = Quaternion.Slerp(r_trans.rotation, m_trans.rotation, 0.24f*Time.deltaTime);

		// survey the terrain where the skater is currently on
		map_terrain();
		
		// Grinding: rail_script moves the master and the visible model copies its rotation. In
		// Career a grind in a valid special area unlocks the trick achievement once per level.
		if(isGrind){
			rail_script.follow_nodes();
			r_trans.rotation = m_trans.rotation;
			
			// adding trick achievement
			if(SkatingAchievementHandler.INSTANCE.HasValidSpecialArea() && 
				CONST.GAME_MODE == GameMode.Career &&
				!currentProfile.HasAchievedByLevel(UnlockKey.Achievement_Sp_Trick, currentProfile.LevelIndex) ){
				RRDebug.Log("Special Trick done!");
				
				int phase = currentProfile.UnlockAchievement(UnlockKey.Achievement_Sp_Trick);
				
				score_script.add_to_msgQ(new MSGPack("trickGoal", UIMSGPriority.P8, string.Empty));
				score_script.add_to_msgQ(new MSGPack("Achievement", UIMSGPriority.P7, string.Empty));
				
				// When that unlock reports phase 4, the next location is unlocked as well.
				if(phase == 4){
					score_script.add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P6, string.Empty));
					currentProfile.UnlockLevel(currentProfile.LevelIndex+1, false);
				}
			}
		}
		
		switch(surfaceType){
			case "normal":
				break;
			case "vert":
			case "switch":	// switch parts
				if(!isGrind){
					// On a switch wall the skater is kept in the air. Climbing loses 1.8 speed per
					// second down to 0.1 and turns to falling at 0.2; falling copies switch_ptr's
					// rotation and gains 0.9 per second up to 2. Position restarts from the ground
					// proxy each frame.
					if(isAlignedToSwitch){
						inAir			= true;
						
						switch(switchJumpDir){
							case "up":
								mySpeed	= Mathf.Max(mySpeed - (1.8f * Time.deltaTime), 0.1f);
								
								if(mySpeed <= 0.2f && switchJumpDir == "up"){
									switchJumpDir	= "down";
								}
								break;
							case "down":
								m_trans.rotation = switch_ptr.rotation;
								mySpeed	= Mathf.Min(mySpeed + (0.9f * Time.deltaTime), 2.0f);
								break;
						}
						
						m_trans.position = g_trans.position;
						m_trans.Translate(0, 0, mySpeed * 60 * Time.deltaTime, Space.Self);
					
					} 
					
					r_trans.position = m_trans.position;
				}
				
				reset_bump_count();
				return;
			case "reset":
			
				// One-frame snap for the "reset" surface: speed 0.5, half a unit toward x = 0, one
				// unit above bumpY, all proxies level at the master's yaw, then back to "normal".
				mySpeed = 0.5f;
				
				if(m_trans.position.x >= 0){
					m_trans.position = new Vector3(m_trans.position.x - 0.5f, m_trans.position.y, m_trans.position.z);
				} else {
					m_trans.position = new Vector3(m_trans.position.x + 0.5f, m_trans.position.y, m_trans.position.z);
				}
				
				m_trans.position = new Vector3(m_trans.position.x, bumpY + 1.0f, m_trans.position.z);
				sr2_trans.position = m_trans.position;
				g_trans.position = m_trans.position;
				r_trans.position = m_trans.position;
				
				float yaw = m_trans.eulerAngles.y;
				sr2_trans.eulerAngles = new Vector3(0, yaw, 0);
				g_trans.eulerAngles = new Vector3(0, yaw, 0);
				m_trans.eulerAngles = new Vector3(0, yaw, 0);
				r_trans.eulerAngles = new Vector3(0, yaw, 0);
				
				surfaceType = "normal";
				
				reset_bump_count();
				return;
			default:
				reset_bump_count();
				return;
		}
		
		check_terrainHeight();
		
		if(!isGrind){
			// survey the distance of:
			// 		terrain to skater true position
			// 		terrain to skater ground position
			
			resolve_pos();
		
			// The distances from the terrain mapper tell air from ground: a ground proxy more than
			// 0.3 farther away than the master means the skater has left the surface.
			float trueDiff		= Vector3.Distance (t_trans.position, m_trans.position);
			float grDiff		= Vector3.Distance (t_trans.position, g_trans.position);
			
			float diff			= grDiff - trueDiff;
			
			if(trueDiff + 0.3 < grDiff){
				if(!inAir && !isGrind){
					check_animation();
				}
			} else {
				// and if skater is on the ground.
				if(lastSurface == "normal" && !isGrind){
					check_landing(diff);
				}
			}
		}

		// limit the speed and make the user slow down
		if(!inAir){
			if(!isGrind){
				
				float speedOffset = 0; 
				// Friction per 60 fps frame: CONST.S_RATIO_BAIL while bailing, CONST.S_RATIO_NORM
				// otherwise, and none while in the push state.
				switch(myStat){
					case "bail":
						speedOffset = CONST.S_RATIO_BAIL;
						break;
					default:
						speedOffset = CONST.S_RATIO_NORM;
						break;
				}
				
				if(mySpeed > 0){
					isMoving = true;
					if(myStat != "push"){ // this enables boost speed on every push
						mySpeed = Mathf.Max(mySpeed - (speedOffset * 60 * Time.deltaTime), 0);
					}
				} else {
					isMoving = false;
				}
				
				speedBurst = Mathf.Lerp(speedBurst, 0.0f, Time.deltaTime * 20);
				// The clamp to the Speed stat happens here; a downhill frame below may raise speed
				// up to PLAYER_CONST.MAX_SPEED times CONST.BURST_MULTI_FACTOR until the next
				// grounded clamp.
				mySpeed = Mathf.Clamp(mySpeed, 0, userProfileSpeed);
				
				// Angle of the front box's forward axis from world up: 90 on flat ground, more
				// downhill and less uphill. At 100, gt is 10 and the slope gain is min(10*0.0025,
				// 0.04) = 0.025.
				float ts		= Vector3.Angle(bf_trans.forward, Vector3.up);
				float gt		= ts-90;
				
				
				float spd		= 0;
		
				
				// Bands: above 91 is downhill, leaning forward from 95 when idle; below 89 is
				// uphill, losing 0.3 speed per second and leaning back at 70 or less; between them
				// is level, which allows the round to end.
				if(ts > 91){
					tiltDir		= "tiltDown";
					isReadyToEnd = false;
					isRevert	= false;
					
					if(!isGrind && !isBalance){
						if(myStat == "idle"){
							if(ts >= 95){
								sCommand	= "lean_forward";
								push_command();
							}
						}
					}
					
				} else if(ts < 89){
					tiltDir		= "tiltUp";
					isReadyToEnd = false;
					mySpeed		= Mathf.Max(mySpeed - (0.3f * Time.deltaTime), 0);
					
					if(!isGrind && !isBalance){
						if(myStat == "idle"){
							if(ts <= 70){
								sCommand	= "lean_back";
								push_command();
							}
						}
					}
					
				} else {
					tiltDir		= "levelled";
					isReadyToEnd = true;
					isRevert	= false;
					
					switch(navMode){
						case "cancelled_inclined":
							navMode = "normal";
							break;
						case "cancelled_revert":
							navMode = "normal";
							break;
					}
					
					
					if(!isGrind && !isBalance){
						if(myStat == "lean_forward" | myStat == "lean_back"){
							animOverride = 0;
							sCommand = "idle";
							push_command();
						}
					}
				}
				
				// fool proof
				bool foolProof = false;
				// On uphill "ramp" surfaces the roll correction below is skipped at a slope angle
				// of 50 or less; every other case applies it.
				switch(tiltDir){
					case "tiltUp":
						if(colName.IndexOf("ramp") > -1){
							if(ts > 50){
								foolProof = true;
							}
						} else {
							foolProof = true;
						}
						
						break;
					default:
						foolProof = true;
						break;
				}
				
				if(foolProof){
					// On "wall" surfaces the master yaws at 300 degrees per second in the
					// direction set by the ground's roll; the 0–359 test holds for almost any
					// roll.
					if(colName.IndexOf("wall") > -1){
						if(g_trans.eulerAngles.z >= 0 && g_trans.eulerAngles.z <= 359){
							navMode = "cancelled_inclined";
							
							if(g_trans.eulerAngles.z >= 180){
								m_trans.Rotate(0, 300 * Time.deltaTime, 0);
							} else {
								m_trans.Rotate(0, -300 * Time.deltaTime, 0);
							}
						}
					} else {
						// Elsewhere, a roll between 40 and 320 degrees yaws the master at 180
						// degrees per second.
						if(g_trans.eulerAngles.z >= 40 && g_trans.eulerAngles.z <= 320){
							if(g_trans.eulerAngles.z >= 180){
								m_trans.Rotate(0, 180 * Time.deltaTime, 0);
							} else {
								m_trans.Rotate(0, -180 * Time.deltaTime, 0);
							}
						}
					}
				}
				
				// Slope gain applies throughout play; at round end it is 0 on level ground so the
				// skater can settle.
				switch(gMode){
					case "game":
						spd	= Mathf.Min(gt*0.0025f, 0.04f);
						break;
					case "roundend":
						if(tiltDir != "levelled"){
							spd	= Mathf.Min(gt*0.0025f, 0.04f);
						} else {
							spd = 0;
						}
						break;
				}
				
				// bump
				if(ts < 25 | ts > 150 && isBalance){
					release_balance_grind("balance", 1);
					score_script.check_tricklist("fail");
				}
				
				switch(tiltDir){
					case "tiltUp":
						// Stopping uphill turns the skater round automatically and blocks steering
						// until level ground.
						if(mySpeed <= 0 && !isRevert){
							navMode = "cancelled_revert";
							rotate_180(0);
						}
						break;
					case "tiltDown":
						mySpeed		= Mathf.Min(mySpeed + (spd * 60 * Time.deltaTime) + speedBurst, (PLAYER_CONST.MAX_SPEED * CONST.BURST_MULTI_FACTOR));
						break;
				}
			
				// Keeps the master on the ground proxy unless the surface is too steep to land.
				if(isOkToLand){
					m_trans.position	= g_trans.position;
				}

				rot_follow.rotation = Quaternion.Slerp(rot_follow.rotation, g_trans.rotation, 15 * Time.deltaTime);
				// This assignment gives rot_follow its final rotation: vRot degrees about the
				// ground's up axis.
				rot_follow.rotation = Quaternion.AngleAxis(vRot, g_trans.up);
				

				// Steering: the target is slerped toward rot_follow by pressureX per 60 fps frame,
				// and the master moves toward it by speed divided by the Speed stat, clamped
				// between CONST.MIN_ROT_SMOOTHING and CONST.MAX_ROT_SMOOTHING.
				Quaternion followRot = Quaternion.Slerp(m_trans.rotation, rot_follow.rotation, pressureX * 60 * Time.deltaTime);
				
				if(!isRevert){
					if(!isPlant){
						
						switch(navMode){
							case "normal":
								m_trans.rotation = Quaternion.Slerp(m_trans.rotation, followRot, Mathf.Clamp(mySpeed/userProfileSpeed, CONST.MIN_ROT_SMOOTHING, CONST.MAX_ROT_SMOOTHING));
								break;
							default:
								break;
						}
						
						// Tilts the master so its up axis matches the ground proxy's.
						Quaternion rotA = Quaternion.FromToRotation(m_trans.up, g_trans.up);
						m_trans.rotation = rotA * m_trans.rotation;
						
					}
				}
				
				r_trans.rotation = slerped;
				
				// Integer Random.Range excludes the upper bound, so this yields 1, 2 or 3.
				int rRate = UnityEngine.Random.Range(1, 4); // choose one of the three anims
				
				// At rest in idle for more than 10 s, a random bored clip plays; bored and idle
				// states set elapsedTime again.
				if(myStat == "idle" && mySpeed <= 0){
					float delay = Time.time - elapsedTime;
					if(delay > 10){
						animOverride = 0;
						switch(rRate){
							case 1:
								sCommand = "boredA";
								break;
							case 3:
								sCommand = "boredC";
								break;
							default:
								sCommand = "boredB";
								break;
						}
						push_command();
					}
				}
			}
		} else {
			
			if(mySpeed > 0){
				// In the air, speed decays by 0.36 per second but stays at least 0.01, and pop
				// decays by 5.4 per second.
				mySpeed = Mathf.Max(mySpeed - (6 * 0.06f * Time.deltaTime), 0.01f);
			}
			
			pop = Mathf.Max(pop - (90 * 0.06f * Time.deltaTime), 0);
			
			
			// While pop stays above CONST.GRAVITY, pop minus pG equals 7.8*deltaTime, so the climb
			// per 60 fps frame is about mySpeed/5 + 0.13; once pop is spent, pG becomes
			// CONST.GRAVITY.
			float pG = Mathf.Max(pop - (130 * 0.06f * Time.deltaTime), CONST.GRAVITY);
			
			float spd = pop + (mySpeed / 5);
			float mspd = spd - pG;
			
			if(m_trans.localEulerAngles.x > 0){
				
				// A local pitch stored above 180 is raised by 180 degrees per second toward 359,
				// which brings that side of the pitch back toward level.
				if(m_trans.localEulerAngles.x > 180){
					m_trans.localEulerAngles = new Vector3(Mathf.Min(m_trans.localEulerAngles.x + (180 * Time.deltaTime), 359), m_trans.localEulerAngles.y, m_trans.localEulerAngles.z);
				}
			}
			
			m_trans.Translate(0, mspd*60*Time.deltaTime, 0, Space.World);
			
			// During an air spin the input turns the visible model directly, so it does not follow
			// the master's rotation.
			if(!isSpin){
				r_trans.rotation = slerped;
			}
		}
		
		// this will let the player go
		
		if(!isGrind){
			// Grinds move through rail_script instead.
			m_trans.Translate(0, 0, mySpeed*60*Time.deltaTime, Space.Self);
		}
		
		r_trans.position = m_trans.position;
		
		reset_bump_count();
	}
	
	/// <summary>
	/// Invoked after a lock delay to clear isMoveingLock.
	/// </summary>
	private	void UnlockMoving () {
		isMoveingLock = false;
	}
	
	/// <summary>
	/// Switch and vert surface transitions, selected by mode: 0 exits a switch jump, 1 starts a
	/// wall ride, 2 crosses a switch wall, 3 starts a plant, and 4 handles arrival from the air.
	/// </summary>
	public void switch_transition(int whatMode){
		RRDebug.Log("switch_transition -> " + whatMode);
		
		RaycastHit hit;
		hit 				= new RaycastHit();
		Vector3 vPoint 		= Vector3.zero;
		
		switch(whatMode){
			case 0: // when exiting the switch jump
				// Exit: normal surface and casting resume, and the UI values are reset. Stance
				// toggles on an even spin count, zero included, unless grinding. speedBurst
				// becomes the Speed stat plus CONST.BURST_SPEED_PER percent of it, and
				// isMoveingLock holds for CONST.VERT_INPUT_LOCK.
				switchJumpDir = "none";
				
				isAlignedToSwitch = false;
				isSwitchJump = false;
				isOkToCast = true;
				surfaceType = "normal";
				
				lastSwitchTime = Time.time;
				
				ui_script.reset_values();
				
				isMoveingLock = true;
				
				if (spinCount % 2 == 0 && !isGrind) {
					switch_stance();
				}
				
				speedBurst = userProfileSpeed + (userProfileSpeed * CONST.BURST_SPEED_PER / 100);
				
				CancelInvoke("UnlockMoving");
				Invoke("UnlockMoving", CONST.VERT_INPUT_LOCK);
				
				break;
			case 1: // when entering the switch jump
				// Entry: check_animation marks the skater airborne, the master takes the ground
				// rotation, and any speed of 1.25 or more is set to 1.35.
				check_animation();
				
				// teleport to the exact coord of the wall 
				m_trans.rotation = g_trans.rotation;
				
				// vertical pressure dump
				if(mySpeed >= 1.25f){
					mySpeed = 1.35f;
				}
				
				switchJumpDir = "up";
				isSwitchJump = true;
				isOkToCast = false;
				
				cVec = Vector3.up;
				surfaceType = "switch";
				
				break;
			case 2: // when transitioning: wall
				// Crossing: rail_script.vObj is parked at -1000, sr2_trans goes to the origin, pop
				// is set to 2 and speed is capped at 1.
				rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, -1000, rail_script.vObj.position.z);
				
				switchVec = m_trans.position;
				sr2_trans.position = new Vector3(0, 0, 0);
				
				switchJumpDir = "none";
				
				pop = 2.0f;
				// pressure management manipulation
				if(mySpeed >= 1){
					mySpeed = 1;
				}
				
				isAlignedToSwitch = false;
				isSwitchJump = false;
				isOkToCast = true;
				break;
			case 3: // when transitioning: plant the board
				// Plant: a downward ray of 100 units finds the floor. With no hit, vPoint stays at
				// zero height. The visible model sits one unit lower, the queued plant trick
				// plays, the master turns 180 degrees on yaw only and stops.
				rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, -1000, rail_script.vObj.position.z);
				
				switchVec = m_trans.position;

				
				if(Physics.Raycast(m_trans.position, Vector3.down, out hit, 100)){
					vPoint = hit.point;
				}
				
				sr2_trans.position = new Vector3(sr2_trans.position.x, vPoint.y, sr2_trans.position.z);
				g_trans.position = new Vector3(g_trans.position.x, vPoint.y, g_trans.position.z);
				m_trans.position = new Vector3(m_trans.position.x, vPoint.y, m_trans.position.z);
				r_trans.position = new Vector3(r_trans.position.x, vPoint.y - 1, r_trans.position.z);
				
				isPlant = true;
				
				sCommand = plantTrick;
				push_command();
				
				m_trans.rotation = Quaternion.Euler(0, m_trans.eulerAngles.y, 0);
				m_trans.Rotate(0, 180, 0);
				
				mySpeed = 0;
				break;
			case 4: // when transitioning from air
				// From the air: sr2_trans goes to the floor under the terrain mapper, or to the
				// origin if the ray misses.
				rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, -1000, rail_script.vObj.position.z);
				
				switchVec = m_trans.position;
				sr2_trans.position = m_trans.position;
				
				
				if(Physics.Raycast(t_trans.position, Vector3.down, out hit, 100)){
					vPoint = hit.point;
				}
				
				sr2_trans.position = vPoint;
				
				isSwitchJump = false;
				isOkToCast = true;
				
				break;
		}

	}
	
	/// <summary>
	/// Closes a slide and keeps its length as the record when longer. Rounding happens after the
	/// comparison, so 12.4 beats a record of 12 but stores 12 again.
	/// </summary>
	private void calculate_slide_dist()
	{
		if(hasSlideStarted){
			hasSlideStarted = false;
			float sd = Vector3.Distance(slideStartAt, transform.position);
			if(sd > SkatingScore.LONGEST_SLIDE){
				SkatingScore.LONGEST_SLIDE = Mathf.RoundToInt(sd);
				RRDebug.Log("Slide Dist-> " + SkatingScore.LONGEST_SLIDE);
			}
		}
	}
	
	/// <summary>
	/// Closes a grind the same way as a slide, measured from grindStartAt to this object's
	/// position.
	/// </summary>
	private void calculate_grind_dist()
	{
		if(hasGrindStarted){
			hasGrindStarted = false;
			float gd = Vector3.Distance(grindStartAt, transform.position);
			if(gd > SkatingScore.LONGEST_GRIND){
				SkatingScore.LONGEST_GRIND = Mathf.RoundToInt(gd);
				RRDebug.Log("Grind Dist-> " + SkatingScore.LONGEST_GRIND);
			}
			
			RRDebug.Log(SkatingScore.LONGEST_GRIND);
		}
	}
	
	/// <summary>
	/// Closes a grab and keeps its duration in whole seconds when longer than the record.
	/// </summary>
	private void calculate_grab_time()
	{
		if(hasGrabStarted){
			hasGrabStarted = false;
			
			float gt = Time.time - grabStartAt;
			RRDebug.Log("Grab End time-> " + Time.time);
			if(gt > SkatingScore.LONGEST_GRAB){
				SkatingScore.LONGEST_GRAB = Mathf.RoundToInt(gt);
				RRDebug.Log("Grab Time-> " + SkatingScore.LONGEST_GRAB);
			}
		}
	}
	
	/// <summary>
	/// Closes a manual the same way, from manualStartAt to this object's position.
	/// </summary>
	private void calculate_manual_dist()
	{
		if(hasManuStarted){
			hasManuStarted = false;
			float md = Vector3.Distance(manualStartAt, transform.position);
			if(md > SkatingScore.LONGEST_MANU){
				SkatingScore.LONGEST_MANU = Mathf.RoundToInt(md);
				RRDebug.Log("Manual Dist-> " + SkatingScore.LONGEST_MANU);
			}
		}
	}
	
	/// <summary>
	/// Accepts a state only while interrupts are allowed and animLevel exceeds animOverride.
	/// Acceptance cancels any pending releaseLock, stores the level, then sets myStat, nextAnim and
	/// side effects per clip. Timed states schedule releaseLock after the clip; looping ones (idle,
	/// leans, crouch, grinds, balances, grabs) last until another command or a release.
	/// </summary>
	private void play_animation (string anim, int animLevel) {
		if(!isOkToInterrupt){return;}
		// skater mesh
		
		blendFactor = 0.2f;
		// Example: during crouch (4) a push (3) is refused, while a kick trick (6) replaces it.
		if(animLevel > animOverride){
			if(isPlaying) {
				CancelInvoke("releaseLock");
				isPlaying = false;
			}
			
			animOverride			= animLevel;

			switch(anim){
				case "idle":
					
					myStat				= "idle";
					nextAnim 			= "idle";
					isOkToInterrupt		= true;
					// Idle keeps level 1 so any command can replace it.
					animOverride		= 1;
					elapsedTime			= Time.time;
					animClass			= "land";

					break;
				case "idle_air":
					
					myStat				= "idle";
					nextAnim 			= "air_idle2";
					isOkToInterrupt		= true;
					animOverride		= 1;
					animClass			= "air";
					break;
				case "boredA":
					myStat				= "boredA";
					nextAnim 			= "boredA";
					isOkToInterrupt		= true;
					isPlaying= true;
					
					// Bored clips return to idle through releaseLock, and their level drops to 0
					// so any command interrupts them.
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animOverride		= 0;
					elapsedTime			= Time.time;
					
					animClass			= "land";
					
					SkatingVoiceOverHandler.Instance.PlayNoActivitySFX();

					break;
				case "boredB":
					myStat				= "boredB";
					nextAnim 			= "boredB";
					isOkToInterrupt		= true;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animOverride		= 0;
					elapsedTime			= Time.time;
					
					animClass			= "land";
					
					SkatingVoiceOverHandler.Instance.PlayNoActivitySFX();

					break;
				case "boredC":
					myStat				= "boredC";
					nextAnim 			= "boredC";
					isOkToInterrupt		= true;
					isPlaying= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animOverride		= 0;
					elapsedTime			= Time.time;
					
					animClass			= "land";
					
					SkatingVoiceOverHandler.Instance.PlayNoActivitySFX();

					break;
				case "roundend":
					
					// Any remaining speed becomes 0.2; the end state cannot be interrupted.
					if(mySpeed > 0){
						mySpeed = 0.2f;	
					}
					
					myStat				= "roundend";
					nextAnim 			= "game_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					animClass			= "land";
					
					RRDebug.Log("roundend");
					
					break;
					
				case "push":
					nextAnim= "push_cycle";
					myStat	= "push";
					isOkToInterrupt		= true;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					sound_script.play_audio("push");
					
					animClass			= "land";
					
					break;
				case "lean_forward":
					// Lean forward resets only when entering, so holding the slope does not
					// restart it.
					if(myStat != "lean_forward"){
						myStat = "lean_forward";
						nextAnim= "lean_forward";
						isOkToInterrupt		= true;
					}
					
					animClass			= "land";
					
					break;
				case "lean_back":

					myStat = "lean_back";
					// Leaning back uses the crouch clip.
					nextAnim = "crouch";
					isOkToInterrupt		= true;

					animClass			= "land";
					
					break;
				case "lean_left":
					myStat = "lean_left";

					// Mirrored stance swaps left and right clips, and a stationary skater kick
					// turns instead of leaning.
					if(!isSwitched){
						if (mySpeed > 0) {
							nextAnim = "lean_left";
						} else {
							nextAnim = "kickturn_left_start";
						}
					} else if(isSwitched){
						if (mySpeed > 0) {
							nextAnim = "lean_right";
						} else {
							nextAnim = "kickturn_right_start";
						}
					}
					
					isOkToInterrupt		= true;

					animClass = "land";
					break;
				case "lean_right":
					myStat = "lean_right";
					
					
					if(!isSwitched){
						if(mySpeed > 0){
							nextAnim = "lean_right";
						} else {
							nextAnim = "kickturn_right_start";
						}
					} else if(isSwitched){
						if(mySpeed > 0){
							nextAnim = "lean_left";
						} else {
							nextAnim = "kickturn_left_start";
						}
					}
					
					isOkToInterrupt		= true;

					animClass = "land";
					break;
				case "brake":

					// Braking applies once per accepted clip: the level stays 2, so later down
					// commands are refused until releaseLock clears it.
					if(mySpeed > 0){
						myStat = "brake";
						mySpeed = Mathf.Max(mySpeed - (CONST.BREAK_FACTOR * 60 * Time.deltaTime), 0);
						nextAnim = "brake";
						isOkToInterrupt		= false;
						isPlaying			= true;
						
						Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
						
						// The brake sound plays only above CONST.MIN_SPEDD_BREAK_FX.
						if(mySpeed > CONST.MIN_SPEDD_BREAK_FX){
							sound_script.play_audio("break");
						}
					}
					
					animClass = "land";
					break;
				case "crouch":
					myStat = "crouch";
					nextAnim = "crouch";
					isOkToInterrupt		= true;
					
					animClass = "land";
					break;
				case "bounce":
					#region BOUNCE
					// The bounce locks input until its clip ends.
					myStat = "bounce";
					nextAnim = "bouncewall";
					isOkToInterrupt		= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					animClass = "land";
					#endregion
					break;
				
				
				
				
				case "trick4U": // ollie north
					
					myStat = "trick4U";
					// A one-frame lift of 1.2 units at 60 fps.
					m_trans.Translate(0, 72 * Time.deltaTime, 0, Space.Self);
					nextAnim = "nollie";
					isOkToInterrupt		= false;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					sound_script.play_audio("ollie");
					
					animClass = "both";
					score_script.compute_base_score(myStat);
					
					break;
				case "trick4D":// ollie south
					
					myStat = "trick4D";
					// Sets pop to 5 with a 2-unit lift at 60 fps and schedules no releaseLock.
					pop = 5.0f;
					m_trans.Translate(0, 120 * Time.deltaTime, 0, Space.Self);
					nextAnim = "ollie_up";
					isOkToInterrupt		= true;
					
					sound_script.play_audio("ollie");
					
					animClass = "both";
					score_script.compute_base_score(myStat);
					
					break;
				case "trick4R": // front board
					
					myStat = "trick4R";
					nextAnim = "shoveit_FS";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					
					// Shove-its sound and flag a trick only on the ground; releaseLock scores them
					// when the clip ends.
					if(!inAir){
						isTrick = true;
						sound_script.play_audio("ollie");
					}
					
					animClass = "land";
					break;
				case "trick4L": // toy machine
						myStat = "trick4L";
						nextAnim = "shoveit_BS";
						isOkToInterrupt		= false;
						isPlaying			= true;
						
						Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
						
						if(!inAir){
							isTrick = true;
							sound_script.play_audio("ollie");
						}
					
					animClass = "land";
					break;
				case "ollie":
					
					m_trans.Translate(0, 72 * Time.deltaTime, 0, Space.Self);
					
					myStat = "ollie";
					nextAnim = "ollie_up";
					isOkToInterrupt		= true;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);

					sound_script.play_audio("ollie");
					
					animClass = "both";
					score_script.compute_base_score(myStat);
					break;
				case "land":
					myStat				= "land";
					nextAnim			= "land";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					animClass			= "land";
					
					break;
				case "revert":

					myStat				= "revert";
					nextAnim			= "push_reverse_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animClass			= "land";
					break;
				case "bail":
					// Integer Range(1, 3) gives 1 or 2, choosing bailA or bailB; from the third
					// counted bail, bailC plays, speed is set to 1 and the count clears.
					int pChance = UnityEngine.Random.Range(1, 3);
					myStat				= "bail";
					
					if(bailCount >= 3){
						nextAnim = "bailC";
						mySpeed = 1.0f;
						bailCount = 0;
					} else {
						switch(pChance){
							case 1:
								nextAnim = "bailA";
								break;
							default:
								nextAnim = "bailB";
								break;
						}
					}
					
					
					isMoving			= false;
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					// The extra half second keeps the bail pose before restart.
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length + 0.5f);

					if(nextAnim != "bailC"){
						if(bloodEnabled){
							// Blood appears 40% into bailA or bailB; bailC gets none.
							Invoke("bloodEffect", skater_mesh.animation[nextAnim].length * 0.4f);
						}
					}
					
					sound_script.play_audio("bail");
					
					animClass			= "land";
					
					m_trans.Translate(90*Time.deltaTime, 0, 0, Space.Self);
					
					toggle_shadow(false);
					
					SkatingVoiceOverHandler.Instance.PlayBailingSFX();
					break;
				case "offbalanceR":

					myStat				= "offbalanceR";
					nextAnim= "offbalance_right";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animClass			= "land";
					break;
				case "offbalanceL":

					myStat				= "offbalanceL";
					nextAnim= "offbalance_left";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					animClass			= "land";
					break;
				// Manuals start the manual distance record; the level stays 9, so only a higher
				// command or release_balance_grind ends them.
				case "trickBU": // balance NS 1
					myStat = "trickBU";
					nextAnim = "balance_nose_manual";
					isBalance = true;
					
					animClass = "land";
					score_script.compute_base_score(myStat);
					
					manualStartAt = transform.position;
					hasManuStarted = true;

					break;
				case "trickBD": // balance NS 2
					myStat = "trickBD";
					nextAnim = "balance_manual";
					isBalance = true;
					
					animClass = "land";
					score_script.compute_base_score(myStat);
					
					manualStartAt = transform.position;
					hasManuStarted = true;
					
					break;
				// Plants stop the skater and hide the shadow until the end clip finishes.
				case "trickBL": // plant balance
					myStat = "trickBL";
					nextAnim = "handplant_start";
					mySpeed = 0;
					isOkToInterrupt		= false;
					isBalance	 		= true;
					
					animClass = "land";
					
					toggle_shadow(false);
					score_script.compute_base_score(myStat);
					break;
				case "trickBR": // plant balance
					myStat = "trickBR";
					nextAnim = "eggplant_start";
					mySpeed = 0;
					isOkToInterrupt		= false;
					isBalance	 		= true;
					
					animClass = "land";
					toggle_shadow(false);
					score_script.compute_base_score(myStat);
					break;
				case "trickBU_end": // balance NS 1 release
					myStat = "trickBU_end";
					nextAnim = "nose_manual_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					// The manual distance is closed when the end clip finishes.
					Invoke("calculate_manual_dist", skater_mesh.animation[nextAnim].length);
					
					isBalance			= false;
					
					sound_script.play_audio("land");
					animClass = "land";
					break;
				case "trickBD_end": // balance NS 2 release
					myStat = "trickBD_end";
					nextAnim = "manual_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_manual_dist", skater_mesh.animation[nextAnim].length);
					
					isBalance			= false;
					
					sound_script.play_audio("land");
					animClass			= "land";
					break;
				case "trickBL_end": // handplant
					myStat 				= "trickBL_end";
					nextAnim			= "handplant_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					isPlant				= false;
					isBalance			= false;
					
					sound_script.play_audio("land");
					
					// The shadow returns when the plant end clip finishes.
					Invoke("active_shadow", skater_mesh.animation[nextAnim].length);
					
					animClass			= "land";
					break;
				case "trickBR_end": // eggplant
					myStat 				= "trickBR_end";
					nextAnim			= "eggplant_end";
					isOkToInterrupt		= false;
					isPlaying			= true;
					
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					
					isPlant				= false;
					isBalance			= false;
					
					sound_script.play_audio("land");
					
					Invoke("active_shadow", skater_mesh.animation[nextAnim].length);
					
					animClass			= "land";
					break;
				
				
				// Air grabs loop until button 1 is released and start the grab timer.
				case "trick1U": // grab rocket air
					myStat 				= "trick1U";
					nextAnim 			= "grab_rocket_start";
					isTrick 			= true;
					animClass			= "both";
					score_script.compute_base_score(myStat);
					
					grabStartAt			= Time.time;
					hasGrabStarted		= true;
					break;
				case "trick1D": // grab benihana
					myStat 				= "trick1D";
					nextAnim 			= "grab_japan_start";
					isTrick 			= true;
					animClass			= "both";
					score_script.compute_base_score(myStat);
					
					grabStartAt			= Time.time;
					hasGrabStarted		= true;
					break;
				case "trick1L": // grab judo
					myStat 				= "trick1L";
					nextAnim 			= "grab_judo_start";
					isTrick 			= true;
					animClass			= "both";
					score_script.compute_base_score(myStat);
					
					grabStartAt			= Time.time;
					hasGrabStarted		= true;
					break;
				case "trick1R": // grab stalefish
					myStat 				= "trick1R";
					nextAnim 			= "grab_stalefish_start";
					isTrick 			= true;
					animClass			= "both";
					score_script.compute_base_score(myStat);
					
					grabStartAt			= Time.time;
					hasGrabStarted		= true;
					break;
				case "trick1": // grab method ok
					myStat 				= "trick1";
					nextAnim 			= "grab_method_start";
					isTrick 			= true;
					animClass			= "both";
					score_script.compute_base_score(myStat);
					
					grabStartAt			= Time.time;
					hasGrabStarted		= true;
					break;
				// Grab ends sit at level 7, one above the grab, and close the grab time when their
				// clip finishes.
				case "trick1U_end": // grab rocket air
					myStat 				= "trick1U_end";
					nextAnim	 			= "rocket_air_end";
					isOkToInterrupt		= true;
					isTrick				= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);

					animClass			= "both";
					break;
				case "trick1D_end": // grab benihana
					myStat 				= "trick1D_end";
					// The benihana end reuses the air idle clip.
					nextAnim	 			= "air_idle2";
					isOkToInterrupt		= true;
					isTrick				= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);
					
					animClass			= "both";
					break;
				case "trick1L_end": // grab judo
					myStat 				= "trick1L_end";
					nextAnim	 			= "judo_end";
					isOkToInterrupt		= true;
					isTrick				= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);
					
					animClass			= "both";
					break;
				case "trick1R_end": // grab stalefish
					myStat 				= "trick1R_end";
					nextAnim	 			= "stalefish_end";
					isOkToInterrupt		= true;
					isTrick				= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);
					
					animClass			= "both";
					break;
				case "trick1_end": // grab method ok
					myStat 				= "trick1_end";
					nextAnim	 			= "method_air_end";
					isOkToInterrupt		= true;
					isTrick				= false;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);
					
					
					animClass			= "both";
					break;
				// Airwalk pops from the ground; releaseLock chains it into trick1GU_end.
				case "trick1GU": // grab tweaked
					myStat 				= "trick1GU";
					nextAnim	 			= "airwalk_start";
					isOkToInterrupt		= false;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					pop = 4;
					m_trans.Translate(0, 72 * Time.deltaTime, 0, Space.Self);

					sound_script.play_audio("ollie");
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick1GU_end": // grab tweaked
					myStat 				= "trick1GU_end";
					nextAnim	 			= "airwalk_end";
					isOkToInterrupt		= true;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					Invoke("calculate_grab_time", skater_mesh.animation[nextAnim].length);

					animClass			= "both";
					break;
				case "trick1GD": // grab shuvit
					myStat 				= "trick1GD";
					nextAnim 			= "benihana";
					isOkToInterrupt		= false;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					// set to early shove it
					pop = 4;
					m_trans.Translate(0, 72 * Time.deltaTime, 0, Space.Self);
					
					sound_script.play_audio("ollie");
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick1GL": // grab finger flip
					myStat 				= "trick1GL";
					nextAnim 			= "NoComply";
					isOkToInterrupt		= false;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					// These flips start with a small pop and at least 0.5 speed, and latePop adds
					// a second lift after 0.4 s.
					pop = 1.5f;
					Invoke("latePop", 0.4f);
					
					if(mySpeed <= 0){
						mySpeed = 0.5f;
					}
					
					sound_script.play_audio("land");
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick1GR":
					myStat 				= "trick1GR";
					nextAnim 			= "jump_fingerflip";
					isOkToInterrupt		= false;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					pop = 1.5f;
					Invoke("latePop", 0.5f);
					
					if(mySpeed <= 0){
						mySpeed = 0.5f;
					}
					
					sound_script.play_audio("land");
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick1G": // grab boneless
					myStat 				= "trick1G";
					nextAnim 			= "boneless";
					isOkToInterrupt		= false;
					isPlaying			= true;
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					pop = 2.0f;
					Invoke("latePop", 0.5f);
					
					if(mySpeed <= 0){
						mySpeed = 0.5f;
					}
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				
// GRIND TRICKS ####################################################
				case "trick2U": // grind nose
					myStat 				= "trick2U";
					nextAnim 			= "nose_grind_loop";

					animClass			= "land";
					score_script.compute_base_score(myStat);
					
					grindStartAt		= transform.position;
					hasGrindStarted		= true;

					// Side 0 puts the spark on frontSparkGO and side 1 on rearSparkGO; slides get
					// no spark.
					add_spark(0);
					break;
				case "trick2D": // grind tail
					myStat 				= "trick2D";
					nextAnim 			= "tail_grind_loop";
					animClass			= "land";
					score_script.compute_base_score(myStat);
					
					grindStartAt		= transform.position;
					hasGrindStarted		= true;
					
					add_spark(1);
					break;
				case "trick2L": // nose slide
					myStat 				= "trick2L";
					nextAnim 			= "nose_slide_loop";
					animClass			= "land";
					score_script.compute_base_score(myStat);
					
					slideStartAt = transform.position;
					hasSlideStarted		= true;
					break;
				case "trick2R": // tail slide
					myStat 				= "trick2R";
					nextAnim 			= "tailslide_loop";
					animClass			= "land";
					score_script.compute_base_score(myStat);
					
					slideStartAt		= transform.position;
					hasSlideStarted		= true;
					break;
				case "trick2": // 50_50
					myStat 				= "trick2";
					nextAnim			= "50-50_loop";
					animClass			= "land";
					score_script.compute_base_score(myStat);
					
					grindStartAt		= transform.position;
					hasGrindStarted		= true;
					
					add_spark(1);
					break;
// END GRIND TRICKS ####################################################
					
// KICK TRICKS ####################################################
				case "trick3U": // kickflip
					myStat 				= "trick3U";
					nextAnim 			= "kick_nollie_kickflip";
					isOkToInterrupt		= false;
					isTrick				= true;
					isPlaying			= true;

					// Kick tricks release 0.25 s before the clip ends, or 0.5 s for the plain
					// kickflip, so the skater can land and act slightly early.
					Invoke("releaseLock", skater_mesh.animation[nextAnim].length - 0.25f);
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick3D": // impossible
					myStat 				= "trick3D";
					nextAnim 			= "kick_impossible";
					isOkToInterrupt		= false;
					isTrick				= true;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length);
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick3L": // heelflip
					myStat 				= "trick3L";
					nextAnim 			= "kick_heelflip";
					isOkToInterrupt		= false;
					isTrick				= true;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length - 0.25f);
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick3R": // nollie heelflip
					myStat 				= "trick3R";
					nextAnim 			= "kick_nollie_heelflip";
					isOkToInterrupt		= false;
					isTrick				= true;
					isPlaying			= true;

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length - 0.25f);
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
				case "trick3": // kickflip
					myStat 				= "trick3";
					nextAnim 			= "kick_kickflip";
					isOkToInterrupt		= false;
					isTrick				= true;
					isPlaying			= true;
					

					Invoke("releaseLock", skater_mesh.animation[nextAnim].length - 0.5f);
					
					animClass			= "both";
					score_script.compute_base_score(myStat);
					break;
// END KICK TRICKS ####################################################
			}
		}
	}
	/// <summary>
	/// Spawns the blood prefab at the neck joint, facing the same way as the camera.
	/// </summary>
	private void bloodEffect () {
		GameObject bl = (GameObject) Instantiate(Resources.Load("Prefabs/3D/Blood"));
		
		bl.transform.position = bloodSplatGO.transform.position;
		
		bl.transform.rotation = cam.transform.rotation;
		
	}
	
	/// <summary>
	/// Instantiates a spark under the chosen truck joint, rotated 90 degrees about y, when sparks
	/// are enabled.
	/// </summary>
	private void add_spark (int side) {
		
		if(sparkEnabled){
			sparkGO = (GameObject) Instantiate(Resources.Load("Prefabs/3D/Spark"));
			
			if(side == 0){
				sparkGO.transform.parent = frontSparkGO.transform;
				sparkGO.transform.localPosition		= Vector3.zero;
				sparkGO.transform.localRotation		= Quaternion.Euler(0,90,0);
			} else {
				sparkGO.transform.parent = rearSparkGO.transform;
				
				sparkGO.transform.localPosition		= Vector3.zero;
				sparkGO.transform.localRotation		= Quaternion.Euler(0,90,0);
			}
		}
		
		
	}
	
	/// <summary>
	/// Unparents the spark before destroying it.
	/// </summary>
	private void remove_spark () {
		if(sparkGO != null){
			sparkGO.transform.parent = null;
			Destroy(sparkGO);
		}
	}
	
	/// <summary>
	/// Called when the skater leaves the ground. Ground-class states end any balance, drop the
	/// priority and switch to air idle; air-class states keep playing; inAir is set in every case.
	/// </summary>
	private void check_animation () {
		switch(animClass){
			case "land":
				if(myStat != "bail"){
					if(isBalance){
						release_balance_grind("balance", 2);
						score_script.check_tricklist("perfect");
					}
					
					isOkToInterrupt		= true;
					animOverride		= 0;
					blendFactor			= 0.2f;
					sCommand = "idle_air";
					push_command();
				}
				break;
		}
		
		inAir 				= true;
	}
	
	/// <summary>
	/// Second lift for the flip tricks, 1.2 units at 60 fps.
	/// </summary>
	private void latePop () {
		m_trans.Translate(0, 72f * Time.deltaTime, 0, Space.Self);
		CancelInvoke("latePop");
	}
	
	/// <summary>
	/// Ends a timed state. A bail waits in the air, retrying every 0.5 s, then restarts once
	/// grounded. Round end keeps its state, and airwalk chains into its end clip. Any other state
	/// clears the locks and returns to idle, or to air idle in the air, while grinds keep their
	/// loop.
	/// </summary>
	private void releaseLock () {
		if(isBalance){
			release_balance_grind("balance", 2);
		}
		
		switch(myStat){
			case "bail":
				hold_U = false;
				hold_D = false;
				
				if(inAir){
					CancelInvoke("releaseLock");
					Invoke("releaseLock", 0.5f);
					return;
				}
				
				mySpeed = 0;
				isRestarting = true;
				restart();
				break;
			case "roundend":
				break;


			case "trick1GU":
				animOverride = 0;
				isOkToInterrupt = true;
				
				sCommand = "trick1GU_end";
				
				push_command();

				break;
			default:
				// Shove-its are scored here; the front-side one also counts as a perfect landing
				// when it ends on the ground.
				if(myStat == "trick4R" & !inAir){
					score_script.compute_base_score(myStat);
					score_script.check_tricklist("perfect");
				} else if(myStat == "trick4L"){
					score_script.compute_base_score(myStat);
				}
				
				isPlaying			= false;
				isOkToInterrupt		= true;
				isTrick 			= false;
				isPlant				= false;
				animOverride		= 0;
				
				if(!inAir)
				{
					if(!isGrind){
						sCommand	= "idle";
						push_command();
					}
				} else if(inAir)
				{
					RRDebug.Log("releaseLock -> idle_air");
					// ((Revert to Inair idle when not landed.))
					sCommand	= "idle_air";
					push_command();
				}
				break;
		}
		
		CancelInvoke("releaseLock");
	}
	
	/// <summary>
	/// Last clip crossfaded; check_keys tests it against "crouch" for plant double taps.
	/// </summary>
	string	prevAnim = string.Empty;
	
	/// <summary>
	/// Crossfades only on a change of nextAnim, on layer 0, mirroring the same clip on the advanced
	/// shadow.
	/// </summary>
	private void blend_animations () {

		if(nextAnim == prevAnim){return;}
		
		Debug.Log(nextAnim);
		prevAnim = nextAnim;
		skater_mesh.animation[nextAnim].layer = 0;
		
		skater_mesh.animation.CrossFade(nextAnim, blendFactor);
		
		if(advaceShadowEnabled){
			shadow_mesh.animation.CrossFade(nextAnim, blendFactor);
		}
	}
	
	private float RAY_DOWN_DISTANCE = 37.0f;
	
	/// <summary>
	/// Judges a landing when the master returns to ground level; it returns at once unless the
	/// skater was in the air. The angles compare the master with world up and with the visible
	/// model's facing to grade spins, then the landing kind is pushed and air state is cleared.
	/// </summary>
	private void check_landing (float diff) {

		if(!inAir){return;}
		
		
		
		// angleF is the master's tilt from vertical, angleTG the forward axis from up (90 when
		// level), and angleGT the gap between the travel direction and the visible model's facing
		// after a spin.
		float angleF		= Vector3.Angle(m_trans.up, Vector3.up);
		float angleTG		= Vector3.Angle(m_trans.forward, Vector3.up);
		float angleGT		= Vector3.Angle(m_trans.forward, r_trans.forward);
		
		bool  bail			= false;
		
		// Above CONST.MIN_BAILLING_ANGLE of tilt, a spin gap beyond CONST.BAILLING_ANGLE bails.
		if(isSpin){
			
			// major bailling angle
			if(angleF >= CONST.MIN_BAILLING_ANGLE){
				if(angleGT > CONST.BAILLING_ANGLE){
					isSpin	= false;
					bail	= true;
				} else {
					isSpin	= false;
				}
			// player is moving at good speed
			} else if(mySpeed >= 1.5){
				// if player didn't spin enough
				if(angleGT <= 75){
					isSpin	= false;
					bail	= true;
				} else if(angleGT >= 111){
					isSpin	= false;
					switch_stance();
				} else if(angleGT >= 110){
					isSpin	= false;
					bail	= true;
					switch_stance();
				} else {
					isSpin	= true;
				}
			} else if(mySpeed < 1.5 & mySpeed >= 1f){
				// if player didn't spin enough
				if(angleGT <= 90){
					isSpin	= false;
					bail	= true;
				} else if(angleGT >= 91){
					isSpin	= false;
					switch_stance();
				} else if(angleGT >= 90){
					isSpin	= false;
					bail	= true;
					switch_stance();
				} else {
					isSpin	= true;
				}
			} else {
				// Below speed 1, a gap of 25 or less lands clean, 120 or more lands switched, and
				// anything between bails.
				if(angleGT <= 25){
					isSpin	= false;
				} else if(angleGT >= 120){
					isSpin	= false;
					switch_stance();
				} else {
					isSpin	= true;
				}
			}
		}
		
		bool handlePerceiveMotor	= false;
		switch(trickType){
			case "grab":
				handlePerceiveMotor = false;
				break;
			default:
				handlePerceiveMotor = true;
				break;
		}
		
		
		// for the player lean perspective
		bool bail2			= false;
		
		// A forward axis within 75 degrees of up marks bail2 unless the last trick was a grab;
		// with bail2 set, no landing command is pushed and only the flags below reset.
		if(angleTG <= 75){
			// the player is not executing a trick
			if(handlePerceiveMotor == true){
				bail2	= true;
			}
		}
		
		if(myStat != "bail"){
			#region Reset Trick Data
			if(!bail2){
				// Order: a found down ray bails; with no spin or trick pending, a queued manual or
				// a clean land plays, or a sketchy land after a tilt bail; a spin or trick still
				// pending bails.
				if(hasFoundDownRay){
					RRDebug.Log("Force Push Land : ");
					push_land("bail");
				} else if(!isSpin && !isTrick){
					if(!bail){
						if(!isGrind){
							if(manualTrick != "none"){
								switch(manualTrick){
									case "trickBU":
										push_land("balance");
										break;
									case "trickBD":
										push_land("balance");
										break;
								}
							} else {
								push_land("land");
							}
						}
					} else {
						push_land("sketchy");
					}
				} else {
					RRDebug.Log("spin : " + isSpin + " Trick: " + isTrick);
					push_land("bail");
				}
			}
			#endregion
		}
		
		toggle_shadow(true);
		
		// adding trick achievement
		if( myStat != "bail" && 
			SkatingAchievementHandler.INSTANCE.HasValidSpecialArea() && 
			CONST.GAME_MODE == GameMode.Career &&
			!currentProfile.HasAchievedByLevel(UnlockKey.Achievement_Sp_Trick, currentProfile.LevelIndex) ){
			RRDebug.Log("Special Trick done!");
			
			int phase = currentProfile.UnlockAchievement(UnlockKey.Achievement_Sp_Trick);
			
			score_script.add_to_msgQ(new MSGPack("trickGoal", UIMSGPriority.P8, string.Empty));
			score_script.add_to_msgQ(new MSGPack("Achievement", UIMSGPriority.P7, string.Empty));
			
			if(phase == 4){
				score_script.add_to_msgQ(new MSGPack("LocationUnlocked", UIMSGPriority.P6, string.Empty));
				currentProfile.UnlockLevel(currentProfile.LevelIndex+1, false);
			}
		}
		
		// Air and trick state is cleared whatever landing was chosen.
		inAir			= false;
		isTrick			= false;
		isSpin			= false;
		
		spinLock		= "none";
		spinPeg			= bf_trans;
		spinCount		= 0;
		manualTrick		= "none";
		plantTrick		= "none";
		pop				= 0;
	}
	
	
	
	/*
	 * Differenciate what class of push [if the spin count is even, no multiplier],
	 * else, double the multiplier.
	 */
	private void push_land (string whichMode) {
		// Plays a landing kind. Interrupts are allowed first so a locked trick state can be
		// replaced, but play_animation still requires a higher level.
		isOkToInterrupt = true;
		
		switch(whichMode){
			case "land":
				sCommand = "land";
				push_command();
				
				score_script.check_tricklist("perfect");
				sound_script.play_audio("land");
				
				break;
			case "balance":
				
				sCommand = manualTrick;
				push_command();
			
				sound_script.play_audio("land");
				
				break;
			case "sketchy":
				
				// Integer Range(1, 3) gives 1 or 2, choosing the right or left off-balance clip.
				int pch = UnityEngine.Random.Range(1, 3);
				
				if(pch == 1){
					sCommand = "offbalanceR";
					push_command();
					
					score_script.check_tricklist("perfect");
				} else {
					sCommand = "offbalanceL";
					push_command();
					
					score_script.check_tricklist("perfect");
				}
				
				sound_script.play_audio("land");

				break;
			case "bail":
				// The first bail opens a window at lastBailTime. Bails within 6 s of it add up to
				// 3, and a later one sets the count to 0. Bails at 0, 2 and 4 s count 1, 2, 3, and
				// the third plays bailC.
				if(bailCount < 1){
					lastBailTime = Time.time;
					bailCount = 1;
				} else {
					float diffBail = Time.time - lastBailTime;
					
					if(diffBail < 6){
						bailCount = Mathf.Min(bailCount + 1, 3);
					} else {
						bailCount = 0;
					}
				}
				
				RRDebug.Log("Bail point: Push_land");
				
				sCommand = "bail";
				push_command();
				
				score_script.check_tricklist("fail");
				break;
		}
		
	}
	
	/// <summary>
	/// Updates sr_trans from rays and reacts to obstacles. When stopped, only a found down ray is
	/// cast; when moving, a forward ray may bump or deflect the skater and side rays shove it;
	/// while grinding, a steep surface ahead ends the grind. The last ray's surface rotation is
	/// kept.
	/// </summary>
	private void check_terrainHeight () {
		
		RaycastHit hit;
		RaycastHit topHit;
		Vector3 vPoint;
		Quaternion cRot				= Quaternion.identity;
		Quaternion next_rot;
		
		if(!isGrind){
			
			if(!isMoving){
				
				if(hasFoundDownRay){
					Vector3 origin = new Vector3(m_trans.position.x, m_trans.position.y + 0.1f, m_trans.position.z);
					
					if(Physics.Raycast(origin, Vector3.down, out hit, RAY_DOWN_DISTANCE)){
						
						vPoint			= hit.point;
						Vector3 norm	= hit.normal;
						
						
						cRot = Quaternion.FromToRotation(Vector3.up, norm);
						
						// matching terrain and apply to g_trans only
						next_rot			= cRot * Quaternion.AngleAxis(sr_trans.eulerAngles.y, Vector3.up);
						
						sr_trans.position	= vPoint;
						sr_trans.rotation	= next_rot;
					}
				}
				
			// check for ahead of terrain
			} else if(isMoving){
				
				Vector3 origin1 = new Vector3(m_trans.position.x, m_trans.position.y + 0.1f, m_trans.position.z);
				
				// A second ray 8 units higher gives the name of what lies above the hit, so a wall
				// over a low non-wall obstacle bumps the skater back.
				if(Physics.Raycast(origin1, m_trans.forward, out hit, CONST.MOVING_FRONT_RAY)){
					
					string colCheckName = string.Empty;
					Vector3 origin2 = new Vector3(m_trans.position.x, m_trans.position.y + 8, m_trans.position.z);
					if(Physics.Raycast(origin2, m_trans.forward, out topHit, CONST.MOVING_FRONT_RAY)){
						colCheckName = topHit.collider.name;
					}
					
					vPoint = hit.point;
					Vector3 norm	= hit.normal;
					
					cRot = Quaternion.FromToRotation(Vector3.up, norm);
					
					// matching terrain and apply to g_trans only
					next_rot			= cRot * Quaternion.AngleAxis(sr_trans.eulerAngles.y, Vector3.up);
					
					sr_trans.position	= vPoint;
					sr_trans.rotation	= next_rot;
					
					float d = Vector3.Angle(Vector3.up, sr_trans.up);
					
					//_____________________________________________________________
					// find the direction where the player is pushing front.
					Vector3 cross = Vector3.Cross(Vector3.up, norm);
					
					float crossAngle = Vector3.Angle(m_trans.forward, cross); //result for direction
					
					float cDot = Vector3.Dot(m_trans.forward, cross);
					
					if(cDot < 0)
					{
						crossAngle = 180 - crossAngle;
					}
					
					if(colCheckName.Contains("wall_") && !hit.transform.name.Contains("wall_")){
						isOkToPass = false;
						navMode = "cancelled_bump";
						fy			= 0.8f;
						rotate_180(1);
						
						RRDebug.Log("wall protection!");
						
					} else if(hit.transform.name.IndexOf("ramps_") > -1 || hit.transform.name.IndexOf("switch_") > -1 || hit.transform.name.IndexOf("vert_") > -1){
						// no bump test on ramps, switches and verts
					} else {
						// Surfaces steeper than 80 degrees bump the skater back beyond
						// CONST.BUMP_ANGLE; in the air that also bails.
						if(d >= 80){
							if(myStat != "bail"){
								if(crossAngle > CONST.BUMP_ANGLE){
									RRDebug.Log("Bump......");
									isOkToPass = false;
									navMode = "cancelled_bump";
									fy			= 0.8f;
									rotate_180(1);
									
									if(inAir){
										mySpeed	= 0;
										push_land("bail");
									} else {
										// lock movement for a while
										isMoveingLock = true;
										CancelInvoke("UnlockMoving");
										Invoke("UnlockMoving", CONST.BOUNCE_INPUT_LOCK);
									}
								} else {
									
									
									// Shallower approaches deflect by 1.5 times the angle against
									// the sign of cDot; a 30-degree approach turns 45 degrees,
									// with a bounce and input lock on the ground.
									float endAngle = crossAngle * Mathf.Sign(cDot) * -1.5f;
									
									m_trans.Rotate(0, endAngle, 0);
									vRot		= m_trans.eulerAngles.y;
									
									if(!inAir){
										sCommand = "bounce";
										push_command();
										
										isMoveingLock = true;
										CancelInvoke("UnlockMoving");
										Invoke("UnlockMoving", CONST.BOUNCE_INPUT_LOCK);
									}
									
									RRDebug.Log("After: " + m_trans.eulerAngles.y);
									
								}
							}
						}
					}
				}
				
				// check for left terrain
				if(Physics.Raycast(origin1, br_trans.forward, out hit, CONST.MOVING_LEFT_RAY)){
					
					vPoint = hit.point;
					Vector3 vPoint2 	= hit.point;
					Vector3 norm		= hit.normal;
					
					cRot = Quaternion.FromToRotation(Vector3.up, norm);
					Quaternion next_rot2 = cRot * Quaternion.AngleAxis(sr_trans.eulerAngles.y, Vector3.up);
					
					sr_trans.position	= vPoint2;
					sr_trans.rotation	= next_rot2;
					
					float d = Vector3.Angle(Vector3.up, sr_trans.up);
					
					// A steep surface to the side shoves the skater 0.4 away; resolve_pos applies
					// it.
					if(d > 80){
						px = "left";
						fx			= 0.4f;
					}
				}
				
				// check for right terrain
				if(Physics.Raycast(origin1, bl_trans.forward, out hit, CONST.MOVING_RIGHT_RAY)){
					
					vPoint = hit.point;
					Vector3 vPoint2	= hit.point;
					Vector3 norm	= hit.normal;
					
					cRot = Quaternion.FromToRotation(Vector3.up, norm);
					Quaternion next_rot2 = cRot * Quaternion.AngleAxis(sr_trans.eulerAngles.y, Vector3.up);
					
					sr_trans.position	= vPoint2;
					sr_trans.rotation	= next_rot2;
					float d = Vector3.Angle(Vector3.up, sr_trans.up);
					
					if(d > 80){
						px = "right";
						fx			= 0.4f;
					}
				}
			}
		} else if(isGrind){
			Vector3 origin 	= new Vector3(m_trans.position.x, m_trans.position.y + 0.1f, m_trans.position.z);
			if(Physics.Raycast(origin, m_trans.forward, out hit, 5)){
				
				vPoint = hit.point;
				Vector3 norm	= hit.normal;
				
				cRot			= Quaternion.FromToRotation(Vector3.up, norm);
				next_rot		= cRot * Quaternion.AngleAxis(sr_trans.eulerAngles.y, Vector3.up);
				
				string hitName	= hit.collider.gameObject.name;
				
				sr_trans.position	= vPoint;
				sr_trans.rotation	= next_rot;
				
				float angleS		= Vector3.Angle(m_trans.up, sr_trans.up);
				// A surface ahead more than 50 degrees off the skater's up ends the grind, except
				// on switch or vert surfaces.
				if(!switch_or_vert(hitName)){
					if(angleS > 50){
						release_balance_grind("grind", 0);
					}	
				}

			}
		}
		
		// Identity when no ray hit this frame.
		lastSurfaceRot = cRot;
	}
	
	/// <summary>
	/// Case-sensitive substring test on a collider name for "switch" or "vert".
	/// </summary>
	private bool switch_or_vert (string type) {
		if(type.IndexOf("switch") > -1 || type.IndexOf("vert") > -1){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Samples what is under the skater. A fall below the fall box restarts the skater; a mapper
	/// ray hit goes to check_surface, and otherwise a down ray resets to a normal surface. Wall
	/// tracking and ground-proxy placement follow, and with no hit at all the master sinks.
	/// </summary>
	private void map_terrain () {
		RaycastHit hit;
		hit = new RaycastHit();
		bool rayMoves			= false;
		bool downRayRampMoves	= false;
		
		// scenic checker
		// terrain is under
		if(m_trans.position.y < levelMinHeight){
			restart();
		} else if(Physics.Raycast(t_trans.position, t_trans.forward, out hit, castLength)){
			
			colName			= hit.collider.gameObject.name;
			hasFoundDownRay = false;
			check_surface(colName, hit);
			
			rayMoves = true;
		} else {
			// skater is on the air. cast a ray downwards
			Vector3 topRayPos = new Vector3(m_trans.position.x, m_trans.position.y + 1, m_trans.position.z);
			
			// The down ray starts one unit above the master and reaches 37 units, and runs only
			// while hasFoundDownRay is false.
			if(Physics.Raycast(topRayPos, Vector3.down, out hit, RAY_DOWN_DISTANCE) && !hasFoundDownRay)
			{
				downRayRampMoves = true;
				castLength = 100f;
				
				RRDebug.Log("Down ray-> " + hit.collider.gameObject.name);
				
				isOkToCast = true;
				isSwitchJump = false;
				isAlignedToSwitch = false;
				lastSurface = "normal";
				surfaceType = "normal";
				
				colName			= hit.collider.gameObject.name;
				check_surface(colName, hit);
			}
		}
		
		if(!isOkToCast){
			
			switch(lastSurface){
				case "vert":
				case "switch":
					// On a wall, sr2_trans follows the mapper hit on switch or vert names and the
					// master otherwise.
					if(rayMoves && switch_or_vert(colName)){
						sr2_trans.position = hit.point;
					} else {
						sr2_trans.position = m_trans.position;
					}
					break;
				case "normal":
					if(isSwitchJump){
						
						switch_ptr.position = m_trans.position;
						switch_ptr.rotation = m_trans.rotation;
						switch_ptr.LookAt(new Vector3(m_trans.position.x, 0, m_trans.position.z), switch_ptr.up);
						
						float sDist = Vector3.Distance(hit.point, m_trans.position);
						
						// During a switch jump over normal ground, coming within 10 units of the
						// hit point ends the jump.
						if(sDist <= 10){
							switch_transition(0);
						}
					}
					break;
				default:
					break;
			}
		}
		
		switch(surfaceType){
			case "normal":
				// Ground proxy placement: full pose on normal surfaces when landing is allowed,
				// position only on walls.
				if(isOkToLand){
					g_trans.position = sr2_trans.position;
					g_trans.rotation = sr2_trans.rotation;
				}
				break;
			
			case "vert":
			case "switch":
				g_trans.position = sr2_trans.position;
				break;

		}
		
		if(!isGrind){
			// With no hit, no bail and no queued plant, the master sinks 0.8 units per 60 fps
			// frame, and the proxies follow it level at its yaw.
			if(!rayMoves && !downRayRampMoves && myStat != "bail" && plantTrick == "none"){
				
				// player is in mid maneuver or landing, anti fall (temporarily),
				// or player is on the air
				
				m_trans.position = new Vector3(m_trans.position.x, m_trans.position.y - (0.8f * Time.deltaTime) * 60, m_trans.position.z);
				
				sr2_trans.position =m_trans.position;
				g_trans.position = m_trans.position;
				r_trans.position = m_trans.position;
				
				sr2_trans.eulerAngles	= new Vector3(0, m_trans.eulerAngles.y, 0);
				g_trans.eulerAngles		= sr2_trans.eulerAngles;
				
				RRDebug.Log("Adjusting -> " + m_trans.position);
			}
		}
	}
	
	/// <summary>
	/// Places sr2_trans on the hit, aligned to its normal at the master's yaw, then handles the
	/// surface class: switch or vert walls, player collision, or everything else.
	/// </summary>
	private void check_surface (string colName, RaycastHit hitSurface) {


		Quaternion next_rot = Quaternion.FromToRotation(Vector3.up, hitSurface.normal);
		Quaternion next_rot2 = next_rot * Quaternion.AngleAxis(m_trans.eulerAngles.y, Vector3.up);
		
		sr2_trans.position	= hitSurface.point;
		sr2_trans.rotation	= next_rot2;
	
		if(switch_or_vert(colName) && !isGrind){
			switchAngle = Vector3.Angle(m_trans.forward, switch_ptr.forward);
			
			float angleFS	= Vector3.Angle(m_trans.up, Vector3.up);
			
			castLength = 50;
			
			switch_ptr.position = m_trans.position;
			switch_ptr.rotation = m_trans.rotation;
			switch_ptr.LookAt(new Vector3(m_trans.position.x, -100, m_trans.position.z), switch_ptr.up);
			
			if(!isSwitchJump){

				// On a wall steeper than 30 degrees, device tilt is the acos of the
				// accelerometer's y in degrees minus 90. On a switch, a tilt within
				// CONST.SWITCH_JUMP_ANGLE crosses over; a y outside -1..1 yields NaN, failing both
				// tests.
				if(angleFS > 30){
					//for vert and switches
					Vector3 accelerate	= Input.acceleration;
					float XYRot			= Mathf.Acos( accelerate.y ) * Mathf.Rad2Deg;
					XYRot				= XYRot-90;
					
					if(colName.IndexOf("switch") > -1 && XYRot >= - CONST.SWITCH_JUMP_ANGLE && XYRot <= CONST.SWITCH_JUMP_ANGLE){
						switch_transition(2);
						isAlignedToSwitch = false;
					} else if(myStat != "bail" && !isGrind){
						
						// Otherwise a queued plant starts the plant and anything else starts a
						// wall ride; a bailing skater is bumped back instead.
						if(plantTrick != "none"){
							switch_transition(3); // transition to plant air
							toggle_shadow(false);
						} else {
							switch_transition(1); // transition to wall ride
							toggle_shadow(false);
							isAlignedToSwitch = true;
						}
					} else {
						fy = 0.8f;
						rotate_180(1);
					}
				}
			} else if(isSwitchJump) {
				// correct skater's nav by enabling ground colbox
				rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, 0, rail_script.vObj.position.z);
			}
			
			lastSurface = "switch";
		} else if(colName.IndexOf("PROXY_COLLISION") > -1){
			// Touching a PROXY_COLLISION object bails the skater, through the landing path when
			// airborne.
			if(myStat != "bail"){
				if(inAir){
					push_land("bail");
				} else {
					sCommand = "bail";
					push_command();
				}
			}
		} else {
			
			castLength = 100f;
			
			determine_surface_rot();

			// Rails and walls hide the shadow.
			if(colName.IndexOf("rails") > -1 | colName.IndexOf("wall_") > -1){
				toggle_shadow(false);
			}
			
			if(colName.IndexOf("ramps_") > -1){
				wasRamps = true;
				
				// On ramps rail_script.vObj is raised to 0 unless grinding or vert-locked; on
				// other surfaces it is parked at -1000.
				if(!isGrind && !isVertLocked){
					rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, 0, rail_script.vObj.position.z);
				} else {
					rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, -1000, rail_script.vObj.position.z);
				}
				
			} else {
				wasRamps = false;
				rail_script.vObj.position = new Vector3(rail_script.vObj.position.x, -1000, rail_script.vObj.position.z);
			}
			
			lastSurface = "normal";
		}
	}

	/// <summary>
	/// Public bail trigger for player collisions, ignored while already bailing.
	/// </summary>
	public void player_collision_bail () {

		if(myStat != "bail"){
			RRDebug.Log("PROXY_COLLISION -> Bail");
			if(inAir){
				push_land("bail");
			} else {
				sCommand = "bail";
				push_command();
			}
		}
	}

	/// <summary>
	/// Blocks landing on a surface 80 degrees or more from horizontal when the skater is over 50
	/// degrees off it. Below 80 landing is allowed; a steep but aligned surface keeps the previous
	/// value.
	/// </summary>
	private void determine_surface_rot () {
		float angleA = Vector3.Angle(Vector3.up, sr2_trans.up);
		
		// fixes nollie kickflip land on board and goes off with speed up to 10m/s
		if(angleA >= 80){
			float angleF	= Vector3.Angle(m_trans.up, sr2_trans.up);
			if(angleF > 50){
				isOkToLand = false;
			}
		} else {
			isOkToLand = true;
		}
	}
	
	// loops
	private void active_shadow () {
		toggle_shadow(true);
	}

	///////
	public void toggle_shadow (bool mode) {
		
		if(myStat == "bail" && mode && plantTrick != "none"){
			
			if(advaceShadowEnabled){
				sm1.renderer.enabled	= false;
				sm2.renderer.enabled	= false;
			} else {
				shadow_mesh.renderer.enabled = false;
			}

			
		} else if(myStat == "bail") {
			
			if(advaceShadowEnabled){
				sm1.renderer.enabled	= true;
				sm2.renderer.enabled	= false;
			} else {
				shadow_mesh.renderer.enabled = false;
			}
			
		} else {
			if(mode == false){
				
				if(advaceShadowEnabled){
					sm1.renderer.enabled	= false;
					sm2.renderer.enabled	= false;
				} else {
					shadow_mesh.renderer.enabled = false;
				}
				
			} else if(mode) {
				
				if(advaceShadowEnabled){
					sm1.renderer.enabled	= true;
					sm2.renderer.enabled	= true;
				} else {
					shadow_mesh.renderer.enabled = true;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Undoes last call's offsets using the stored pivots and signs, then derives new ones. Roll
	/// and pitch are folded to 0 when level and 90 when vertical. The mesh is shifted toward the
	/// lean and stretched: x from 0.8 toward CONST.SHADOW_STRETCH_X_FACTOR, z from 1 toward
	/// CONST.SHADOW_STRETCH_Z_FACTOR, y flattened to 0.
	/// </summary>
	private void stretch_shadow () {

		shadowRoot.localPosition += new Vector3(signX * -pivotX, 0, signZ * -pivotZ);
		shadow_mesh.localPosition += new Vector3(signX * pivotX, 0, signZ * pivotZ);
		

		float ZAng	= Vector3.Angle(m_trans.forward, Vector3.up);
		
		
		float rollAngle = Vector3.Angle(m_trans.right, Vector3.up);
		
		if(ZAng < 90){
			signZ = 1;
		} else {
			signZ = -1;
		}
		
		
		// The side sign also depends on stance, because a switched skater is mirrored on x.
		if((isSwitched && rollAngle < 90) || (!isSwitched && rollAngle > 90)){
			signX = -1;
		} else {
			signX = 1;
		}
		
		
		rollAngle -= 90;
		rollAngle = Mathf.Abs(rollAngle);
		
		ZAng -= 90;
		ZAng = Mathf.Abs(ZAng);
		
		float xDet = Mathf.Lerp(0.8f, CONST.SHADOW_STRETCH_X_FACTOR, rollAngle/90);
		float yDet = Mathf.Lerp(1, CONST.SHADOW_STRETCH_Z_FACTOR, ZAng/90);
		
		
		
		pivotX = Mathf.Lerp(0, CONST.SHADOW_STRETCH_X_OFFSET, rollAngle/90);
		pivotZ = Mathf.Lerp(0, CONST.SHADOW_STRETCH_Z_OFFSET, ZAng/90);
		
		shadowRoot.localPosition += new Vector3(signX * pivotX, 0, signZ * pivotZ);
		shadow_mesh.localPosition += new Vector3(signX * -pivotX, 0, signZ * -pivotZ);
		
		shadow_mesh.localScale	= new Vector3(xDet, 0, yDet);
	}
	
	/// <summary>
	/// Invoked after the restart delay to allow air spins again.
	/// </summary>
	private void start_game(){
		isRestarting = false;
	}
	
	private void mark_playing () {
		CONST.GAME_STATE = GameState.PLAYING;
	}
	
	/// <summary>
	/// Puts the skater back at restartPos. The game state becomes playing, after half a second on
	/// the first start. In multiplayer the start node position is taken raw; otherwise later
	/// restarts first call rail_script.find_point. Flags, pop, speed and spin data are cleared,
	/// proxies and camera are aligned, and idle plays.
	/// </summary>
	private void restart () {
		
		if (CONST.GAME_STATE == GameState.STARTING) {
			Invoke("mark_playing", 0.5f);
		} else {
			CONST.GAME_STATE = GameState.PLAYING;
		}
		
		score_script.check_tricklist("reset");
		
		if(CONST.GAME_MODE == GameMode.MultiPlayer){
			restartPos	= start_node.position;
			restartRot	= start_node.eulerAngles;
		} else {
			if(!isStartingFirstTime){
				rail_script.find_point();
			}
		}
		
		RRDebug.Log("restart -> " + IsInvoking("restart"));
		bumpCount = 0;
		surfaceType = "normal";
		
		// Air spins stay blocked for the length of the air_idle2 clip.
		Invoke("start_game", skater_mesh.animation["air_idle2"].length);
		
		RRUIManager.instance.UnlockInput();
		
		kickHold = false;
		jumpHold = false;
		grabHold = false;
		animOverride = 0;
		isGrind = false;
		castLength = 50;
		isOkToCast = true;
		isSwitchJump = false;
		isAlignedToSwitch = false;
		lastSurface = "normal";
		surfaceType = "normal";
		toggle_shadow(true);
		inAir = false;
		isTrick = false;
		isSpin = false;
		isOkToInterrupt = true;
		spinLock = "none";
		spinPeg = bf_trans;
		spinCount = 0;
		manualTrick = "none";
		pop = 0;
		mySpeed = 0;
		m_trans.position = restartPos;
		m_trans.eulerAngles = new Vector3(0, 0, 0);
		
		r_trans.position = m_trans.position;
		r_trans.rotation = m_trans.rotation;
		
		//.................................
		g_trans.position = m_trans.position;
		g_trans.rotation = m_trans.rotation;
		
		sr2_trans.position = m_trans.position;
		sr2_trans.rotation = m_trans.rotation;
		
		cb_root_trans.position = m_trans.position;
		cb_root_trans.rotation = m_trans.rotation;
		
		cam_trans.position = cb_tail_trans.position;
		cam_trans.rotation = cb_tail_trans.rotation;
		
		sCommand = "idle";
		push_command();
		vRot = 0;
		
		RRDebug.Log(currentProfile.StanceState + "&" + isSwitched);
		// If the stance does not match the profile, rotate_180(0) plays a revert and toggles
		// stance. A goofy profile that is not switched ends switched with the goofy textures; the
		// yaw is then overwritten below.
		if(currentProfile.StanceState == StanceType.Goofy && !isSwitched){
			m_trans.eulerAngles = new Vector3(m_trans.eulerAngles.x, 180, m_trans.eulerAngles.z);
			rotate_180(0);
		} else if(currentProfile.StanceState == StanceType.Regular && isSwitched){
			m_trans.eulerAngles = new Vector3(m_trans.eulerAngles.x, 180, m_trans.eulerAngles.z);
			rotate_180(0);
		}
		
		// Final heading is the restart rotation's yaw only.
		m_trans.rotation = Quaternion.Euler(0, restartRot.y, 0);
		
		r_trans.rotation = m_trans.rotation;
		g_trans.rotation = m_trans.rotation;
		sr2_trans.rotation = m_trans.rotation;
		cb_root_trans.rotation = m_trans.rotation;
		
		cam_trans.rotation = cb_tail_trans.rotation;
		
		// Later restarts call rail_script.find_point.
		isStartingFirstTime = false;
	}
	
	/// <summary>
	/// Public; replaces the remaining time and the displayed seconds.
	/// </summary>
	public void sync_server_time (int serverClock, int tsec) {
		tsecs = tsec;
		gTime = serverClock;
	}
	
	/// <summary>
	/// Invoked once a second. It counts gTime down, shows minutes as gTime/60 and seconds from the
	/// separate tsecs counter, beeps in red for the last 10 s, and raises multipliers while tricks
	/// are held. At zero it stops and switches to round end.
	/// </summary>
	private void update_time () {
		
		if(gPause){return;}
		
		string disp;
		
		bool d = false;
		if(gTime > 0){
			
			d				= true;
			
			gTime			= Mathf.Max(gTime-1, 0);
			
			tmins		= gTime/60;
			
			if(d)
			{
				if(tsecs <= 0)
				{
					tsecs	= 60;	
				}
				
				// Seconds wrap from 0 back to 60 before decrementing: starting at 60 with gTime
				// 125, one call shows 02:59.
				tsecs		= Mathf.Max(tsecs-1, 0);
			}
			
			string	_tmins;
			string	_tsecs;
			
			if(tmins >= 10){
				_tmins 	= tmins.ToString();	
			} else {
				_tmins 	= "0" + tmins.ToString();
			}
			
			if(tsecs >= 10){
				_tsecs 	= tsecs.ToString();
			} else {
				_tsecs 	= "0" + tsecs.ToString();
			}
			
			if(gTime <= 10){
				sound_script.play_audio("beep");
				score_script.color_timer = new Color(1, 0, 0, 1);
				disp = _tmins + ":" + _tsecs;
			} else {
				score_script.color_timer = new Color(1, 1, 1, 1);
				disp = _tmins + ":" + _tsecs;
			}

			score_script.display_text(disp, "time");
			
			// While balancing or grinding, the score handler's knobSpeed rises by 0.1 a second up
			// to 1.
			if(isBalance | isGrind){
				score_script.knobSpeed = Mathf.Min(score_script.knobSpeed + 0.1f, 1f);
			}
			
			// Held grabs add 1.50 per second, grinds and manuals 1.00, and plants 0.5.
			switch(myStat){
				case "trick1U":
					score_script.increase_multiplier(1.50f);
					break;
				case "trick1D":
					score_script.increase_multiplier(1.50f);
					break;
				case "trick1L":
					score_script.increase_multiplier(1.50f);
					break;
				case "trick1R":
					score_script.increase_multiplier(1.50f);
					break;
				case "trick1":
					score_script.increase_multiplier(1.50f);
					break;
				case "trick2U":
					score_script.increase_multiplier(1.00f);
					break;
				case "trick2D":
					score_script.increase_multiplier(1.00f);
					break;
				case "trick2L":
					score_script.increase_multiplier(1.00f);
					break;
				case "trick2R":
					score_script.increase_multiplier(1.00f);
					break;
				case "trick2":
					score_script.increase_multiplier(1.00f);
					break;
				case "trickBU":
					score_script.increase_multiplier(1.00f);
					break;
				case "trickBD":
					score_script.increase_multiplier(1.00f);
					break;
				case "trickBL":
					score_script.increase_multiplier(0.5f);
					break;
				case "trickBR":
					score_script.increase_multiplier(0.5f);
					break;
				
			}
		} else {
			CONST.GAME_STATE = GameState.ENDING;
			CancelInvoke("update_time");
			gMode = "roundend";
		}
	}
	
	/// <summary>
	/// Invoked 4 s after the round-end animation starts. Experience is the career total times the
	/// ratio over 100, rounded, so 5000 points at 10 gives 500. Scores are saved, the profile is
	/// credited, and the next scene is chosen by mode and app type.
	/// </summary>
	private void exit_game () {
		float exp_ratio	= PLAYER_CONST.EXP_GAIN_PER;
		
		if(CONST.GAME_MODE == GameMode.FreeSkate){
			exp_ratio	= PLAYER_CONST.FREE_EXP_GAIN_PER;
		}
		
		SkatingScore.CAREER_TOTAL = score_script.gTotalScore;
		SkatingScore.EXP_GAIN = Mathf.RoundToInt(SkatingScore.CAREER_TOTAL * exp_ratio / 100);
		SkatingScore.SaveLocalScore(currentProfile.Name, currentProfile.LevelIndex, SkatingScore.TOTAL_SCORE);
		SkatingScore.SaveLocalCombo(currentProfile.Name, SkatingScore.BEST_COMBO);
		SkatingScore.SaveLocalCareerScore(currentProfile.Name, currentProfile.CareerPTS + SkatingScore.CAREER_TOTAL);
		currentProfile.CareerPTS += SkatingScore.CAREER_TOTAL;
		currentProfile.ExpPoint += SkatingScore.EXP_GAIN;
		
		
		if(CONST.GAME_MODE == GameMode.Career && currentProfile.CanShowCongrats() && CONST.AppTypeLite == AppType.Paid){
			currentProfile.MarkCongrats();
			Application.LoadLevel(CONST.CONGRATS);
		} else if(CONST.AppTypeLite == AppType.Lite){
			Application.LoadLevel(CONST.UPGRADE_LITE);
		} else {
			Application.LoadLevel(CONST.SESSION_RESULT);
		}

		PlayerPrefs.SetString(CONST.KEY_GAME_STATE, "ended");
	}
	
	/// <summary>
	/// Called every frame in round-end mode. An idle, grounded, level skater starts the end
	/// sequence. After that, myStat is no longer idle and the last branch's idle command is refused
	/// because round end blocks interrupts, so exit_game is scheduled once.
	/// </summary>
	private void end_game () {
		CONST.GAME_STATE = GameState.ENDING;
		
		//Add Text
		score_script.add_to_msgQ(new MSGPack("TimeUp", UIMSGPriority.P9, string.Empty));
		score_script.toggle_button_state("balance_hide", "Balance");

		if(myStat == "idle" && !inAir && !isGrind){
			// if skater is finished up and ready to end: timer becomes zero
			// the skater finishes all his/her jobs and move into ending game sequence
			// such as ending camera angle, special(s) adjustments, end animation, done.
			
			// check for balance bug
			if(isReadyToEnd){
				isExiting = true;
				score_script.end_game();
				sound_script.play_audio("end");
				
				sCommand = "roundend";
				push_command();
				
				Invoke("exit_game", 4.0f);
			}
		} else if(isBalance){

			// A balance in progress gets its end clip and its queues cleared, so the next frames
			// can settle to idle.
			if(myStat == "trickBU"){
				isOkToInterrupt = true;
				sCommand = "trickBU_end";
				push_command();
			} else if(myStat == "trickBD"){
				isOkToInterrupt = true;
				sCommand = "trickBD_end";
				push_command();
			} else if(myStat == "trickBL"){
				isOkToInterrupt = true;
				sCommand = "trickBL_end";
				push_command();
			} else if(myStat == "trickBR"){
				isOkToInterrupt = true;
				sCommand = "trickBR_end";
				push_command();
			}
			
			plantTrick = "none";
			manualTrick = "none";
			isBalance = false;
			isPlant = false;
		} else if(inAir){
			animOverride = 0;
			sCommand = "idle_air";
			push_command();
		} else {
			animOverride = 0;
			sCommand = "idle";
			push_command();
		}
	}
	
	/// <summary>
	/// Records the press time and flags the GUI button as pressed.
	/// </summary>
	public void apply_button1() {
		last_1		= Time.time;
		ui_script.p1 = true;
	}
	
	public void apply_button2() {
		last_2		= Time.time;
		ui_script.p2 = true;
	}
	
	public void apply_button3() {
		last_3		= Time.time;
		ui_script.p3 = true;
	}
	
	public void apply_button4() {
		last_4		= Time.time;
		ui_script.p4 = true;
	}
	
	/// <summary>
	/// Resets the round: score, mode, clock and air state. It faces the skater 180 on yaw when
	/// restartPos has positive z, and 0 otherwise. Unlike restart, it does not correct stance or
	/// reset speed.
	/// </summary>
	private void restart_game () {
		score_script.restart_game();
		
		// make this engine update once again						
		gMode 				= "game";
		if(CONST.GAME_MODE == GameMode.MultiPlayer){
			gTime		= CONST.MM_GAME_TIME;
		} else {
			gTime		= CONST.GAME_TIME;
		}
		tmins				= 0;
		tsecs				= 60;
		gPause			= false;
		
		animOverride = 0;
		toggle_shadow(true);
		inAir = false;
		isTrick = false;
		isSpin = false;
		isOkToInterrupt = true;
		spinLock = "none";
		spinPeg = bf_trans;
		spinCount = 0;
		manualTrick = "none";
		pop = 0;
		
		isReadyToEnd = false;

		m_trans.position = restartPos;
		m_trans.eulerAngles = new Vector3(0, 0, 0);
		
		if(m_trans.position.z > 0){
			m_trans.eulerAngles = new Vector3(m_trans.eulerAngles.x, 180, m_trans.eulerAngles.z);
		} else {
			m_trans.eulerAngles = new Vector3(m_trans.eulerAngles.x, 0, m_trans.eulerAngles.z);
		}
		
		r_trans.position = m_trans.position;
		r_trans.rotation = m_trans.rotation;
		
		//.................................
		g_trans.position = m_trans.position;
		g_trans.rotation = m_trans.rotation;
		
		sr2_trans.position = m_trans.position;
		sr2_trans.rotation = m_trans.rotation;
		
		cb_root_trans.position = m_trans.position;
		cb_root_trans.rotation = m_trans.rotation;
		
		cam_trans.position = cb_tail_trans.position;
		cam_trans.rotation = cb_tail_trans.rotation;
		
		sCommand = "idle";
		push_command();
		vRot = 0;
	}
	
	/// <summary>
	/// Ends a grind or balance. Grinds first play the matching end sound and close the slide or
	/// grind record. Code 0 leaves cleanly to idle and code 1 bails. Balances: code 0 plays the
	/// matching end clip, code 1 bails and code 2 clears the balance silently.
	/// </summary>
	public void release_balance_grind (string whatState, int releaseCode) {
		
		switch(whatState){
			case "grind":
				if(rail_script.isSliding)
				{
					sound_script.play_audio("sliding_end_fx");
					calculate_slide_dist();
				}
				else
				{
					sound_script.play_audio("grind_end_fx");
					calculate_grind_dist();
				}
				
				switch(releaseCode){
					case 0:
						
						isTrick				= false;
						isGrind				= false;
						// Leaving cleanly also clears rail_script's node and slider flags and
						// removes the spark.
						isOkToInterrupt		= true;
						rail_script.isNode		= false;
						rail_script.isOnSlider	= false;
						rail_script.resetTrick	= true;
						animOverride		= 0;
						sCommand = "idle";
						push_command();
						pop					= 0;
						remove_spark();
						score_script.toggle_button_state("balance_hide", "Balance");
						break;
					case 1:

						RRDebug.Log("Bail point: release_balance_grind -> grind ");

						
						isGrind				= false;
						isOkToInterrupt		= true;
						rail_script.isOnSlider	= false;
						rail_script.resetTrick	= true;
						animOverride		= 0;
						
						sCommand = "bail";
						push_command();
						
						pop					= 0;
						remove_spark();
						score_script.toggle_button_state("balance_hide", "Balance");
						break;
				}
				
				break;
			case "balance":
				switch(releaseCode){
					case 0:
						
						if(myStat == "trickBU"){
							isOkToInterrupt = true;
							sCommand = "trickBU_end";
							push_command();
							score_script.check_tricklist("perfect");
						} else if(myStat == "trickBD"){
							isOkToInterrupt = true;
							sCommand = "trickBD_end";
							push_command();
							score_script.check_tricklist("perfect");
						} else if(myStat == "trickBL"){
							isOkToInterrupt = true;
							sCommand = "trickBL_end";
							push_command();
							
							// Plants leave with a slow roll of 0.1 speed.
							mySpeed = 0.1f;
							score_script.check_tricklist("perfect");
						} else if(myStat == "trickBR"){
							isOkToInterrupt = true;
							sCommand = "trickBR_end";
							push_command();
							
							mySpeed = 0.1f;
							score_script.check_tricklist("perfect");
						}
						
						score_script.toggle_button_state("balance_hide", "Balance");
						break;
					case 1:
						RRDebug.Log("Bail point: release_balance_grind -> balance ");

						isBalance = false;
						isOkToInterrupt = true;
						sCommand = "bail";
						push_command();
						
						score_script.toggle_button_state("balance_hide", "Balance");
						break;
					case 2:
						RRDebug.Log("balance_hide -> release_balance_grind");
						isBalance = false;
						animOverride = 0;
						isOkToInterrupt = true;
						score_script.toggle_button_state("balance_hide", "Balance");
						
						// A silent release still closes the manual distance.
						calculate_manual_dist();
						break;
				}
				break;
		}
	}
}
