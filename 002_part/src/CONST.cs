/*
 * Holds the game's global settings as assignable static fields: tuning numbers, scene names,
 * texture subfolder names, store and service strings, and the string keys for saved preferences.
 * InitGlobal derives screen ratios and UI factors from the current screen, then calls
 * CharacterProfile.GenerateProfile. OptimizeBasedOnDevice switches every texture subfolder to
 * "medium" and stores quality preferences when DEVICE_CLASS is FastDevice. GetCharLMPath builds
 * lightmap paths from those subfolder fields. ShowTrickList and ShowTutorial instantiate a UI
 * prefab chosen by GAME_UI and stretched by DELTA_RATIO, so their scale reflects the screen only
 * once InitGlobal has run.
 */
using UnityEngine;

/// <summary>
/// Every member is static, so a value any script assigns is seen by all others. The fields go back
/// to these initializers on each launch; only values written through PlayerPrefs or PlayerPrefsExt
/// are kept.
/// </summary>
public class CONST
{
	//-------------general purpose-----------//
	public static NetworkState NET_STATE = NetworkState.Available;
	
	/// <summary>
	/// Only OptimizeBasedOnDevice reads this here, and only FastDevice makes it change anything.
	/// With the MediumDevice default, every texture subfolder stays "large".
	/// </summary>
	public static DeviceClass DEVICE_CLASS = DeviceClass.MediumDevice;
	
	public static GameState GAME_STATE = GameState.UI;
	
	/// <summary>
	/// Available in selection menu
	/// </summary>
	public static PlayingHand PLAYING_HAND = PlayingHand.RightHanded;
	
	/// <summary>
	/// Available in selection menu
	/// </summary>
	public static SteeringSystem STERRING_TYPE = SteeringSystem.STICK;
	
	public static int CHEAT_VALUE = 0;
	
	public static int FRESH_INSTALL = 0;
	
	public static int APP_RUN_COUNT = 0;
	
	/// <summary>
	/// Stays false until AppTypeLite is read or written. After that it mirrors whether the app type
	/// is AppType.Paid.
	/// </summary>
	public static bool IS_FULL_VERSION = false;
	
	/// <summary>
	/// The value the AppTypeLite getter falls back to when nothing is stored under KEY_APP_TYPE.
	/// </summary>
	public static AppType APP_TYPE = AppType.Lite;
	
	public static AndroidMarket ANDROID_MKT = AndroidMarket.GooglePlay;
	
	
	//-------------app store-----------//
	public static bool CHECK_LICENSE = false;
	
	/// <summary>
	/// Caution: Very Large number, can not not be used as number of EXP Point.
	/// </summary>
	public static int UNLIMITED_PTS_KEY = 999999;
	
	//-------------Product List-----------//
	public static string BUNDLE1 = "com.example.skatepartylite.buy200exp";
	/// <summary>
	/// BUNDLE1 to BUNDLE9 are product identifier strings; none of them is read by the methods in
	/// this class.
	/// </summary>
	public static string BUNDLE2 = "com.example.skatepartylite.buy500exp";
	public static string BUNDLE3 = "com.example.skatepartylite.buy800exp";
	public static string BUNDLE4 = "com.example.skatepartylite.buy1150exp";
	public static string BUNDLE5 = "com.example.skatepartylite.level5";
	public static string BUNDLE6 = "com.example.skatepartylite.level6";
	public static string BUNDLE7 = "com.example.skatepartylite.buyunlimited";
	public static string BUNDLE8 = "com.example.skatepartylite.unlocklevels";
	public static string BUNDLE9 = "com.example.skatepartylite.upgrade";
	//-------------facebook post params-----------//
	public static string FB_APP_ID			= "YOUR_FACEBOOK_APP_ID";
	public static string FB_ITUNES_URL 		= "http://www.skateparty.example/";
	public static string FB_POST_NMAE 		= "Dax R: Skateboard Party";
	public static string FB_APP_LOGO_URL	= "http://assets.skateparty.example/facebook/skateparty_icon.png";
	public static string FB_POST_IMAGE_CAP 	= "Skateparty Logo";
	
	//-------------twitter post params-----------//
	public static string TW_CONSUMER_KEY	= "YOUR_TWITTER_CONSUMER_KEY";
	public static string TW_SECRET_KEY		= "YOUR_TWITTER_CONSUMER_SECRET";
	
	//-------------localytics key-----------//
	public static string LOCALYTICS_KEY = "YOUR_LOCALYTICS_APP_KEY";
	
	//-------------Android In-App Billing-----------//
	public static string PUBLIC_KEY = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	/// <summary>
	/// Starts false, and nothing in this class assigns it.
	/// </summary>
	public static bool IS_BILLING_SUPPORTED = false;
	public static bool IAB_RESTORE_ENABLE = true;
	
	
	/// <summary>
	/// Holds the same text as FB_POST_NMAE, but the two are separate fields, so changing one leaves
	/// the other as it is.
	/// </summary>
	public static string APP_NAME = "Dax R: Skateboard Party";
	
	/// <summary>
	/// Unit: Game Session
	/// </summary>
	public static int SHOW_POP_UP_AFTER = 12;
	public static string REVIEW_TITLE = "Rate Dax R: Skateboard Party";
	public static string REVIEW_MSG = "If you enjoy the game, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	public static string iTUNES_URL = "http://www.skateparty.example/";
	
