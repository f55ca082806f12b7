/// <summary>
/// Holds the English on-screen text as public static fields: skater names and bios, outfit and shoe
/// names, parallel arrays that pair each board, truck, wheel and location with its unlock hint,
/// per-location goal lists, tips and dialog bodies. Nothing here computes anything; callers read
/// the fields directly. The fields are neither const nor readonly, so any code can reassign them or
/// overwrite an array element, and every later reader sees the change. Line breaks are written into
/// the text with \n, so each string arrives already wrapped.
/// </summary>
public class EN_LANG
{

	/// <summary>
	/// Each skater has a _TITLE field with the short display name and a matching _BIO field. The
	/// three TITLE values at the start of this list are variants of one skater and share one bio
	/// text.
	/// </summary>
	public static string RENRENOR_CURRENT_TITLE = "RENRENOR CURRENT";
		
	/// <summary>
	/// The bio is wrapped into six lines of roughly 19 to 27 characters. Keeping that width and
	/// line count when editing keeps it in step with the other bios.
	/// </summary>
	public static string RENRENOR_CURRENT_BIO = "Born and raised in Edison,\nNew Jersey, RenreNor was the\nfirst East Coast based\nstreet skater to emerge on\nthe scene and became\nan overnight sensation.";
	
	public static string RENRENOR_LONGHAIR_TITLE = "RENRENOR RUGGED";
		
	/// <summary>
	/// This is the same text as the CURRENT bio, character for character, so a wording change must
	/// be copied into all three variant bios.
	/// </summary>
	public static string RENRENOR_LONGHAIR_BIO = "Born and raised in Edison,\nNew Jersey, RenreNor was the\nfirst East Coast based\nstreet skater to emerge on\nthe scene and became\nan overnight sensation.";
	
	public static string RENRENOR_SHORTHAIR_TITLE = "RENRENOR CLASSIC";
		
	/// <summary>
	/// This is the third identical copy of the shared bio.
	/// </summary>
	public static string RENRENOR_SHORTHAIR_BIO = "Born and raised in Edison,\nNew Jersey, RenreNor was the\nfirst East Coast based\nstreet skater to emerge on\nthe scene and became\nan overnight sensation.";
		
	public static string ZOEY_TITLE = "ZOEY";
		
	public static string ZOEY_BIO = "Living on the West Coast,\nZoey is a tattoo artist and\nmusician. She enjoys riding\nthe streets and letting\nher creativity take over\nwhile on her board.";
	
	public static string DARRYL_TITLE = "DARRYL";
		
	public static string DARRYL_BIO = "DJ and beat maker, Darryl\nloves to crank up the bass\nand pop some of the most\ninsane tricks. He is one of\nthe best technical skaters\nout there.";
	
	public static string LUCAS_TITLE = "LUCAS";
		
	public static string LUCAS_BIO = "When Lucas is not at a\npunk rock show, you can\nfind him on his board. He is\nan aggressive skater with\nmore than one trick up his\nsleeves.";
	
	public static string RACHEL_TITLE = "RACHEL";
		
	public static string RACHEL_BIO = "With a thirst for speed\nsince her youth, Rachel\nenjoys extreme sports and\ndanger. She is the only\nfemale skater that was\nable to land a 900.";
	
	public static string TYLER_TITLE = "TYLER";
		
	/// <summary>
	/// The word is hyphenated across the \n so this line stays within the same width as the other
	/// bio lines.
	/// </summary>
	public static string TYLER_BIO = "From cars to skateboards,\nTyler is addicted to every-\nthing that has wheels. He\nloves nothing more than\nthe thrill of going fast\nand being wreckless.";
	
	/// <summary>
	/// Outfit names come in numbered A/B pairs from 1 to 8. They are separate fields rather than an
	/// array, so callers pick them by field name, and a ninth pair would mean two new fields.
	/// </summary>
	public static string OUTFIT_1A_TITLE = "Go Team!";

	public static string OUTFIT_1B_TITLE = "Vallely Elephant";
	
	public static string OUTFIT_2A_TITLE = "Mobs Run Wild";

	public static string OUTFIT_2B_TITLE = "Militia";
	
	public static string OUTFIT_3A_TITLE = "1904 Logo";

	public static string OUTFIT_3B_TITLE = "Whats your Poison";
	
	public static string OUTFIT_4A_TITLE = "Spike";

	public static string OUTFIT_4B_TITLE = "Stolen Secrets BF";
	
	public static string OUTFIT_5A_TITLE = "Prototype T-Shirt";

