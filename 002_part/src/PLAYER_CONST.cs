/*
 * Holds the game's item counts, prices and per-level unlock tables as static fields, and turns
 * them into shop and progress data. UpdateProgression reads the app type and the current player
 * profile and rewrites the per-level tables. It then sums them into the *_TO_UNLOCK totals and
 * PROGRESS_FACTOR, and rebuilds the VISIBLE_* lists of item indices the shop shows.
 * InitCharacterProfile supplies each CharacterProfile's stats and texture names, and the remaining
 * getters map a character, item or level index to its cost or its upper-cased EN_LANG text. All
 * state is static and shared, so each UpdateProgression result holds until the next call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PLAYER_CONST : object {

	//number of items
	public static int TOTAL_CHAR = 8;
	public static int TOTAL_BOARD = 13;
	public static int TOTAL_TRUCK = 5;
	public static int TOTAL_WHEEL = 12;
	public static int TOTAL_ACHI = 20;
	public static int TOTAL_OUTFIT = 16;
	/// <summary>
	/// Number of boards belonging to each of the six levels, in global board order. The entries add
	/// to 13, matching TOTAL_BOARD, and UpdateProgression walks them to give every board its index.
	/// WHEEL_DISTRIBUTION adds to 12 and TRUCK_DISTRIBUTION to 5, matching TOTAL_WHEEL and
	/// TOTAL_TRUCK.
	/// </summary>
	public static readonly int[] BORAD_DISTRIBUTION = new int[]{4,2,2,2,2,1};
	public static readonly int[] WHEEL_DISTRIBUTION = new int[]{4,1,1,1,2,3};
	public static readonly int[] TRUCK_DISTRIBUTION = new int[]{2,1,1,1,0,0};

	//unlockable = number of item unlockable in the level
	//accessible = number of items accessible BEFORE entering the level
	
	//to_unlock = number of items need to unlock amongst category

	public static int BOARD_TO_UNLOCK = 0;
	public static int TRUCK_TO_UNLOCK = 0;
	public static int WHEEL_TO_UNLOCK = 0;
	public static int LEVEL_TO_UNLOCK = 0;
	public static int ACHI_TO_DO = 0;

	public static int TOTAL_AVAILABLE_LEVEL = 1;

	/// <summary>
	/// Set by UpdateProgression to the number of things left to earn: the extra characters and
	/// outfits, plus every item, level and achievement summed over the levels.
	/// </summary>
	public static int PROGRESS_FACTOR = 0; //used to determine progress

	/// <summary>
	/// Per-level counts that UpdateProgression zeroes for levels out of reach. Unlike the
	/// DISTRIBUTION arrays these are not readonly and can be replaced by new arrays, so a reference
	/// kept across calls may go stale.
	/// </summary>
	public static int[] BOARDS_ON_LEVEL = new int[]{2,2,2,2,2,1};
	public static int[] WHEELS_ON_LEVEL = new int[]{1,1,1,1,2,3};
	public static int[] TRUCKS_ON_LEVEL = new int[]{1,1,1,1,0,0};
	public static int[] ACHIS_ON_LEVEL = new int[]{5,5,5,5,5,5};
	public static int[] UNLOCKABLE_LEVEL = new int[]{0,1,1,1,0,0};
	public static int[] AVAILABLE_LEVEL = new int[]{1,1,1,1,0,0};

	//visible on the skate shop
	public static List<int> VISIBLE_BOARD = new List<int> ();
	public static List<int> VISIBLE_WHEEL = new List<int> ();
	public static List<int> VISIBLE_TRUCK = new List<int>();

	public static string PREFAB_PATH = "Prefabs/3D/";
	public static string TEXTURE_PATH = "Textures/";

	public static int DEFAULT_OPPONENT = 0; //Main hero;

	public static int DEFAULT_EXP_PTS = 100;
	public static int EXP_DEDUCTION = 10;

	//character status
	public static float MIN_SPEED = 1.9f;
	public static float MAX_SPEED = 2.4f;
	public static float MIN_OLLIE = 2.8f;
	public static float MAX_OLLIE = 3.4f;
	public static float MIN_BALANCE = 3.2f;
	public static float MAX_BALANCE = 2.0f;
	public static float MIN_SPIN = 0.5f;
	public static float MAX_SPIN = 1.0f;

	//achievement
	public static int MIN_ACHI_SCORE = 60;
	public static int MIN_COMBO_ACHI_SCORE = 60;

	public static float EXP_GAIN_PER = 1.0f;
	public static float FREE_EXP_GAIN_PER = 0.5f;

	public static int EXP_BONUS = 35;

	//pricing
	public static int CHAR_COST_1 = 0;
	/// <summary>
	/// Prices by character index, read by GetCharacterCost; the first three characters cost
	/// nothing.
	/// </summary>
	public static int CHAR_COST_2 = 0;
	public static int CHAR_COST_3 = 0;
	public static int CHAR_COST_4 = 200;
	public static int CHAR_COST_5 = 250;
	public static int CHAR_COST_6 = 300;
	public static int CHAR_COST_7 = 350;
	public static int CHAR_COST_8 = 400;

	/// <summary>
	/// Read by GetOutfitCost. Each character's A outfit (index 0) is free and the B outfit costs
	/// 100.
	/// </summary>
	public static int OUTFIT_1A_COST = 0;
	public static int OUTFIT_1B_COST = 100;
	public static int OUTFIT_2A_COST = 0;
	public static int OUTFIT_2B_COST = 100;
	public static int OUTFIT_3A_COST = 0;
	public static int OUTFIT_3B_COST = 100;
	public static int OUTFIT_4A_COST = 0;
	public static int OUTFIT_4B_COST = 100;
	public static int OUTFIT_5A_COST = 0;
	public static int OUTFIT_5B_COST = 100;
	public static int OUTFIT_6A_COST = 0;
	public static int OUTFIT_6B_COST = 100;
	public static int OUTFIT_7A_COST = 0;
	public static int OUTFIT_7B_COST = 100;
	public static int OUTFIT_8A_COST = 0;
	public static int OUTFIT_8B_COST = 100;
	
	

	public static void UpdateProgression(PlayerProfile currentProfile){
		// Lite build: levels 1 to 3 are cleared in the existing arrays, so their items,
		// achievements and unlocks drop out of every total and visible list. Level 0 keeps its
		// values.
		if(CONST.AppTypeLite == AppType.Lite){
			for(int i = 1; i < 4; i++){
				UNLOCKABLE_LEVEL[i] = 0;
				BOARDS_ON_LEVEL[i] = 0;
				WHEELS_ON_LEVEL[i] = 0;
				TRUCKS_ON_LEVEL[i] = 0;
				ACHIS_ON_LEVEL[i] = 0;
				AVAILABLE_LEVEL[i] = 0;
			}
		}
		else{
			// The full build replaces the five count arrays with fresh defaults, which undoes any
			// earlier Lite clearing. AVAILABLE_LEVEL is kept, and only its entries 1 to 3 are set
			// back to 1.
			BOARDS_ON_LEVEL = new int[]{2,2,2,2,2,1};
			WHEELS_ON_LEVEL = new int[]{1,1,1,1,2,3};
			TRUCKS_ON_LEVEL = new int[]{1,1,1,1,0,0};
			ACHIS_ON_LEVEL = new int[]{5,5,5,5,5,5};
			UNLOCKABLE_LEVEL = new int[]{0,1,1,1,0,0};
			for(int i = 1; i < 4; i++){
				AVAILABLE_LEVEL[i] = 1;
			}
		}
		
		// Levels 4 and 5 count only once the player has unlocked them. This runs after the arrays
		// above are rebuilt, so the rebuild cannot overwrite it. Trucks on these levels stay 0
		// either way.
		if(currentProfile.IsLevelLocked(4)){
			BOARDS_ON_LEVEL[4] = 0;
			WHEELS_ON_LEVEL[4] = 0;
			TRUCKS_ON_LEVEL[4] =0;
			ACHIS_ON_LEVEL[4] = 0;
			AVAILABLE_LEVEL[4] = 0;
		}
		else{
			BOARDS_ON_LEVEL[4] = 2;
			WHEELS_ON_LEVEL[4] = 2;
			TRUCKS_ON_LEVEL[4] =0;
			ACHIS_ON_LEVEL[4] = 5;
			AVAILABLE_LEVEL[4] = 1;
		}
		
		if(currentProfile.IsLevelLocked(5)){
			BOARDS_ON_LEVEL[5] = 0;
			WHEELS_ON_LEVEL[5] = 0;
			TRUCKS_ON_LEVEL[5] =0;
			ACHIS_ON_LEVEL[5] = 0;
			AVAILABLE_LEVEL[5] = 0;
		}
		else{
			BOARDS_ON_LEVEL[5] = 1;
			WHEELS_ON_LEVEL[5] = 3;
			TRUCKS_ON_LEVEL[5] =0;
			ACHIS_ON_LEVEL[5] = 5;
			AVAILABLE_LEVEL[5] = 1;
		}

		// The totals are summed with += below, and the method can run more than once, so they must
		// be reset first.
		BOARD_TO_UNLOCK = 0;
		TRUCK_TO_UNLOCK = 0;
		WHEEL_TO_UNLOCK = 0;
		LEVEL_TO_UNLOCK = 0;
		ACHI_TO_DO = 0;

		// Starts with the extra characters and outfits: 8 - 3 + (16 - 8) = 13 with the values
		// above.
		PROGRESS_FACTOR = TOTAL_CHAR-3 + (TOTAL_OUTFIT-8);

		// Running global indices. They advance by each level's distribution count whether or not
		// that level is visible, so a visible item keeps the index it has in the full game.
		int boardAppIndex = 0;
		int wheelAppIndex = 0;
		int truckAppIndex = 0;

		VISIBLE_BOARD.Clear();
		VISIBLE_WHEEL.Clear();
		VISIBLE_TRUCK.Clear();

		// Walks CONST.TOTAL_LEVEL levels. The per-level arrays have six entries, so that constant
		// must not exceed 6.
		for (int idx = 0;idx < CONST.TOTAL_LEVEL;idx++){
			BOARD_TO_UNLOCK += BOARDS_ON_LEVEL[idx];
			TRUCK_TO_UNLOCK += TRUCKS_ON_LEVEL[idx];
			WHEEL_TO_UNLOCK += WHEELS_ON_LEVEL[idx];
			LEVEL_TO_UNLOCK += UNLOCKABLE_LEVEL[idx];
			ACHI_TO_DO += ACHIS_ON_LEVEL[idx];



			// Example: in Lite with levels 4 and 5 locked, only level 0 contributes, so
			// VISIBLE_BOARD is 0, 1, 2, 3. With level 4 unlocked it also gets 10 and 11, because
			// levels 1 to 3 use up indices 4 to 9.
			for (int idx2 = 0; idx2 < BORAD_DISTRIBUTION[idx]; idx2++){
				if(BOARDS_ON_LEVEL[idx] != 0){
					VISIBLE_BOARD.Add(boardAppIndex);
					Debug.Log ("Index " + idx + " board Index: " + boardAppIndex);
				}
				boardAppIndex++;
			}

			// The same walk for wheels: level 0 owns indices 0 to 3, levels 1 to 3 one each (4, 5,
			// 6), level 4 owns 7 and 8, and level 5 owns 9 to 11.
			for (int idx2 = 0; idx2 < WHEEL_DISTRIBUTION[idx]; idx2++){
				if(WHEELS_ON_LEVEL[idx] != 0){
					VISIBLE_WHEEL.Add(wheelAppIndex);
				}			
				wheelAppIndex++;
			}

			for (int idx2 = 0; idx2 < TRUCK_DISTRIBUTION[idx]; idx2++){
				if(TRUCKS_ON_LEVEL[idx] != 0){
					VISIBLE_TRUCK.Add(truckAppIndex);
				}	
				truckAppIndex++;
			}
		}

		// Worked case for the full build over six levels with both late levels unlocked: boards
		// 11, trucks 4, wheels 9, levels 3 and achievements 30. That gives PROGRESS_FACTOR = 13 +
		// 57 = 70.
		PROGRESS_FACTOR += BOARD_TO_UNLOCK + TRUCK_TO_UNLOCK + WHEEL_TO_UNLOCK + LEVEL_TO_UNLOCK + ACHI_TO_DO;
		Debug.Log ("PROGRESS_FACTOR -> " + PROGRESS_FACTOR + " BOARD_TO_UNLOCK-> " + BOARD_TO_UNLOCK + " TRUCK_TO_UNLOCK ->" + TRUCK_TO_UNLOCK
		           + " WHEEL_TO_UNLOCK -> " + WHEEL_TO_UNLOCK + " LEVEL_TO_UNLOCK -> " + LEVEL_TO_UNLOCK + " ACHI_TO_DO->" + ACHI_TO_DO );
	}

	/// <summary>
	/// Profile n (0 to 7) gets outfit textures OUTFIT_ plus n+1 with A or B, and the matching
	/// SHOES_ pair. Each texture array is sized from the MAX_OUTFIT or MAX_SHOE value set just
	/// before it, so that assignment must come first. Any other id returns without changing the
	/// profile.
	/// </summary>
	public static void InitCharacterProfile(int profileId, CharacterProfile profile){
		if (profileId == 0) {
			profile.PREFAB_NAME = "mikevshorthair";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 35;
			profile.SPIN = 20;
			profile.BALANCE = 25;
			profile.OLLIE = 35;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_1A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_1B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_1A";
			profile.SHOES_TEXTURE [1] = "SHOES_1B";

			return;
		}
		if (profileId == 1) {
			profile.PREFAB_NAME = "mikevcurrent";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;

			profile.SPEED = 35;
			profile.SPIN = 20;
			profile.BALANCE = 25;
			profile.OLLIE = 35;

			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_2A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_2B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_2A";
			profile.SHOES_TEXTURE [1] = "SHOES_2B";
			return;
		}
		if (profileId == 2) {
			profile.PREFAB_NAME = "mikevlonghair";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;

			profile.SPEED = 35;
			profile.SPIN = 20;
			profile.BALANCE = 25;
			profile.OLLIE = 35;

			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_3A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_3B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_3A";
			profile.SHOES_TEXTURE [1] = "SHOES_3B";
			return;
		}
		if (profileId == 3) {
			profile.PREFAB_NAME = "zoey";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 25;
			profile.SPIN = 35;
			profile.BALANCE = 20;
			profile.OLLIE = 40;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_4A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_4B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_4A";
			profile.SHOES_TEXTURE [1] = "SHOES_4B";
			return;
		}
		if (profileId == 4) {
			profile.PREFAB_NAME = "darryl";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 25;
			profile.SPIN = 40;
			profile.BALANCE = 35;
			profile.OLLIE = 25;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_5A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_5B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_5A";
			profile.SHOES_TEXTURE [1] = "SHOES_5B";
			return;
		}
		if (profileId == 5) {
			profile.PREFAB_NAME = "lucas";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 40;
			profile.SPIN = 30;
			profile.BALANCE = 20;
			profile.OLLIE = 40;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_6A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_6B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_6A";
			profile.SHOES_TEXTURE [1] = "SHOES_6B";
			return;
		}
		if (profileId == 6) {
			profile.PREFAB_NAME = "rachel";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 35;
			profile.SPIN = 45;
			profile.BALANCE = 25;
			profile.OLLIE = 35;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_7A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_7B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_7A";
			profile.SHOES_TEXTURE [1] = "SHOES_7B";

			return;
		}
		if (profileId == 7) {
			profile.PREFAB_NAME = "tyler";
			profile.MAX_OUTFIT = 2;
			profile.MAX_SHOE = 2;
			profile.SPEED = 40;
			profile.SPIN = 40;
			profile.BALANCE = 30;
			profile.OLLIE = 40;
			profile.OUT_FIT_TEXTURE = new string[profile.MAX_OUTFIT];
			profile.OUT_FIT_TEXTURE [0] = "OUTFIT_8A";
			profile.OUT_FIT_TEXTURE [1] = "OUTFIT_8B";

			profile.SHOES_TEXTURE = new string[profile.MAX_SHOE];
			profile.SHOES_TEXTURE [0] = "SHOES_8A";
			profile.SHOES_TEXTURE [1] = "SHOES_8B";
			return;
		}
	}


	//TITLE GETTER
	public static string GetBoardTitle(int index){
		// Each title getter indexes an EN_LANG array directly and upper-cases the entry, so the
		// index must lie within that array.
		return EN_LANG.BOARD_TITLE[index].ToUpper();
	}
	
	public static string GetTruckTitle(int index){
		return EN_LANG.TRUCK_TITLE [index].ToUpper();
	}
	
	public static string GetWheelTitle(int index){
		return EN_LANG.WHEEL_TITLE [index].ToUpper();
	}
	public static string GetTrackHowTo(int index){
		return EN_LANG.LEVEL_HOWTO[index].ToUpper();
	}
	public static string GetTrackTitle(int index){
		return EN_LANG.LEVEL_TITLE[index].ToUpper();
	}
	public static string GetTrackInfo(int index){
		return EN_LANG.LEVEL_INFO [index].ToUpper();
	}
	/// <summary>
	/// Indices 0 to 4 pick their own list. Any other value, negatives included, returns the sixth
	/// level's list. The EN_LANG array itself is returned, so changes made by the caller reach the
	/// shared data.
	/// </summary>
	public static string[] GetLevelTodo(int index){
		if (index == 0) {
			return EN_LANG.LEVEL1_TODO;
		}
		else if (index == 1) {
			return EN_LANG.LEVEL2_TODO;
		}
		else if (index == 2) {
			return EN_LANG.LEVEL3_TODO;
		}
		else if (index == 3) {
			return EN_LANG.LEVEL4_TODO;
		}
		else if (index == 4) {
			return EN_LANG.LEVEL5_TODO;
		}
		else {
			return EN_LANG.LEVEL6_TODO;
		}

	}
	
	/// <summary>
	/// Any index other than 0 to 6 returns CHAR_COST_8. With the values above, characters 0 to 2
	/// return 0 and characters 3 to 7 return 200 to 400 in steps of 50.
	/// </summary>
	public static int GetCharacterCost(int charaIndex){
		if (charaIndex == 0) {
			return CHAR_COST_1;
		} else if (charaIndex == 1) {
			return CHAR_COST_2;
		} else if (charaIndex == 2) {
			return CHAR_COST_3;
		} else if (charaIndex == 3) {
			return CHAR_COST_4;
		} else if (charaIndex == 4) {
			return CHAR_COST_5;
		} else if (charaIndex == 5) {
			return CHAR_COST_6;
		} else if (charaIndex == 6) {
			return  CHAR_COST_7;
		} else {
			return CHAR_COST_8;
		}
	}
	
	/// <summary>
	/// Same fallback as GetCharacterCost: an out-of-range index gives the last character's title,
	/// upper-cased.
	/// </summary>
	public static string GetCharacterTitle(int charaIndex){
		if (charaIndex == 0) {
			return EN_LANG.RENRENOR_SHORTHAIR_TITLE.ToUpper();
		} else if (charaIndex == 1) {
			return EN_LANG.RENRENOR_CURRENT_TITLE.ToUpper();
		} else if (charaIndex == 2) {
			return EN_LANG.RENRENOR_LONGHAIR_TITLE.ToUpper();
		} else if (charaIndex == 3) {
			return EN_LANG.ZOEY_TITLE.ToUpper();
		} else if (charaIndex == 4) {
			return EN_LANG.DARRYL_TITLE.ToUpper();
		} else if (charaIndex == 5) {
			return EN_LANG.LUCAS_TITLE.ToUpper();
		} else if (charaIndex == 6) {
			return EN_LANG.RACHEL_TITLE.ToUpper();
		} else {
			return EN_LANG.TYLER_TITLE.ToUpper();
		}
	}
	
	/// <summary>
	/// Bios use the same fallback: any index other than 0 to 6 returns the last character's bio.
	/// </summary>
	public static string GetCharacterBio(int charaIndex){
		if (charaIndex == 0) {
			return EN_LANG.RENRENOR_SHORTHAIR_BIO.ToUpper();
		} else if (charaIndex == 1) {
			return EN_LANG.RENRENOR_CURRENT_BIO.ToUpper();
		} else if (charaIndex == 2) {
			return EN_LANG.RENRENOR_LONGHAIR_BIO.ToUpper();
		} else if (charaIndex == 3) {
			return EN_LANG.ZOEY_BIO.ToUpper();
		} else if (charaIndex == 4) {
			return EN_LANG.DARRYL_BIO.ToUpper();
		} else if (charaIndex == 5) {
			return EN_LANG.LUCAS_BIO.ToUpper();
		} else if (charaIndex == 6) {
			return EN_LANG.RACHEL_BIO.ToUpper();
		} else {
			return EN_LANG.TYLER_BIO.ToUpper();
		}
	}
	
	/// <summary>
	/// outfitIndex 0 picks the A cost and every other value the B cost. A charaIndex outside 0 to 6
	/// falls to the last character. Example: GetOutfitCost(3, 1) returns OUTFIT_4B_COST, which is
	/// 100.
	/// </summary>
	public static int GetOutfitCost(int charaIndex,int outfitIndex){
		//MIKE
		if (charaIndex == 0) {
			if (outfitIndex == 0) {
				return OUTFIT_1A_COST;
			}
			else{
				return OUTFIT_1B_COST;
			}
		}
		//MIKE CURRENT
		else if (charaIndex == 1) {
			if (outfitIndex == 0) {
				return OUTFIT_2A_COST;
			}
			else{
				return OUTFIT_2B_COST;
			}
		}
		//MIKE LONGHAIR
		else if (charaIndex == 2) {
			if (outfitIndex == 0) {
				return OUTFIT_3A_COST;
			}
			else{
				return OUTFIT_3B_COST;
			}
		}
		//ZOEY
		else if (charaIndex == 3) {
			if (outfitIndex == 0) {
				return OUTFIT_4A_COST;
			}
			else{
				return OUTFIT_4B_COST;
			}
		}
		//DARRYL
		else if (charaIndex == 4) {
			if (outfitIndex == 0) {
				return OUTFIT_5A_COST;
			}
			else {
				return OUTFIT_5B_COST;
			}
		}
		//LUCAS
		else if (charaIndex == 5) {
			if (outfitIndex == 0) {
				return OUTFIT_6A_COST;
			}
			else{
				return OUTFIT_6B_COST;
			}
		}
		//RACHEL
		else if (charaIndex == 6) {
			if (outfitIndex == 0) {
				return OUTFIT_7A_COST;
			}
			else{
				return OUTFIT_7B_COST;
			}
		}
		//TYLER
		else {
			if (outfitIndex == 0) {
				return OUTFIT_8A_COST;
			}
			else {
				return OUTFIT_8B_COST;
			}
		}
	}


	/// <summary>
	/// Uses the same character and A/B fallback as GetOutfitCost and returns the EN_LANG title
	/// upper-cased.
	/// </summary>
	public static string GetOutfitTitle(int charaIndex,int outfitIndex){
		//MIKE
		if (charaIndex == 0) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_1A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_1B_TITLE.ToUpper();
			}
		}
		//MIKE CURRENT
		else if (charaIndex == 1) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_2A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_2B_TITLE.ToUpper();
			}
		}
		//MIKE LONGHAIR
		else if (charaIndex == 2) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_3A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_3B_TITLE.ToUpper();
			}
		}
		//ZOEY
		else if (charaIndex == 3) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_4A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_4B_TITLE.ToUpper();
			}
		}
		//DARRYL
		else if (charaIndex == 4) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_5A_TITLE.ToUpper();
			}
			else {
				return EN_LANG.OUTFIT_5B_TITLE.ToUpper();
			}
		}
		//LUCAS
		else if (charaIndex == 5) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_6A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_6B_TITLE.ToUpper();
			}
		}
		//RACHEL
		else if (charaIndex == 6) {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_7A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.OUTFIT_7B_TITLE.ToUpper();
			}
		}
		//TYLER
		else {
			if (outfitIndex == 0) {
				return EN_LANG.OUTFIT_8A_TITLE.ToUpper();
			}
			else {
				return EN_LANG.OUTFIT_8B_TITLE.ToUpper();
			}
		}
	}

		/// <summary>
		/// Shoe titles follow the same fallback: shoeIndex 0 gives the A pair and any other value
		/// the B pair.
		/// </summary>
		public static string GetShoeTitle(int charaIndex,int shoeIndex){
		//MIKE
		if (charaIndex == 0) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_1A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_1B_TITLE.ToUpper();
			}
		}
		//MIKE CURRENT
		else if (charaIndex == 1) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_2A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_2B_TITLE.ToUpper();
			}
		}
		//MIKE LONGHAIR
		else if (charaIndex == 2) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_3A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_3B_TITLE.ToUpper();
			}
		}
		//ZOEY
		else if (charaIndex == 3) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_4A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_4B_TITLE.ToUpper();
			}
		}
		//DARRYL
		else if (charaIndex == 4) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_5A_TITLE.ToUpper();
			}
			else {
				return EN_LANG.SHOES_5B_TITLE.ToUpper();
			}
		}
		//LUCAS
		else if (charaIndex == 5) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_6A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_6B_TITLE.ToUpper();
			}
		}
		//RACHEL
		else if (charaIndex == 6) {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_7A_TITLE.ToUpper();
			}
			else{
				return EN_LANG.SHOES_7B_TITLE.ToUpper();
			}
		}
		//TYLER
		else {
			if (shoeIndex == 0) {
				return EN_LANG.SHOES_8A_TITLE.ToUpper();
			}
			else {
				return EN_LANG.SHOES_8B_TITLE.ToUpper();
			}
		}
	}
	
}