	//-------------push key-----------//
	public static bool PUSH_PROD = true;
	public static string PUSH_KEY = "YOUR_PUSH_APP_KEY";
	public static string PUSH_SECRET = "YOUR_PUSH_APP_SECRET";
	public static string PUSH_KEY_DEV = "YOUR_PUSH_DEV_APP_KEY";
	public static string PUSH_SECRET_DEV = "YOUR_PUSH_DEV_APP_SECRET";
	//-------------resolution-----------//
	public static float BASED_WIDTH = 827f;
	/// <summary>
	/// BASED_WIDTH and BASED_HEIGHT describe the reference screen of 827 by 480, an aspect of about
	/// 1.723. InitGlobal divides the real screen size by them.
	/// </summary>
	public static float BASED_HEIGHT = 480f;
	/// <summary>
	/// WIDTH_RATIO, HEIGHT_RATIO and DELTA_RATIO stay at 1 until InitGlobal recomputes them from
	/// Screen.width and Screen.height.
	/// </summary>
	public static float WIDTH_RATIO = 1f;
	public static float HEIGHT_RATIO = 1f;
	public static float DELTA_RATIO = 1f;
	
	//-------------UI Based Resolution-----------//
	public static UIType GAME_UI = UIType.UIIphone;
	/// <summary>
	/// The UI_BASE factors are the per-axis values for the reference screen. InitGlobal multiplies
	/// each by the screen size over the base size to get UI_WIDTH_FACTOR and UI_HEIGHT_FACTOR, so
	/// the initial 0.25 and 0.422 last only until that call.
	/// </summary>
	public static float UI_BASE_WIDTH_FACTOR = 0.2425f;
	public static float UI_BASE_HEIGHT_FACTOR = 0.39f;
	public static float UI_WIDTH_FACTOR = 0.25f;
	public static float UI_HEIGHT_FACTOR = 0.422f;
	//-------------difficulty-----------//
	public static DIFFICULTY_MODE GAME_DIFFICULTY = DIFFICULTY_MODE.EASY;
	
	//-------------special trick type-----------//
	public static SpecialTrickType TRICK_TYPE = SpecialTrickType.SingleArea;
	//-------------board parameter-----------//
	public static Vector3 LEFT_HAND_POSITION_OFFSET = new Vector3(21,0,0);
	public static float BAILLING_ANGLE = 75f;
	public static float MIN_BAILLING_ANGLE = 75f;
	public static float GRAVITY = 1.1f;
	public static float MIN_BALANCE_SPEED = 0.1f;
	public static float MAX_BALANCE_SPEED = 0.4f;
	/// <summary>
	/// For Force Jump only.
	/// </summary>
	public static float MIN_KICK_POP = 3;
	/// <summary>
	/// Minimun ratio when bail
	/// </summary>
	public static float S_RATIO_BAIL = 0.075f;
	public static float S_RATIO_NORM = 0.001f;
	public static float S_RATIO_GRIND = 0.005f;
	public static bool EDIT_MODE = false;
	public static bool NORMAL_MODE = true;
	
	//-------------flash s trigger-----------//
	public static float SPECIAL_AREA_VAILD_TIME = 2f;
	public static float PICKUP_ITEM_SPEED = 100f;
	public static float MAGNITUDE_FACTOR = 7f;
	
	//-------------some kind of hold time-----------//
	public static float 	KICK_HOLD_TIME = 0.01f;

	public static float 	OLLIE_HOLD_TIME = 0.01f;
	
	public static float  MIN_PUSH_SPEED = 0.1f;
	public static float MAX_PUSH_SPEED = 0.5f;
	
	/// <summary>
	/// min value for roatation smoothing
	/// mininmum: fastest
	/// </summary>
	public static float MIN_ROT_SMOOTHING = 0.4f;
	
	/// <summary>
	/// max value for roatation smoothing
	/// max: slowest
	/// </summary>
	public static float MAX_ROT_SMOOTHING = 0.8f;
	
	/// <summary>
	/// vertical spin rate
	/// tricl include: crook flip, verto
	/// </summary>
	public static float VERT_SPIN_RATE = 10f;
	
	/// <summary>
	/// helf spin rate;
	/// tricks include: kick flip, heel flip, hop flip 360, hop 360, bigspin...
	/// </summary>
	public static float MIN_SPIN_RATE = 7f;
	public static float MAX_SPIN_RATE = 10f;
	
	//-------------break -> speed down-----------//
	public static float BREAK_FACTOR = 0.7f;
	public static float MIN_SPEDD_BREAK_FX = 0.4f;
	
	//-------------shadow-----------//
	public static float SHADOW_STRETCH_X_FACTOR = 1f;
	public static float SHADOW_STRETCH_Z_FACTOR = 2f;
	public static float SHADOW_STRETCH_X_OFFSET = 10f;
	public static float SHADOW_STRETCH_Z_OFFSET = 10f;
	
	
	//-------------control effect limit-----------//
	public static int BAIL_FX_COUNT		= 5;
	public static int INACTIVE_FX_COUNT	= 5;
	public static int TRICK_FX_COUNT 		= 5;

	
	//-------------corners ray casting distance-----------//
	public static float MOVING_FRONT_RAY = 10f;
	public static float MOVING_LEFT_RAY = 10f;
	public static float MOVING_RIGHT_RAY = 10f;