	public static string OUTFIT_5B_TITLE = "Skull & Sword";
	
	public static string OUTFIT_6A_TITLE = "Winged Ripper";

	public static string OUTFIT_6B_TITLE = "Revolution Mother";
	
	public static string OUTFIT_7A_TITLE = "Rat Bones";

	public static string OUTFIT_7B_TITLE = "Jim Plastic Hoodie";
	
	public static string OUTFIT_8A_TITLE = "Mechanical Rat";

	public static string OUTFIT_8B_TITLE = "Blue Flannel";
	
	/// <summary>
	/// Shoe names follow the same 1 to 8 A/B scheme, but many values repeat across slots. For
	/// example, 1A equals 2B, 1B equals 3A, 2A equals 3B, and 5B, 6A and 6B are identical, so a
	/// shoe title cannot be used to find its slot.
	/// </summary>
	public static string SHOES_1A_TITLE = "Enigma Genesis";
	
	public static string SHOES_1B_TITLE = "Brooklyn Banks";
	
	public static string SHOES_2A_TITLE = "Enigma Fossil";
	
	public static string SHOES_2B_TITLE = "Enigma Genesis";
	
	public static string SHOES_3A_TITLE = "Brooklyn Banks";
	
	public static string SHOES_3B_TITLE = "Enigma Fossil";
	
	public static string SHOES_4A_TITLE = "JIM Canvas";
	
	public static string SHOES_4B_TITLE = "JIM Plastic";
	
	public static string SHOES_5A_TITLE = "Prototype Bruiser";
	
	public static string SHOES_5B_TITLE = "Prototype";
	
	public static string SHOES_6A_TITLE = "Prototype";
	
	public static string SHOES_6B_TITLE = "Prototype";
	
	public static string SHOES_7A_TITLE = "JIM Canvas";
	
	public static string SHOES_7B_TITLE = "JIM Plastic";
	
	public static string SHOES_8A_TITLE = "JIM Tennis";
	
	public static string SHOES_8B_TITLE = "JIM Plastic";

	/// <summary>
	/// BOARD_TITLE and BOARD_HOWTO are parallel arrays of 13 entries, where index i of one
	/// describes the same board as index i of the other. Indices 7 and 12 hold the same name, so
	/// boards must be looked up by index and never by title.
	/// </summary>
	public static string[] BOARD_TITLE = new string[]{"Vallely Bolt","BL Skull & Sword","Graffiti Ripper","Vallely OG Bolt","Future Primitive","Pool Light Ripper","Hot Rod Flames","Vallely Elephant","BL Ripper","Chin Skull","SKULL & DAGGERS","New School Ripper","Vallely Elephant"};
		
	/// <summary>
	/// The first two boards are unlocked by default, and the rest follow location order, two boards
	/// per location, with one board for the last location; indices 2 and 3 both point to the first
	/// location. Each non-default hint starts with \n, so it begins one line lower than the default
	/// text.
	/// </summary>
	public static string[] BOARD_HOWTO = new string[]{"Unlocked by default","Unlocked by default","\nFind this board in the\nCommunity Center location.","\nFind this board in the\nCommunity Center location.","\nFind this board in the\nSunset Road Motel location.","\nFind this board in the\nSunset Road Motel location.","\nFind this board in the\nDowntown Plaza location.","\nFind this board in the\nDowntown Plaza location.","\nFind this board in the\nJunkyard location.","\nFind this board in the\nJunkyard location.","\nFind this board in the\nIndoor Skatepark location.","\nFind this board in the\nIndoor Skatepark location.","\nFind this board in the\nOceanside Vert Ramp location."};
	
	/// <summary>
	/// There are five trucks, matched by index with TRUCK_HOWTO: the default truck, then one truck
	/// for each of the first four locations.
	/// </summary>
	public static string[] TRUCK_TITLE = new string[]{"Raw", "Mean Green", "Black Knight", "Blue Steel", "RenreNor"};
	
	public static string[] TRUCK_HOWTO = new string[]{"Unlocked by default","\nFind those trucks in the\nCommunity Center location.","\nFind those trucks in the\nSunset Road Motel location.","\nFind those trucks in the\nDowntown Plaza location.","\nFind those trucks in the\nJunkyard location."};

	/// <summary>
	/// There are twelve wheels, matched by index with WHEEL_HOWTO. The first three are free, then
	/// come one wheel for each of the next four locations, two for the fifth location and three for
	/// the sixth (indices 9 to 11).
	/// </summary>
	public static string[] WHEEL_TITLE = new string[]{"Oval Dragon","Ripper","BL Skull & Sword","G-Bones","Bombers","BL Ripper","Skull & Sword","Rat Bones II","BL Oval Dragon","BowlRiders","All Terrain","MV Elephant"};
		