	//-------------bump related------------//
	public static float BUMP_SPEED_FACTOR = 1f;
	public static float BUMP_TIME_THRESHOLD = 0.05f;
	public static int 	BUMP_RESET_COUNT = 5;
	public static float SPEED_AFTER_BUMP = 0.4f;
	//-------------game time limit-----------//
	public static int GAME_TIME = 180;
	public static int MM_GAME_TIME = 60;
	/// <summary>
	/// Six levels, matching the six LEVEL_DIR_NAME entries, the six LEVEL_n scene names and the six
	/// cases handled by GetCharLMPath.
	/// </summary>
	public static int TOTAL_LEVEL = 6;
	//-------------swipe control-------------//
	//SHORT SWIPE
	public static int LONG_SWIPE_DX = 15;
	public static int SHORT_SWIPE_DX = 15;
	public static float WALL_BOUNCE_INPUT_LOCK  = 0.4f;
	public static float BOUNCE_INPUT_LOCK	   = 0.4f;
	public static float VERT_INPUT_LOCK		   = 0.4f;
	
	//-------------Jump Angle In Relative To World Orintation-----------//
	public static float SWITCH_JUMP_ANGLE = 15f;
	public static float BUMP_ANGLE = 40f;
	
	//-------------audio..Vol-factor-----------//
	public static float MUSIC_VOL_FACTOR = 1f;
	public static float VO_VOL_FACTOR = 0.5f;
	
	public static float WORLD_TO_SCORE_SCALE = 0.1f;
	
	//-------------Effect Controle Trigger-------------//
	public static int SKATE_BOARD_VO_COUNT = 8;
	/// <summary>
	/// The combo multipliers double at each tier: 2, then 4, then 8.
	/// </summary>
	public static float COMBO_BASE_MULTI = 2;
	public static float MEGA_COMBO_BASE_MULTI = 4;
	public static float MONSTER_COMBO_BASE_MULTI = 8;
	public static float MAX_PUSH_ANGLE = 75;
	
	//-------------Grind related speed factor-------------//
	public static float GRIND_SPEED_FACTOR = 3f;
	public static float GRIND_MIN_SPEED = 1;
	//-------------Bump-------------//
	public static float BUMP_RESET_SPEED = 0.4f;
	//-------------Steering------------//
	public static float STEERING_FACTOR = 0.5f;
	
	public static float STEERING_VALUE = 1f;
	//-------------interation-----------//
	public static float UI_ANIM_INTERVEL = 7f;
	public static float BUMP_RESET_TIME = 2f;
	public static float BUMP_Y_OFFSET = 5f;
	public static int MIN_SICK_SCORE = 50;
	public static int MIN_AWESOME_SCORE = 25;
	public static float CAM_SPEED_FX_DIST = 0f;
	public static float CAM_SPEED_FX_TIME = 0f;
	//-------------tweak some parameter for better stable via corner-----------//
	public static float VERT_LOCK_TIME = 2.0f;
	//-------------spin cool down-----------//
	public static float SPIN_DELAY = 5.0f;
	
	public static float BURST_SPEED_PER = 15f;
	public static float BURST_MULTI_FACTOR = 2f;
	
	//-------------advance joystick-----------//
	public static float IPAD_STICK_RADIUS = 2;
	/// <summary>
	/// Two stick radii, 2 for iPad and 5 for iPhone; nothing in this class chooses between them.
	/// </summary>
	public static float IPHONE_STICK_RADIUS = 5;
	//-------------zoom inj first time-----------//
	public static float INTRO_CAM_TIME = 3f;
	public static float INTRO_CAM_SPEED = 10f;
	public static float INTRO_CAM_FOV = 45;
	//-------------Trick Calculator Values-----------//
	public static float SCORING_SPEED_MIN = 0;
	public static float SCORING_SPEED_MAX = 1.5f;
	public static float SPEED_SCORE_MIN = 0;
	public static float SPEED_SCORE_MAX =1;
	//-------------MARKER Control-----------//
	public static int REPEAT_POOL_SIZE = 5;
	/// <summary>
	/// Mainly to toggle Cheat Buttons in the game
	/// </summary>
	public static bool HIDE_NETWORK_DEBUG = true;
	//-------------Network-----------//
	public static float TIME_OUT = 30f;
	public static float IAP_TIME_OUT = 45f;
	//-------------GAME_MODE-----------//
	public static GameMode GAME_MODE = GameMode.UnDefine;
	//-------------MM Mode-----------//
	public static MMMode MM_MODE = MMMode.NotDefine;
	//-------------lightmap value-----------//
	public static Vector2 CHAR_LM_PROJ = new Vector2(1,1);
	//-------------char lm update interval-----------//
	public static float CHAR_LM_UPDATE = 10;
	
	//resource----------------------------//
	//-------------scene name-----------//
	public static string INTRO_SCENE = "RR_Intro";
	
	public static string MAIN_MENU 		= "main_menu";
	public static string CHARA_MOD 		= "character_mod";
	public static string SKATE_MOD 		= "skateboard_mod";
	public static string LEVEL_SELECTION	= "track_selection";
	public static string OPTION_MENU		= "option_menu";
	public static string SESSION_RESULT 	= "session_results";
	public static string SKATE_SHOP 		= "skate_shop";
	
	public static string MULTI_PLAYER = "multi_player";
	