	/// <summary>
	/// The line break inside the initializer is only layout; this is still one twelve-entry array
	/// ordered like WHEEL_TITLE.
	/// </summary>
	public static string[] WHEEL_HOWTO = new string[]{"Unlocked by default","Unlocked by default","Unlocked by default","\nFind those wheels in the\nCommunity Center location.","\nFind those wheels in the\nSunset Road Motel location.","\nFind those wheels in the\nDowntown Plaza location.","\nFind those wheels in the\nJunkyard location.","\nFind those wheels in the\nIndoor Skatepark location.",
	"\nFind those wheels in the\nIndoor Skatepark location.","\nFind those wheels in the\nOceanside Vert Ramp location.","\nFind those wheels in the\nOceanside Vert Ramp location.","\nFind those wheels in the\nOceanside Vert Ramp location."};
	
	public static string[] LEVEL_TITLE = new string[]{"Community Center","Sunset Road Motel","Downtown Plaza","Junkyard","Indoor Skatepark","Oceanside Vert Ramp"};

	/// <summary>
	/// The descriptions are wrapped to about the same width as the skater bios. The first runs to
	/// seven lines, and the first and third end with a trailing space after the last word.
	/// </summary>
	public static string[] LEVEL_INFO = new string[]{"This spot was created by\nthe city in the 90'S and has\nbeen neglected recently.\nIt was customized by local\nskaters and features a\nplaza, playground area\nand Olympic pool. ","This legendary motel has\nbeen a hotspot for skaters\nfor decades. The pool dried\nout a few years ago due to\na city water ban and has\nbeen ridden ever since.","This modern urban park\nwas recently built in the\ndowntown district. It\nfeatures different plazas,\nan underground parking\nlot and a small pool area. ","This hazardous location\nis located on a private\nproperty and has many\nwild and insane areas to\nride. Avoid obstacles while\nshredding on those piles\nof junk.","This large indoor skating\nfacility features many\nramps and rails to ride on.\nIt's the perfect place to\npractice your skills on a\nrainy day.","Along the Pacific Coast,\nthis massive super ramp is\npopular for hosting skate\ncompetition. Enjoy the\ngorgeous view while\ncatching some big air."};
	
	/// <summary>
	/// Every goal list has exactly five entries, in the same order as ACHIEVEMENT_INFO: score
	/// target, area to find, special trick, hidden items and combo target. The numbers in the first
	/// and fifth entries exist only in this text; for example, the first location asks for over
	/// 2000 points and a 500-point combo.
	/// </summary>
	public static string[] LEVEL1_TODO = new string[]{"REACH OVER 2000 PTS", "FIND THE OLYMPIC POOL", "GRIND ON THE SWING SET", "FIND ALL HIDDEN ITEMS", "EXECUTE A 500 PTS COMBO"};
	
	public static string[] LEVEL2_TODO = new string[]{"REACH OVER 3000 PTS", "FIND THE WAREHOUSE", "GRIND ON THE POOL SLIDE", "FIND ALL HIDDEN ITEMS", "EXECUTE A 1000 PTS COMBO"};
	
	public static string[] LEVEL3_TODO = new string[]{"REACH OVER 4500 PTS", "FIND THE HIDDEN RAMP", "GRIND ON THE POWER LINE", "FIND ALL HIDDEN ITEMS", "EXECUTE A 1500 PTS COMBO"};
	
	/// <summary>
	/// Targets climb from 2000/500 at the first location to 5000/2000 at the fourth, while the
	/// fifth and sixth drop back to 3000/1000.
	/// </summary>
	public static string[] LEVEL4_TODO = new string[]{"REACH OVER 5000 PTS", "FIND THE WAREHOUSE RAMP", "GRIND ON THE SEMI TRUCK", "FIND ALL HIDDEN ITEMS", "EXECUTE A 2000 PTS COMBO"};
	
	public static string[] LEVEL5_TODO = new string[]{"REACH OVER 3000 PTS", "LAND IN THE DUMPSTER", "JUMP OVER THE MAILBOX", "FIND ALL HIDDEN ITEMS", "EXECUTE A 1000 PTS COMBO"};
	
	public static string[] LEVEL6_TODO = new string[]{"REACH OVER 3000 PTS", "PASS THROUGH THE RAMP", "GRIND OVER A RAMP GAP", "FIND ALL HIDDEN ITEMS", "EXECUTE A 1000 PTS COMBO"};

	/// <summary>
	/// There is one unlock hint per location, indexed like LEVEL_TITLE. Each of the first four
	/// locations opens after 4 of the 5 goals of the one before it, while the last two hints
	/// describe purchases instead.
	/// </summary>
	public static string[] LEVEL_HOWTO = new string[]{"Unlocked by default", "\nComplete 4 of 5 achievements\nfrom the Community Center\nlocation to unlock the\nSunset Road Motel.", "\nComplete 4 of 5 achievements\nfrom the Sunset Road Motel\nlocation to unlock the\nDowntown Plaza.", "\nComplete 4 of 5 achievements\nfrom the Downtown Plaza\nlocation to unlock the\nJunkyard.", "\nPurchase the Indoor Skatepark\nlocation in the Skateshop.\nIt also includes new items\nand achievements to complete.", "\nPurchase the Oceanside Vert Ramp\nlocation in the Skateshop for\nonly $0.99. It also includes new\nitems and achievements to complete."};

	/// <summary>
	/// There are eight tip lines, each upper case, starting with "TIP:" and kept on a single line
	/// with no \n.
	/// </summary>
	public static string[] TIPS_STRING = new string[]{"TIP: TRY TO EXECUTE COMBOS TO MULTIPLY YOUR POINTS", "TIP: ADJUST YOUR CONTROLS IN THE OPTION MENU", "TIP: CHECK OUT THE TRICK LIST TO LEARN NEW MOVES","TIP: CHAIN TRICKS USING GRINDS OR MANUALS FOR COMBOS","TIP: BUY ADDITIONAL EXPERIENCE TO PROGRESS FASTER","TIP: COMPLETE ACHIEVEMENTS TO UNLOCK NEW ITEMS","TIP: SHARE YOUR HIGH SCORES ON FACEBOOK OR TWITTER","TIP: UPGRADE YOUR SKATER TO ACHIEVE HIGHER SCORES"};

	public static string[] ACHIEVEMENT_INFO = new string[]{"Minimum_Score", "Secret_Area","Special_Trick","Find_All_HiddenItems","Minimum_ComboScore"};

	/// <summary>
	/// The short labels for titles, buttons and headers that follow are single-line strings with no
	/// \n, unlike the dialog bodies further down.
	/// </summary>
	public static string RETURN_TEXT = "RETURN";
		
	public static string ERASE_TITLE = "ERASE PROFILE";
		
	public static string RESET_TITLE = "RESET DATA";

	public static string ACHIEVEMENT_TEXT = "ACHIEVEMENTS";
		
	public static string HOWTO_TEXT = "HOW TO UNLOCK";
	
	public static string BUY_EXP_TITLE = "BUY EXPERIENCE";
		
	public static string ITEM_PURCHASE_TITLE = "PURCHASE ITEMS";	

	public static string PURCHASE_TITLE = "PURCHASE";
		
	public static string MM_CONNECTION_TITLE = "CONNECTION TYPE";
		
	public static string MM_SESSION_TITLE = "SESSION SETTINGS";
		
	public static string COMBO_TEXT = "COMBO";
		
	public static string CAREER_TEXT = "CAREER";

	public static string LOCK_TEXT = "LOCKED";

	public static string WARNING_TEXT = "WARNING";
		
	public static string PROFILE_TITLE_TEXT = "SELECT A PROFILE";
		
	public static string PROFILE_DETAIL_TEXT = "PROFILE DETAILS";
		
	public static string HELP_TEXT = "HELP";
		
	public static string SUCCESSFUL_TEXT = "SUCCESSFUL";
		
	public static string FAILED_TEXT = "FAILED";

	public static string CONFIRM_TITLE = "CONFIRM";
		
	public static string LB_TITLE = "LEADERBOARDS";
		
	public static string BEST_COMBO_TEXT = "BEST COMBOS";
		
	public static string TOTAL_CAREER_TEXT = "CAREER TOTAL";
		
	public static string TIPS_TITLE = "TIPS";
		
	public static string TUTORIAL_TITLE = "TUTORIAL";
		
	public static string IMPORTANT_TITLE = "IMPORTANT";
		
	public static string OPTION_TITLE = "OPTIONS";
	
	/// <summary>
	/// Dialog bodies start with \n, so their first line of text sits one line down. They use \n\n
	/// to set a question apart from the statement before it.
	/// </summary>
	public static string ARE_YOU_SURE = "\nYou will lose all game\nprogress.\n\nAre you sure?";