	public static string LEADER_BOARD = "leader_board";
	
	public static string CONGRATS = "congrats";
	
	public static string TUTORIAL = "tutorial";
	
	public static string DUMMY_SCENE = "dummy_scene";
	
	public static string UPGRADE_LITE = "upgrade";
	
	public static string LEVEL_1 = "level1_community_center";
	public static string LEVEL_2 = "level2_sunset_road";
	public static string LEVEL_3 = "level3_downtown_plaza";
	public static string LEVEL_4 = "level4_junk_yard";
	public static string LEVEL_5 = "level5_indoor_skatepark";
	public static string LEVEL_6 = "level6_ocean_side";
	
	//-------------Texture subfoldering-----------//
	public static string CHARACTER_BODY =  "large";
	/// <summary>
	/// All the character and board subfolder names start as "large". OptimizeBasedOnDevice changes
	/// every one of them to "medium" on a fast device.
	/// </summary>
	public static string CHARACTER_SHOE =  "large";
	public static string SKATE_BOARD	=  "large";
	public static string TRUCKS_BOARD =  "large";
	public static string WHEELS_BOARD =  "large";
	
	public static string LOCKER_CHARACTER_BODY =  "large"; //Leave it to prevent crash, if re-run fetching process codes
	public static string LOCKER_CHARACTER_SHOE =  "large";
	public static string LOCKER_SKATE_BOARD =  "large";
	public static string LOCKER_TRUCKS_BOARD =  "large";
	public static string LOCKER_WHEELS_BOARD =  "large";
	//-------------level texture subfolder-----------//
	public static string LEVEL_TEX_ROOT =  "Textures/levels/";
	
	/// <summary>
	/// GetCharLMPath indexes this array with levels 0 to 5, and each entry is a folder under
	/// LEVEL_TEX_ROOT. Keep the order level 1 to level 6 so entries line up with the L1 to L6
	/// subfolder fields used beside them.
	/// </summary>
	public static string[] LEVEL_DIR_NAME = new string[6]
	{
		"1_community_center"
		,"2_sunset_road_motel"
		,"3_downtown_plaza"
		,"4_junkyard"
		,"5_indoor_skatepark"
		,"6_ocean_side_vert"
	};
	
	//-----------level1 textures subfolders-------------//
	public static string L1_ALPHA_PATH =  "large";
	/// <summary>
	/// Each level's subfolder fields share the same "large" default and the same "medium" switch.
	/// Of these, only the L*_CHAR_LM_PATH fields are read by a method here, GetCharLMPath.
	/// </summary>
	public static string L1_COURT_PATH =  "large";
	public static string L1_CHAR_LM_PATH =  "large";
	public static string L1_GROUND_PATH =  "large";
	public static string L1_COVER_GROUND =  "large";
	public static string L1_LM_ALPHA =  "large";
	public static string L1_LM_GROUND =  "large";
	public static string L1_PROPS_PATH =  "large";
	public static string L1_RAMPS_PATH =  "large";
	public static string L1_SKYBOX_PATH =  "large";
	//-----------level2 textures subfolders-------------//
	public static string L2_BUILDING_PATH =  "large";
	public static string L2_GROUND_PATH =  "large";
	public static string L2_CHAR_LM_PATH =  "large";
	public static string L2_LM_PATH =  "large";
	public static string L2_LIGHTBEAM_PATH =  "large";
	public static string L2_MOTEL_PATH =  "large";
	public static string L2_POOL_PATH =  "large";
	public static string L2_PROPS_PATH =  "large";
	public static string L2_RAMPS_PATH =  "large";
	public static string L2_SKYBOX_PATH =  "large";
	//-----------level3 textures subfolders-------------//
	public static string L3_ALPHA_PATH =  "large";
	public static string L3_BUILDING_PATH =  "large";
	public static string L3_GROUND_PATH =  "large";
	public static string L3_COVER_GROUND =  "large";
	public static string L3_CHAR_LM_PATH =  "large";
	public static string L3_LM1_PATH =  "large";
	public static string L3_LM2_PATH =  "large";
	public static string L3_PROPS_PATH =  "large";
	public static string L3_SIDEWALK_PATH =  "large";
	public static string L3_SKYBOX_PATH =  "large";
	//-----------level4 textures subfolders-------------//
	public static string L4_ALPHA_PATH =  "large";
	public static string L4_BUILDING_PATH =  "large";
	public static string L4_CHAR_LM_PATH =  "large";
	public static string L4_GROUND_PATH =  "large";
	public static string L4_JUNK =  "large";
	public static string L4_LM_GROUND =  "large";
	public static string L4_LM_PROPS =  "large";
	public static string L4_PROPS_PATH =  "large";
	public static string L4_VEHICLE_PATH =  "large";
	public static string L4_SKYBOX_PATH =  "large";
	//-----------level5 textures subfolders-------------//
	public static string L5_ALPHA_PATH =  "large";
	public static string L5_BUILDING_PATH =  "large";
	public static string L5_CEILING_PATH =  "large";
	public static string L5_CHAR_LM_PATH =  "large";
	public static string L5_GROUND_PATH =  "large";
	public static string L5_LM_GROUND =  "large";
	public static string L5_LM_PROPS =  "large";
	public static string L5_PROPS2_PATH =  "large";
	public static string L5_PROPS_PATH =  "large";
	public static string L5_RAMPS_PATH =  "large";
	//-----------level6 textures subfolders-------------//
	public static string L6_ALPHA_PATH =  "large";
	public static string L6_CHAR_LM_PATH =  "large";
	public static string L6_GROUND_PATH =  "large";
	public static string L6_LM_ALL =  "large";
	public static string L6_PROPS_PATH =  "large";
	public static string L6_RAMPS_PATH =  "large";
	public static string L6_SKYBOX_PATH =  "large";
	public static string L6_TERRAIN_PATH =  "large";
	public static string L6_VARIOUS_PATH =  "large";
	
	//-------------multiplayer-----------//
	public static float MM_SYNC_RATE = 1 / 50f;
	/// <summary>
	/// MM_SYNC_RATE above starts at 0.02, since 1 / 50f is a float division. On a fast device
	/// OptimizeBasedOnDevice raises it to 0.033, sets MM_DIFF_FAST to true and keeps
	/// PLAYER_DIFF_FAST false.
	/// </summary>
	public static bool PLAYER_DIFF_FAST = false;
	public static bool MM_DIFF_FAST = false;

	//-------------character infomation-----------//
	public static int MAX_CHARACTER_LITE = 4;
	//-------------Key Holder-----------//
	public static string KEY_APP_TYPE = "KEY_APP_TYPE";
	/// <summary>
	/// The keys in this block name stored preferences; AppTypeLite reads and writes KEY_APP_TYPE.
	/// Changing any key string leaves values saved under the old text unreachable.
	/// </summary>
	public static string KEY_PREV_SCENE = "KEY_PREV_SCENE";
	
	public static string KEY_CURRENT_SCENE = "KEY_CURRENT_SCENE";
	//-------------user setting-----------//
	public static string KEY_STICK_BASE_OFFSET = "KEY_STICK_BASE_OFFSET";
	public static string KEY_STICK_OFFSET = "KEY_STICK_OFFSET";
	public static string KEY_STICK_LOCK = "KEY_STICK_LOCK";
	public static string KEY_UI_LAYOUT = "KEY_UI_LAYOUT";
	public static string KEY_UI_OPACITY = "KEY_UI_OPACITY";
	public static string KEY_UI_PLAYING_HAND = "KEY_UI_PLAYING_HAND";
	
	public static string KEY_PLAY_COUNT = "KEY_PLAY_COUNT";
	public static string KEY_GRAB_BUTTON = "KEY_GRAB_BUTTON";
	public static string KEY_GRIND_BUTTON = "KEY_GRIND_BUTTON";
	public static string KEY_KICK_BUTTON = "KEY_KICK_BUTTON";
	public static string KEY_OLLIE_BUTTON = "KEY_OLLIE_BUTTON";
	public static string KEY_APP_RUN_COUNT = "KEY_APP_RUN_COUNT";
	//------------- Profile Key -----------//
	public static string KEY_PLAYER_PROFILE = "HP_Unique_Profile";
	
	/// <summary>
	/// Most key strings repeat their field name. KEY_PLAYER_PROFILE and KEY_PLAYER_CHAR_ID use
	/// different text, so trace stored data by the string value, not the field name.
	/// </summary>
	public static string KEY_PLAYER_EXP_POINT = "KEY_PLAYER_EXP_POINT";
	
	public static string KEY_PLAYER_CAREER_POINT = "KEY_PLAYER_CAREER_POINT";
	
	public static string KEY_PLAYER_CHAR_ID = "HP_Player_Character_Id";
	
	public static string KEY_TOURNAMENT_CHARACTER = "KEY_TOURNAMENT_CHARACTER";
	
	public static string KEY_TOURNAMENT_COMPLETE = "KEY_TOURNAMENT_COMPLETE";
	
	//-------------new character addon key-----------//
	public static string KEY_CHARACTER_SPEED_ADDON = "KEY_CHARACTER_SPEED_ADDON";
	
	public static string KEY_CHARACTER_AIR_ADDON = "KEY_CHARACTER_AIR_ADDON";
	
	public static string KEY_CHARACTER_LANDING_ADDON = "KEY_CHARACTER_LANDING_ADDON";
	
	public static string KEY_CHARACTER_OLLIE_ADDON = "KEY_CHARACTER_OLLIE_ADDON";
	
	public static string KEY_CHARACTER_BALANCE_ADDON = "KEY_CHARACTER_BALANCE_ADDON";
	
	public static string KEY_CHARACTER_SPIN_ADDON = "KEY_CHARACTER_SPIN_ADDON";
	
	//-------------inventory key-----------//
	public static string KEY_CHARACTER_OUTFIT = "KEY_CHARACTER_OUTFIT";
	public static string KEY_CHARACTER_SHOE = "KEY_CHARACTER_SHOE";
	public static string KEY_CHARACTER_BOARD = "KEY_CHARACTER_BOARD";
	public static string KEY_CHARACTER_TRUCKS = "KEY_CHARACTER_TRUCKS";
	public static string KEY_CHARACTER_WHEELS = "KEY_CHARACTER_WHEELS";
	public static string KEY_PICKED_ITEM = "KEY_PICKED_ITEM";
	public static string KEY_STANCE_STATE = "KEY_STANCE_STATE";
	
	public static string KEY_LEVEL_INDEX = "KEY_LEVEL_INDEX";
	