	public static string NOT_VALID_NAME = "\nNot a valid name.\n\nPlease try again!";

	public static string OPTION_CANCEL = "\nReturn and discard changes?";

	public static string CHARACTER_LOCKED = "\nThis character is locked.\n\nPlease change your selection.";

	public static string EMPTY_EXP = "\nYou don't have enough\nexperience points available.\n\nWould you like to buy more?";

	public static string OPEN_URL = "\nLeave the game and\nlaunch browser?";

	public static string TUTORIAL_START = "\nWould you like to complete this\ntutorial to learn the basics?";

	public static string NEW_PROFILE = "\nEnter your name to create a profile.";

	public static string CONNECTING_WAIT = "\nWaiting for connection...\nplease wait";

	public static string EMAIL_WARNING = "\nGo to your device settings to\nconfigure an email account.";

	/// <summary>
	/// This differs from ARE_YOU_SURE only in limiting the loss to the current profile.
	/// </summary>
	public static string RESET_DATA = "\nAll game progress for this\nprofile will be lost.\n\nAre you sure?";
	
	public static string LOCKED_INFO = "\nThis item is locked.\nplease change your selection.";
	
	public static string QUALITY_WARNING = "\nQuality settings are adjusted\nautomatically based on your\ndevice performance.";
	
	public static string FB_POST_DONE = "\nResults successfully\nposted on Facebook.";
	
	public static string TW_POST_DONE = "\nResults successfully\nposted on Twitter.";
	
	public static string EMAIL_SENT = "\nEmail sent successfully!";
	
	public static string FB_POST_FAILED = "\nFacebook post failed!";
	
	public static string TW_POST_FAILED = "\nTwitter post failed!";
	
	public static string UNABLE_TO_CONNECT = "\nUnable to connect.\n\nWould you like to try again?";
	
	public static string UPGRADING_INFO = "\nPlease confirm or cancel\nyour upgrades applied before\ncontinuing";
	
	public static string ONPURCHASE_ITEM = "\nAre you sure you want\nto purchase this item?";

	public static string AUTO_SUBMIT = "\nWould you like to\nsubmit your score?";

	/// <summary>
	/// The 35 EXP reward is written into the text itself; nothing in this class ties it to the
	/// amount actually granted.
	/// </summary>
	public static string SESSION_INFO = "\nSHARE YOUR SCORE BY EMAIL,\nFACEBOOK OR TWITTER TO GET\nA 35 EXP REWARD!";

	public static string TUTORIAL_INFO = "\nWould you like to complete the\ntutorial to learn the basics?";

	public static string MM_TIPS_INFO = "\nHost a multiplayer session\nwith the device with the\nlatest iOS version for\nbetter compatibility";

	public static string IN_APP_ERROR = "\nUnable to process.\nTry again later";

	public static string INVALID_APP = "\nLicensing Failed\nMake sure you are connected\nand launch the game again";

	public static string QUIT_APP = "\nDo you really want\nto quit the game?";

	public static string CONNECTION_ERROR = "\nNetwork connection error\nplease try later";

	public static string INTERNET_PERMISSION = "\nSubmit my scores\nautomatically to the\nleaderboard?";

	/// <summary>
	/// The literal token XXX stands where an amount would go. The string holds no number, so the
	/// figure itself is not part of this text.
	/// </summary>
	public static string EXPERIENCE_POINTS = "\n XXX EXPERIENCE POINTS HAVE \nBEEN ADDED TO YOUR PROFILE";

	public static string UNLIMITED_XP_POINTS = "\nUNLIMITED EXPERIENCE POINTS \nHAVE BEEN ADDED TO \nYOUR PROFILE";

	/// <summary>
	/// The purchase confirmation messages from here to the end are upper case, and like the other
	/// dialog bodies each one begins with \n.
	/// </summary>
	public static string UNLOCKED_INDOOR_SKATEPARK_LOCATION = "\nYOU UNLOCKED THE \nINDOOR SKATEPARK LOCATION";

	public static string UNLOCKED_OCEAN_SIDE_VERT_RAMP_LOCATION = "\nYOU UNLOCKED THE \nOCEAN SIDE VERT RAMP LOCATION";

	public static string UNLOCKED_ALL_REGULAR_LOCATION = "\nYOU UNLOCKED ALL \nREGULAR LOCATIONS";

	public static string LITE_TO_FULL = "\nYOU UPGRADED \nTO THE FULL VERSION";

	public static string IAP_RESTORED = "\nIN APP PURCHASE \nRESTORED SUCCESSFULLY";

}