	public static string KEY_HOME_OR_AWAY = "KEY_HOME_OR_AWAY";
	
	public static string KEY_PLAYER_CURRENT_PROFILE = "KEY_PLAYER_CURRENT_PROFILE";
	
	public static string KEY_PROFILE_CONGRATS = "KEY_PROFILE_CONGRATS";
	
	public static string KEY_PROFILE_SESSION_INFO = "KEY_PROFILE_SESSION_INFO";
	
	public static string KEY_PROFILE_FB_BONUS = "KEY_PROFILE_FB_BONUS";
	
	public static string KEY_PROFILE_TWITTER_BONUS = "KEY_PROFILE_TWITTER_BONUS";
	
	public static string KEY_PROFILE_EMAIL_BONUS = "KEY_PROFILE_EMAIL_BONUS";
	
	public static string KEY_PROFILE_TUTORIAL = "KEY_PROFILE_TUTORIAL";
	
	public static string KEY_PROFILE_MM_TIPS = "KEY_PROFILE_MM_TIPS";
	
	
	public static string KEY_MUSIC_LEVEL = "KEY_MUSIC_LEVEL";
	public static string KEY_SOUND_LEVEL = "KEY_SOUND_LEVEL";
	public static string KEY_COMMENTARY = "KEY_COMMENTARY";
	public static string KEY_LB_DEFAULT = "KEY_LB_DEFAULT";
	public static string KEY_AUTO_SUBMIT = "KEY_AUTO_SUBMIT";
	public static string KEY_STEERING_MODE = "KEY_STEERING_MODE";
	public static string KEY_TRUCKS_TYPE = "KEY_TRUCKS_TYPE";
	
	/// <summary>
	/// OptimizeBasedOnDevice writes 3 under this key on a fast device.
	/// </summary>
	public static string KEY_QUALITY_LEVEL 		= "KEY_QUALITY_LEVEL";
	
	public static string KEY_LOCAL_SCORE_COUNTER = "KEY_LOCAL_SCORE_COUNTER";
	
	//-------------twitter key-----------//
	public static string KEY_REMEMBER_TWITTER_INFO = "KEY_REMEMBER_TWITTER_INFO";
	
	public static string KEY_TWITTER_NAME = "KEY_TWITTER_NAME";
	
	public static string KEY_TWITTER_PWD = "KEY_TWITTER_PWD";
	
	
	
	//-------------muliplayer-----------//
	public static string KEY_MM_LEVEL = "KEY_MM_LEVEL";
	
	public static string KEY_MM_LEVEL_INDEX = "KEY_MM_LEVEL_INDEX";
	
	//-------------level loading-----------//
	public static string KEY_LOADING_INDEX = "KEY_LOADING_INDEX";
	
	/// <summary>
	/// On a fast device, OptimizeBasedOnDevice sets these three effect flags to 1.
	/// </summary>
	public static string KEY_SPARK_EFFECT =  "KEY_SPARK_EFFECT";
	public static string KEY_BLOOD_EFFECT =  "KEY_BLOOD_EFFECT";
	public static string KEY_ADVANCE_SHADOW =  "KEY_ADVANCE_SHADOW";
	
	//-------------check app request to go beyond permission level-----------*/
	public static string KEY_INTERNET_PERMISSION 	=  "KEY_INTERNET_PERMISSION";
	
	public static string KEY_UNLIMITED_PTS			=  "KEY_UNLIMITED_PTS";
	
	public static string KEY_APP_IAP_RESTORE		= "KEY_APP_IAP_RESTORE";
	
	public static string KEY_GAME_STATE			= "KEY_GAME_STATE";
	
	public static string KEY_RESTORATION			= "KEY_RESTORATION";
	
	//-------------function-----------//
	/// <summary>
	/// Gets the char LM path.
	/// </summary>
	/// <returns>
	/// The char LM path.
	/// </returns>
	/// <param name='levelIndex'>
	/// 0 to 5
	/// </param>
	public static string GetCharLMPath(int levelIndex)
	{	
		// Each branch joins LEVEL_TEX_ROOT, that level's folder from LEVEL_DIR_NAME and its
		// L*_CHAR_LM_PATH subfolder, all read at call time, so a call made after
		// OptimizeBasedOnDevice gets "medium". Example: levelIndex 2 gives
		// "Textures/levels/3_downtown_plaza/large/Char_Lightmap" with the defaults. Any index
		// other than 0 to 4 falls to the last branch. Index 5 gives the ocean-side path; negative
		// indexes or 6 and above go past LEVEL_DIR_NAME and throw IndexOutOfRangeException.
		if(levelIndex == 0) //level1
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L1_CHAR_LM_PATH + "/Char_Lightmap";
		else if (levelIndex == 1) //level2
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L2_CHAR_LM_PATH + "/Char_Lightmap";
		else if (levelIndex == 2) //level3
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L3_CHAR_LM_PATH + "/Char_Lightmap";
		else if (levelIndex == 3) //level4
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L4_CHAR_LM_PATH + "/Char_Lightmap";
		else if (levelIndex == 4) //level5
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L5_CHAR_LM_PATH + "/Char_Lightmap";
		else //level6
			return LEVEL_TEX_ROOT + LEVEL_DIR_NAME[levelIndex] 
				+ "/" + L6_CHAR_LM_PATH + "/Char_Lightmap";
	}
	
	/// <summary>
	/// Inits the global.
	/// </summary>
	public static void InitGlobal()
	{
		//setup base resolution for iphone
		WIDTH_RATIO = (float)Screen.width/BASED_WIDTH;
		// Each ratio compares the screen with the 827 by 480 base, and the division is done in
		// float. A 960 by 640 screen gives WIDTH_RATIO about 1.161 and HEIGHT_RATIO about 1.333.
		HEIGHT_RATIO = (float)Screen.height/BASED_HEIGHT;
		
		if (Screen.width == 480 && Screen.height == 320)
			GAME_UI = UIType.UIIphone;
		else if (Screen.width == 960 && Screen.height == 640)
			GAME_UI = UIType.UIRetina;
		else if (Screen.width == 1024 && Screen.height == 768)
			GAME_UI = UIType.UIIpad;
		else
			GAME_UI = UIType.UIIpad;
		// GAME_UI leaves this method as UIRetina for every screen size, replacing the value picked
		// above. ShowTrickList and ShowTutorial therefore load the 960 layouts, or the Xperia
		// trick list, unless GAME_UI is changed later.
		GAME_UI = UIType.UIRetina;
		float srcWidth = BASED_WIDTH;
		float srcHeight = BASED_HEIGHT;
		// DELTA_RATIO is the device aspect ratio divided by the base aspect ratio of about 1.723.
		// A 960 by 640 screen (1.5) gives about 0.871, and a 16:9 screen (about 1.778) gives about
		// 1.032. ShowTrickList and ShowTutorial use it as the x scale of their prefabs.
		float srcRatio = srcWidth/srcHeight;
		float devRatio = (float)Screen.width/(float)Screen.height;
		DELTA_RATIO = devRatio/srcRatio;
		
		// Each UI factor scales its base value by screen size over base size on its own axis. For
		// 960 by 640 this gives 960/827*0.2425, about 0.281, and 640/480*0.39 = 0.52.
		UI_WIDTH_FACTOR = Screen.width/srcWidth*UI_BASE_WIDTH_FACTOR;
		UI_HEIGHT_FACTOR = Screen.height/srcHeight*UI_BASE_HEIGHT_FACTOR;
		
		// Runs last, after every ratio and factor above has been set.
		CharacterProfile.GenerateProfile();
	}
	
	/// <summary>
	/// Changes state only for DeviceClass.FastDevice, so set DEVICE_CLASS first, and call this
	/// before any texture path is built from the subfolder fields.
	/// </summary>
	public static void OptimizeBasedOnDevice()
	{
		// Any other device class leaves every field and preference untouched. Nothing here sets
		// the subfolders back to "large", so once switched they stay "medium" for the rest of the
		// session.
		if (DEVICE_CLASS == DeviceClass.FastDevice)
		{
			// Switches the character and board subfolders, including the locker copies, from
			// "large" to "medium". Paths built from them before this call still name "large".
			CHARACTER_BODY =  "medium";
			CHARACTER_SHOE =  "medium";
			SKATE_BOARD	=  "medium";
			
			TRUCKS_BOARD =  "medium";
			WHEELS_BOARD =  "medium";
			
			LOCKER_CHARACTER_BODY =  "medium";
			LOCKER_CHARACTER_SHOE =  "medium";
			LOCKER_SKATE_BOARD =  "medium";
			LOCKER_TRUCKS_BOARD =  "medium";
			LOCKER_WHEELS_BOARD =  "medium";
		
			//----level1-----//
			L1_ALPHA_PATH = "medium";
			// The subfolders of all six levels switch as well, including each L*_CHAR_LM_PATH that
			// GetCharLMPath reads.
			L1_COURT_PATH = "medium";
			L1_CHAR_LM_PATH = "medium";
			L1_GROUND_PATH = "medium";
			L1_COVER_GROUND = "medium";
			L1_LM_ALPHA = "medium";
			L1_LM_GROUND = "medium";
			L1_PROPS_PATH = "medium";
			L1_RAMPS_PATH = "medium";
			L1_SKYBOX_PATH = "medium";
			
			//----level2-----//
			L2_BUILDING_PATH = "medium";
			L2_GROUND_PATH = "medium";
			L2_CHAR_LM_PATH = "medium";
			L2_LM_PATH = "medium";
			L2_LIGHTBEAM_PATH = "medium";
			L2_MOTEL_PATH = "medium";
			L2_POOL_PATH = "medium";
			L2_PROPS_PATH = "medium";
			L2_RAMPS_PATH = "medium";
			L2_SKYBOX_PATH = "medium";
			
			//----level3-----//
			L3_ALPHA_PATH = "medium";
			L3_BUILDING_PATH = "medium";
			L3_GROUND_PATH = "medium";
			L3_COVER_GROUND = "medium";
			L3_CHAR_LM_PATH = "medium";
			L3_LM1_PATH = "medium";
			L3_LM2_PATH = "medium";
			L3_PROPS_PATH = "medium";
			L3_SIDEWALK_PATH = "medium";
			L3_SKYBOX_PATH = "medium";

			//----level4-----//
			L4_ALPHA_PATH = "medium";
			L4_BUILDING_PATH = "medium";
			L4_CHAR_LM_PATH = "medium";
			L4_GROUND_PATH = "medium";
			L4_JUNK = "medium";
			L4_LM_GROUND = "medium";
			L4_LM_PROPS = "medium";
			L4_PROPS_PATH = "medium";
			L4_VEHICLE_PATH = "medium";
			L4_SKYBOX_PATH = "medium";
			
			//----level5-----//
			L5_ALPHA_PATH = "medium";
			L5_BUILDING_PATH = "medium";
			L5_CEILING_PATH = "medium";
			L5_CHAR_LM_PATH = "medium";
			L5_GROUND_PATH = "medium";
			L5_LM_GROUND = "medium";
			L5_LM_PROPS = "medium";
			L5_PROPS2_PATH = "medium";
			L5_PROPS_PATH = "medium";
			L5_RAMPS_PATH = "medium";
			
			//----level6-----//
			L6_ALPHA_PATH = "medium";
			L6_CHAR_LM_PATH = "medium";
			L6_GROUND_PATH = "medium";
			L6_LM_ALL = "medium";
			L6_PROPS_PATH = "medium";
			L6_RAMPS_PATH = "medium";
			L6_SKYBOX_PATH = "medium";
			L6_TERRAIN_PATH = "medium";
			L6_VARIOUS_PATH = "medium";
			//-----------------------//
			
			MM_SYNC_RATE = 0.033f;
			MM_DIFF_FAST = true;
			PLAYER_DIFF_FAST = false;
			// Writes quality level 3 and turns the spark, blood and advanced shadow flags on.
			// Every call on a fast device replaces whatever was stored under those four keys.
			PlayerPrefs.SetInt(CONST.KEY_QUALITY_LEVEL, 3);
			PlayerPrefs.SetInt(CONST.KEY_SPARK_EFFECT, 1);
			PlayerPrefs.SetInt(CONST.KEY_BLOOD_EFFECT, 1);
			PlayerPrefs.SetInt(CONST.KEY_ADVANCE_SHADOW, 1);
		}
	}
	
	/// <summary>
	/// Reading or writing this property also updates IS_FULL_VERSION, which becomes true only for
	/// AppType.Paid. Code that needs the flag current should go through this property first.
	/// </summary>
	public static AppType AppTypeLite
	{
		get
		{
			// Falls back to APP_TYPE when nothing is stored under KEY_APP_TYPE. Any stored value
			// other than Paid's number leaves IS_FULL_VERSION false.
			AppType atype = (AppType)PlayerPrefsExt.GetInt(CONST.KEY_APP_TYPE, (int)CONST.APP_TYPE);
			IS_FULL_VERSION = false;
			if (atype == AppType.Paid)
			{
				IS_FULL_VERSION = true;
			}
			return atype;
		}
		
		set
		{
			// The flag is set before the value is stored, so IS_FULL_VERSION is correct at once,
			// without a later read of the getter.
			IS_FULL_VERSION = false;
			if (value == AppType.Paid)
			{
				IS_FULL_VERSION = true;
			}
			
			// Stored as the enum's int value, so renumbering AppType changes what previously
			// stored numbers mean.
			PlayerPrefsExt.SetInt(CONST.KEY_APP_TYPE, (int)value);
		}
	}
	//-------------Global Getter-----------//
	public static GameObject ShowTrickList()
	{
		// Picks a prefab by GAME_UI. UIIphone and any unmatched value load the 480 list, and
		// UIIpad loads the 1024 list. UIRetina loads the Xperia list when
		// RRXperiaController.KeypadVisible is true, and the 960 list otherwise.
		GameObject uiObj = null;
		if(GAME_UI == UIType.UIIphone)
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TRICK_LIST_480")) as GameObject;
		}
		else if (GAME_UI == UIType.UIRetina)
		{
			if (RRXperiaController.KeypadVisible)
				uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TRICK_LIST_XPERIA")) as GameObject;
			else
				uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TRICK_LIST_960")) as GameObject;
		}
		else if (GAME_UI == UIType.UIIpad)
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TRICK_LIST_1024")) as GameObject;
		}
		else
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TRICK_LIST_480")) as GameObject;
		}
		
		// Stretches only the x axis by DELTA_RATIO, which is 1 before InitGlobal runs, so the
		// prefab then keeps its authored width. If the prefab is missing from Resources,
		// Instantiate gets null and the method fails instead of returning null.
		uiObj.transform.localScale = new Vector3(DELTA_RATIO, 1, 1);
		// Nothing here keeps a reference, so the caller holds the only handle to the new object.
		return uiObj;
	}
	
	public static GameObject ShowTutorial()
	{
		// Same selection as ShowTrickList without the Xperia case, except that an unmatched
		// GAME_UI loads TUTORIAL_other rather than the 480 prefab.
		GameObject uiObj = null;
		if(GAME_UI == UIType.UIIphone)
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TUTORIAL_480")) as GameObject;
		}
		else if (GAME_UI == UIType.UIRetina)
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TUTORIAL_960")) as GameObject;
		}
		else if (GAME_UI == UIType.UIIpad)
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TUTORIAL_1024")) as GameObject;
		}
		else
		{
			uiObj = GameObject.Instantiate(Resources.Load("Prefabs/UI/TUTORIAL_other")) as GameObject;
		}
		
		// Uses the same x-only DELTA_RATIO stretch as the trick list, so both overlays share one
		// width scale on a given screen.
		uiObj.transform.localScale = new Vector3(DELTA_RATIO, 1, 1);
		return uiObj;
	}
}
