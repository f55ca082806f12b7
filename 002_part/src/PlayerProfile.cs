/*
 * Persists one player slot's save data in PlayerPrefs, with the slot's profile index added to
 * nearly every key so several slots share one store. Most properties read or write PlayerPrefs on
 * every access. Only CONFIG holds a cached snapshot, filled by LoadProfileDataProperty, and the
 * stat properties read from it. Unlock state for characters, gear and levels is handled by
 * UnlockController, with each item addressed as an offset from the first UnlockKey of its range.
 * Progress adds those counts to the achievement count. Points are saved next to an MD5 checksum
 * and read back as zero when the two disagree, and the selection setters tag a Localytics event
 * before saving.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerProfile
{
    /// <summary>
    /// Slot number appended to nearly every PlayerPrefs key; it is set once in the constructor and
    /// exposed read-only through ProfileIndex.
    /// </summary>
    private int profileIndex;
	
	/// <summary>
	/// Cached gear and upgrade values read by LoadProfileDataProperty. The upgrade methods write
	/// only to PlayerPrefs, so the stat properties see a change only after LoadProfileDataProperty
	/// runs again.
	/// </summary>
	public ProfileData CONFIG;
    /// <summary>
    /// Held only in memory and starts at 100 for each new instance; unlike the rest of the profile
    /// it is never written to PlayerPrefs.
    /// </summary>
    private int health = 100;

    /// <summary>
    /// Mixed into both point checksums together with the value and the profile index.
    /// </summary>
    private string ptsSecretKey = "PTS_SECRET_PLACEHOLDER";


    public PlayerProfile(int index, string name)
    {
        // The index must be stored before Name is assigned, because the Name setter builds its key
        // from profileIndex. CONFIG must exist before LoadProfileDataProperty fills it.
        this.profileIndex = index;
        this.Name = name;
        CONFIG = new ProfileData();
        LoadProfileDataProperty();

        // When the cheat constant is 1, every unlock and all five achievements of every level are
        // granted to this slot each time an instance is built.
        if (CONST.CHEAT_VALUE == 1)
        {
            UnlockController.GetInstance().UnlockAll(profileIndex);
            UnlockAllAchievement();
        }
    }

    #region profile game data

    public CharacterProfile RefProfile
    {
        get
        {
            // Looks up the static character data for the stored character id; every stat
            // percentage below is built on this lookup.
            return CharacterProfile.ALL_PROFILES[CharacterProfileID];
        }
    }

    public int Health { 
        get
        {
            return health;
        }
        // Only lowers the value: with health at 60, assigning 40 stores 40, while assigning 80 is
        // ignored.
        set
        {
            //kita gak bisa nambahin health
            if (value < health)
                health = value; 
        }
    }

    public string Name
    {
        get
        {
            // The stored name is returned in upper case, so a name saved as sk8r reads back as
            // SK8R; the setter keeps the casing it was given.
            return PlayerPrefs.GetString(CONST.KEY_PLAYER_PROFILE + profileIndex.ToString(), null).ToUpper();
        }
        set
        {
                PlayerPrefs.SetString(CONST.KEY_PLAYER_PROFILE + profileIndex.ToString(), value);
        }
    }

    public int Progress
    {
        get
        {
            // Adds seven counts: achievements on available levels, unlocked levels, and the
            // character, outfit, board, truck and wheel totals, each already reduced by its
            // starting items or capped by its own limit.
            float totalSum = GetTotalAchievement() + 
                TotalUnlockedLevel() + TotalUnlockedCharacter() 
                + TotalUnlockedOutfit()  + TotalUnlockedBoard()  
                + TotalUnlockedTruck()  + TotalUnlockedWheel();

            float result = totalSum / PLAYER_CONST.PROGRESS_FACTOR;
            RRDebug.Log("Progress Factor: " + PLAYER_CONST.PROGRESS_FACTOR + " Total Sum: " + totalSum + " Total Progress: " + result);

        // Turns the ratio into a whole percentage. A sum of 30 with a factor of 60 gives 0.5,
        // which rounds to 50. Sums above the factor are held at 100, the value CanShowCongrats
        // waits for.
        return Mathf.Clamp(Mathf.RoundToInt(result *100), 0, 100);

        }
    }

    public int CareerPTS {
        set {

            // The checksum covers the key, the value and the profile index, so a value copied to
            // another slot or edited without its hash no longer matches.
            string checksumData = string.Format( "{0}{1}{2}" , ptsSecretKey, value, profileIndex );
            string md5 = Encription.Md5Sum(checksumData);

            PlayerPrefs.SetString ("HK_CAREER_PTS_STUFF" + ProfileIndex, md5);
            PlayerPrefs.SetInt (CONST.KEY_PLAYER_CAREER_POINT + ProfileIndex, value);
        }

        get {

            string hashString = PlayerPrefs.GetString ("HK_CAREER_PTS_STUFF" + ProfileIndex);
            int careerPTS_value = PlayerPrefs.GetInt (CONST.KEY_PLAYER_CAREER_POINT + ProfileIndex, 0);

            string checksumData = string.Format ("{0}{1}{2}", ptsSecretKey, careerPTS_value, profileIndex);
            string md5 = Encription.Md5Sum (checksumData);

            // A missing or mismatching checksum makes this getter log and return 0 instead of the
            // stored number.
            if (hashString != md5) {
                // cheating

                RRDebug.Log ("Career PTS Cheat!");
                CareerPTS = 0;
                careerPTS_value = 0;

            }

            return careerPTS_value;
        }
    }

    public int ExpPoint
    {
        set
        {

			// When the unlimited flag in PlayerPrefs equals CONST.UNLIMITED_PTS_KEY, that same
			// constant is added to every value saved, before clamping.
			if (PlayerPrefs.GetInt (CONST.KEY_UNLIMITED_PTS, 0) == CONST.UNLIMITED_PTS_KEY) {
				value += CONST.UNLIMITED_PTS_KEY;
			}

            // Stored points stay within 0..999999: -20 is saved as 0 and 1200000 as 999999. The
            // checksum is built from the clamped number, so later reads still match.
            int limitedValue = Mathf.Clamp(value, 0, 999999);


            string checksumData = string.Format( "{0}{1}{2}" , ptsSecretKey, limitedValue, profileIndex );
            string md5 = Encription.Md5Sum( checksumData );

            PlayerPrefs.SetString ("HK_PTS_STUFF" + ProfileIndex, md5);
            PlayerPrefs.SetInt (CONST.KEY_PLAYER_EXP_POINT + ProfileIndex, limitedValue);
        }
        get
        {
            string hashString = PlayerPrefs.GetString ("HK_PTS_STUFF" + ProfileIndex);
            int ptsValue = PlayerPrefs.GetInt (CONST.KEY_PLAYER_EXP_POINT + ProfileIndex, 0);

            string checksumData = string.Format( "{0}{1}{2}" , ptsSecretKey, ptsValue, profileIndex );
            string md5 = Encription.Md5Sum( checksumData );

            // On a mismatch the points are reset through the setter, which also rewrites the
            // checksum, and this read returns 0.
            if (hashString != md5) {
                // cheating

                RRDebug.Log("Exp PTS Cheat!");
                ExpPoint = 0;
                ptsValue = 0;

            }

            return ptsValue;
        }
    }
    #endregion

    #region Character

    public int CharacterProfileID
    {
        get
        {
            // Reads 0 for a slot that never chose a character.
            return PlayerPrefs.GetInt(CONST.KEY_PLAYER_CHAR_ID + ProfileIndex, 0); 
        }
        set
        {
            // The analytics event naming the character is tagged before the id is saved. CONFIG is
            // not reloaded here, so the stat add-ons stay those of the previously loaded character
            // until LoadProfileDataProperty is called.
            Dictionary<string, string> characterSelect = new Dictionary<string, string>();
            characterSelect.Add("CharacterName", PLAYER_CONST.GetCharacterTitle(value));
            LocalyticsAndroid.tagEventWithAttributes("CharacterSelect", characterSelect);

                PlayerPrefs.SetInt(CONST.KEY_PLAYER_CHAR_ID + ProfileIndex, value); 

        }
    }


    public float SpeedPercentage
    {
        get
        {
            // Base stat of the selected character plus the cached speed add-on from CONFIG; Speed
            // maps this percentage into its range.
            return RefProfile.SPEED + CONFIG.speedPercent;
        }
    }
    public float Speed
    {
        get {
            // Maps the percentage linearly between MIN_SPEED and MAX_SPEED. With MIN 2, MAX 10 and
            // 50 percent, the result is 50 * 8 / 100 + 2 = 6. The sum is not clamped, so a
            // percentage above 100 goes past MAX_SPEED.
            return (SpeedPercentage ) * (PLAYER_CONST.MAX_SPEED - PLAYER_CONST.MIN_SPEED) / 100 + PLAYER_CONST.MIN_SPEED;
        }
    }

    public float OlliePercentage
    {
        get
        {
            return RefProfile.OLLIE + CONFIG.olliePercent;

        }
    }
    public float Ollie
    {
        get {
            // Same linear mapping as Speed, between MIN_OLLIE and MAX_OLLIE; 0 percent gives
            // exactly MIN_OLLIE.
            return (OlliePercentage ) * (PLAYER_CONST.MAX_OLLIE - PLAYER_CONST.MIN_OLLIE) / 100 + PLAYER_CONST.MIN_OLLIE;
        }
    }

    public float BalancePercentage
    {
        get
        {
            return RefProfile.BALANCE + CONFIG.balancePercent;

        }
    }
    public float Balance
    {
        get {
            // Same linear mapping between MIN_BALANCE and MAX_BALANCE; 100 percent gives exactly
            // MAX_BALANCE.
            return (BalancePercentage ) * (PLAYER_CONST.MAX_BALANCE - PLAYER_CONST.MIN_BALANCE) / 100 + PLAYER_CONST.MIN_BALANCE;
        }
    }

    public float SpinPercentage
    {
        get
        {
            return RefProfile.SPIN + CONFIG.spinPercent;

        }
    }
    public float Spin
    {
        get {
            // Same mapping between MIN_SPIN and MAX_SPIN, so the four stats differ only in their
            // limits and in which add-on CONFIG supplies.
            return (SpinPercentage ) * (PLAYER_CONST.MAX_SPIN - PLAYER_CONST.MIN_SPIN) / 100 + PLAYER_CONST.MIN_SPIN;
        }
    }

    //This only return Character Model
    public GameObject GetProfileCharacter(bool diffFast)
    {
        // Gear is read fresh from PlayerPrefs, with outfit and shoe taken for the currently
        // selected character. The level index is turned into a path by CONST.GetCharLMPath.
        return RefProfile.GetCharacterModel(GetOutFitByCharacter(CharacterProfileID), BoardIndex, TruckIndex, WheelIndex, GetShoeByCharacter(CharacterProfileID), StanceState, CONST.GetCharLMPath(LevelIndex), diffFast);
    }


    public string GetLMPlayerData()
    {
        // Joins name, character id, outfit, board, truck, wheel, shoe and level index with commas
        // in that fixed order, for example SK8R,2,1,0,3,1,0,4. A reader must split the fields in
        // the same order.
        string linkmeetPlayerData = 
            Name + ","
                + CharacterProfileID.ToString() + "," 
                + GetOutFitByCharacter(CharacterProfileID).ToString() + "," 
                + BoardIndex.ToString() + "," 
                + TruckIndex.ToString() + "," 
                + WheelIndex.ToString() + "," 
                + GetShoeByCharacter(CharacterProfileID).ToString() + "," 
                + LevelIndex.ToString();

        return linkmeetPlayerData;
    }

    


    public bool IsCharacterLocked(int index)
    {
        // Character keys are contiguous from UnlockKey.P1_RenreNorShortHair, so index 2 checks P1_RenreNorShortHair + 2.
        UnlockKey key =((UnlockKey)(UnlockKey.P1_RenreNorShortHair + index));
        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }

    public void UnlockCharacter(int index)
    {
        UnlockKey key =((UnlockKey)(UnlockKey.P1_RenreNorShortHair + index));
        UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
    }
    
    public int TotalUnlockedCharacter()
    {
        int total = 0;
        for(int i = 0; i < PLAYER_CONST.TOTAL_CHAR; i++)
        {
            total += IsCharacterLocked(i)? 0:1;
        }

        // Subtracts three from the unlocked count, so five unlocked characters give 2.
        // TOTAL_PROFILE_CHAR_OUTFIT subtracts the same three.
        return total - 3;
    }
    #endregion

    #region Board
    public bool IsBoardLocked(int index)
    {
        // Boards occupy a contiguous UnlockKey range starting at Board1,
        // so index 0 is that key itself.
        UnlockKey key = ((UnlockKey)(UnlockKey.Board1 + index));
        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }

    /// <summary>
    /// Takes the UnlockKey directly rather than an index, unlike UnlockCharacter.
    /// </summary>
    public void UnlockBoard(UnlockKey key)
    {
        UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
    }

    public int TotalUnlockedBoard()
    {
        int total = 0;
        for(int i = 0; i < PLAYER_CONST.TOTAL_BOARD; i++)
        {
            total += IsBoardLocked(i)? 0:1;
        }
		
		// Drops two from the count and caps the result at BOARD_TO_UNLOCK. Two or fewer unlocked
		// boards give 0, and seven unlocked with a cap of 4 give 4.
		return Mathf.Clamp(total -2, 0, PLAYER_CONST.BOARD_TO_UNLOCK);

    }
    #endregion

    #region Truck
    public bool IsTruckLocked(int index)
    {
        // Trucks are offsets from Trucks1.
        UnlockKey key = ((UnlockKey)(UnlockKey.Trucks1 + index));
        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }


    public void UnlockTruck(UnlockKey key)
    {
        UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
    }

    public int TotalUnlockedTruck()
    {
        int total = 0;
        for(int i = 0; i < PLAYER_CONST.TOTAL_TRUCK; i++)
        {
            total += IsTruckLocked(i)? 0:1;
        }

		// Removes one from the count and keeps the result within 0..TRUCK_TO_UNLOCK, so four
		// unlocked trucks give 3 if the cap allows it.
		return Mathf.Clamp(total -1, 0, PLAYER_CONST.TRUCK_TO_UNLOCK);
    }
    #endregion

    #region Wheel
    public bool IsWheelLocked(int index)
    {
        // Wheels are offsets from Wheels1.
        UnlockKey key = ((UnlockKey)(UnlockKey.Wheels1 + index));
        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }


    public void UnlockWheel(UnlockKey key)
    {
        UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
    }

    public int TotalUnlockedWheel()
    {
        int total = 0;
        for(int i = 0; i < PLAYER_CONST.TOTAL_WHEEL; i++)
        {
            total += IsWheelLocked(i)? 0:1;
        }

		// Removes three and caps the result at WHEEL_TO_UNLOCK, so three or fewer unlocked wheels
		// count as 0.
		return Mathf.Clamp(total-3, 0, PLAYER_CONST.WHEEL_TO_UNLOCK);
    }

    #endregion

    #region Outfit(LM)
    public bool IsOutfitLocked(int characterIndex, int outFitIndex)
    {
        // Outfit keys are laid out in rows of eight characters per outfit index. Character 3 with
        // outfit 1 is Outfit1A + 11, and character 3 with outfit 0 is Outfit1A + 3.
        int temp = characterIndex + 8 * outFitIndex;
        UnlockKey key = ((UnlockKey)(UnlockKey.Outfit1A + temp));
        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }

    public void UnlockOutfit(int characterIndex, int outFitIndex)
    {
        // Uses the same offset formula as IsOutfitLocked, so the two must change together.
        int temp = characterIndex + 8 * outFitIndex;
        UnlockKey key = ((UnlockKey)(UnlockKey.Outfit1A + temp));
        UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
    }

    public int TotalUnlockedOutfit()
    {
        int total = 0;
        // Only outfit slots 0 and 1 are counted per character. The final minus eight matches the
        // eight subtracted in TOTAL_PROFILE_CHAR_OUTFIT.
        for (int i = 0; i < PLAYER_CONST.TOTAL_CHAR; i++)
        {
            total += IsOutfitLocked(i,0) ? 0 : 1;
            total += IsOutfitLocked(i, 1) ? 0 : 1;

        }

        return total - 8;
    }
    #endregion

    #region Achievement
    /// <summary>
    /// Achievement flags live under profile_level_keyname, for instance 0_3_Achievement_MinScore, and
    /// hold 1 when earned; an absent key reads as not earned.
    /// </summary>
    public bool HasAchievedByLevel(UnlockKey key, int levelIndex)
    {
        //This Will return the actual achievement for specific level
        return PlayerPrefs.GetInt(ProfileIndex.ToString() + "_" + levelIndex + "_" + key.ToString(), 0) == 1;
    }

    /// <summary>
    /// return the current progress... sum of has been unlocked achievements of that level
    /// </summary>
    public int UnlockAchievement(UnlockKey key)
    {
        int achievementCount = 0;

        // Always records the flag for the stored LevelIndex, so the level must be selected before
        // this is called.
        PlayerPrefs.SetInt(ProfileIndex.ToString() + "_" + LevelIndex + "_" + key.ToString(), 1);

        // For a level at or beyond TOTAL_PROFILE_LEVEL the flag is still saved, but the returned
        // count stays 0.
        if (LevelIndex < TOTAL_PROFILE_LEVEL)
        {
            // Counts which of the five keys following Achievement_MinScore are set for this level,
            // including the one just written.
            for (int i = 0; i < 5; i++)
            {
                UnlockKey achievKey = ((UnlockKey)(UnlockKey.Achievement_MinScore + i));
                if (HasAchievedByLevel(achievKey, LevelIndex))
                    achievementCount++;
            }
        }
		
		// The key is expected to be one of those five achievement keys, since its offset from
		// Achievement_MinScore indexes ACHIEVEMENT_INFO.
		int achievementIndex = (int)key - (int)UnlockKey.Achievement_MinScore;
		
		        Dictionary<string, string> achievementCompletion = new Dictionary<string, string>();
        // The event attribute uses the level title as its name and the achievement text as its
        // value.
        achievementCompletion.Add(EN_LANG.LEVEL_TITLE[LevelIndex], EN_LANG.ACHIEVEMENT_INFO[achievementIndex]);
        LocalyticsAndroid.tagEventWithAttributes("AchievementCompletion", achievementCompletion);


        return achievementCount;
    }

    /// <summary>
    /// This is only for cheat, personal use when developing game
    /// </summary>
    private void UnlockAllAchievement()
    {
            // Sets all five achievement flags on every level of this slot, so GetTotalAchievement
            // then counts every available level as complete.
            for(int j = 0; j < CONST.TOTAL_LEVEL; j++)
            {
                for (int i = 0; i < 5; i++)
                {
                    UnlockKey achievKey = ((UnlockKey)(UnlockKey.Achievement_MinScore + i));
                    PlayerPrefs.SetInt(ProfileIndex.ToString() + "_" + j + "_" + achievKey.ToString(), 1);
                }
            }
    }

    public int GetAchievementCount(int levelIndex)
    {
        int val = 0;

        // Returns 0 to 5 for the given level; unlike UnlockAchievement it applies no level limit.
        for (int i = 0; i < 5; i++)
        {
            UnlockKey achievKey = ((UnlockKey)(UnlockKey.Achievement_MinScore + i));
            if (HasAchievedByLevel(achievKey, levelIndex))
                val++;
        }

        return val;
    }

    public bool[] GetAchievementList(int levelIndex)
    {
        // Position i in the result matches the key Achievement_MinScore + i, and each flag is also
        // logged.
        bool[] achievements = new bool[5];
        for (int i = 0; i < 5; i++)
        {
            UnlockKey achievKey = ((UnlockKey)(UnlockKey.Achievement_MinScore + i));
            achievements[i] = HasAchievedByLevel(achievKey, levelIndex);
            RRDebug.Log(achievKey + " -> " + achievements[i]);
        }

        return achievements;
    }

    public int GetTotalAchievement()
    {

        int val = 0;
        for (int j = 0; j < CONST.TOTAL_LEVEL; j++) {
            // Levels whose AVAILABLE_LEVEL entry is 0 are skipped, so flags earned there never add
            // to Progress.
            if (PLAYER_CONST.AVAILABLE_LEVEL[j] == 0)
                continue;
            val += GetAchievementCount (j);
        }
        return val;
    }

    #endregion

    #region Pickup
    public void PickedItem(string itemName)
    {
        // The key embeds the current LevelIndex, so a pickup is remembered per slot and per level,
        // and changing LevelIndex changes which pickups HasPickedup sees.
        PlayerPrefs.SetInt(CONST.KEY_PICKED_ITEM + "_" + ProfileIndex + "_" + LevelIndex + "_" + itemName, 1);
    }

    public bool HasPickedup(string itemName)
    {
       return PlayerPrefs.GetInt(CONST.KEY_PICKED_ITEM + "_" + ProfileIndex + "_" + LevelIndex + "_" + itemName, 0) == 1;
    }

    public int TotalPickedItem()
    {
        int totalPickedItem = 0;

        // Checks four fixed names, pickup_0001_mesh to pickup_0004_mesh, so the result ranges from
        // 0 to 4 and no other name is ever counted.
        for(int i = 1; i <= 4; i++)
        {
            string itemName = "pickup_000"+i+"_mesh";

            if (HasPickedup(itemName))
                totalPickedItem += 1;
        }
        return totalPickedItem;
    }
    #endregion

    #region Level

    public bool IsLevelLocked(int index)
    {
        UnlockKey key = ((UnlockKey)(UnlockKey.Level_CommunityCenter + index));
        // Levels from index 4 up are checked against slot 0, so one unlock of such a level is seen
        // by every profile; lower levels stay per slot.
        if (index >= 4) return UnlockController.GetInstance().IsLocked(0, key);

        return UnlockController.GetInstance().IsLocked(ProfileIndex, key);
    }

    public void UnlockLevel(int index, bool inApp)
    {
        UnlockKey key = ((UnlockKey)(UnlockKey.Level_CommunityCenter + index));
        // An in-app unlock always goes to slot 0 and refreshes progression. Otherwise only indices
        // below 4 are unlocked for this slot, so index 4 or above with inApp false changes
        // nothing.
        if (inApp || index < 4)
        {
            if (inApp)
            {
                UnlockController.GetInstance().UnlockItem(0, key);
                PLAYER_CONST.UpdateProgression(this);
            }
            else
                UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
        }
    }


    public void UnlockAllRegularLevel()
    {
        // Unlocks indices 1 through TOTAL_LEVEL - 3 for this slot; with six levels that is 1 to
        // 3, leaving index 0 and the last two untouched.
        for (int i = 1; i < CONST.TOTAL_LEVEL -2; i++)
        {
            UnlockKey key = ((UnlockKey)(UnlockKey.Level_CommunityCenter + i));
            UnlockController.GetInstance().UnlockItem(ProfileIndex, key);
        }

    }

    public int TotalUnlockedLevel()
    {
        int total = 0;
        for(int i = 0; i < CONST.TOTAL_LEVEL; i++)
        {
            // Only levels flagged in UNLOCKABLE_LEVEL count, and the total is capped at
            // LEVEL_TO_UNLOCK.
            if (PLAYER_CONST.UNLOCKABLE_LEVEL[i] == 0) continue;
            total += IsLevelLocked(i)? 0:1;
        }

        return Mathf.Clamp(total, 0, PLAYER_CONST.LEVEL_TO_UNLOCK);
    }

    #endregion

    public void MaekCongratsVisited()
    {
        // Sets this slot's tournament-complete flag back to 0.
        PlayerPrefs.SetInt(CONST.KEY_TOURNAMENT_COMPLETE + ProfileIndex, 0);
    }

    public int ProfileIndex
    {
        get
        {
            return profileIndex;
        }
    }

    public bool CanShowCongrats()
    {
        int congratsMarked = PlayerPrefs.GetInt(CONST.KEY_PROFILE_CONGRATS + ProfileIndex, 0);
        // True only while the congrats flag is still 0 and Progress is exactly 100. MarkCongrats
        // sets the flag, so the message shows once per slot until ResetProfile or DeleteProfile
        // removes it.
        if (congratsMarked == 0 && Progress == 100) return true;

        return false;
    }

    public void MarkCongrats()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_CONGRATS + ProfileIndex, 1);

    }

    public bool HasShownSessionInfo()
    {
        // This and the Has/Mark pairs below share one pattern: a missing key reads as 0, meaning
        // not yet, and the Mark method writes 1.
        int sessionInfo = PlayerPrefs.GetInt(CONST.KEY_PROFILE_SESSION_INFO + ProfileIndex, 0);
        if (sessionInfo == 0) return false;

        return true;
    }

    public void MarkSessionInfo()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_SESSION_INFO + ProfileIndex, 1);

    }

    public bool HasGivenFBBonus()
    {
        int fieldInt = PlayerPrefs.GetInt(CONST.KEY_PROFILE_FB_BONUS + ProfileIndex, 0);
        if (fieldInt == 0) return false;

        return true;
    }

    public void MarkFbBonus()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_FB_BONUS + ProfileIndex, 1);

    }

    public bool HasGivenTwitterBonus()
    {
        int fieldInt = PlayerPrefs.GetInt(CONST.KEY_PROFILE_TWITTER_BONUS + ProfileIndex, 0);
        if (fieldInt == 0) return false;

        return true;
    }

    public void MarkTwitterBonus()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_TWITTER_BONUS + ProfileIndex, 1);

    }

    public bool HasGivenEmailBonus()
    {
        int fieldInt = PlayerPrefs.GetInt(CONST.KEY_PROFILE_EMAIL_BONUS + ProfileIndex, 0);
        if (fieldInt == 0) return false;

        return true;
    }

    public void MarkEmailBonus()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_EMAIL_BONUS + ProfileIndex, 1);

    }

    public bool HasShownTutorial()
    {
        int fieldInt = PlayerPrefs.GetInt(CONST.KEY_PROFILE_TUTORIAL + ProfileIndex, 0);
        if (fieldInt == 0) return false;

        return true;
    }

    public void MarkTutorial()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_TUTORIAL + ProfileIndex, 1);

    }

    public bool HasShownMMTips()
    {
        int fieldInt = PlayerPrefs.GetInt(CONST.KEY_PROFILE_MM_TIPS + ProfileIndex, 0);
        if (fieldInt == 0) return false;

        return true;
    }

    public void MarkMMTips()
    {
        PlayerPrefs.SetInt(CONST.KEY_PROFILE_MM_TIPS + ProfileIndex, 1);

    }

    public void ResetProfile()
    {
        // Clears achievements, unlocks, per-character data, pickups, gear, stance, level and most
        // profile flags while keeping the name, then re-seeds the slot. Unlock data is removed
        // before InitialSettings rebuilds the starting unlocks.
        ResetAllAchievement(ProfileIndex);
        UnlockController.GetInstance().RemoveUnlockInfo(ProfileIndex);
        DeleteCharacterProperty(ProfileIndex);
        DeleteLevelData(ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_TRUCKS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_WHEELS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_BOARD + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PLAYER_CHAR_ID + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_STANCE_STATE + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_LEVEL_INDEX + ProfileIndex);

        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_CONGRATS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_SESSION_INFO + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_FB_BONUS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_TWITTER_BONUS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_EMAIL_BONUS + ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_TUTORIAL + ProfileIndex);

        CareerPTS = 0;
        // ExpPoint goes through its setter, so the unlimited flag and the 0..999999 clamp apply to
        // DEFAULT_EXP_PTS too, and a matching checksum is written.
        ExpPoint = PLAYER_CONST.DEFAULT_EXP_PTS;
        UnlockController.GetInstance().InitialSettings(ProfileIndex);
    }

    private void Delete()
    {

        DeleteProfile(ProfileIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PLAYER_PROFILE+profileIndex.ToString());
    }

    public void LoadProfileDataProperty()
    {
		// Takes a snapshot into CONFIG. Gear is stored per slot, while the outfit and the four
		// stat add-ons are read for whichever character is selected right now.
		CONFIG.trucks = PlayerPrefs.GetInt(CONST.KEY_CHARACTER_TRUCKS + ProfileIndex, 0);
		CONFIG.wheels = PlayerPrefs.GetInt(CONST.KEY_CHARACTER_WHEELS + ProfileIndex, 0);
		CONFIG.board = PlayerPrefs.GetInt(CONST.KEY_CHARACTER_BOARD + ProfileIndex, 0);
		CONFIG.outFit = PlayerPrefs.GetInt(CONST.KEY_CHARACTER_OUTFIT + CharacterProfileID.ToString() + ProfileIndex, 0);
		CONFIG.speedPercent = PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_SPEED_ADDON + CharacterProfileID.ToString() + ProfileIndex, 0);
		CONFIG.olliePercent = PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_OLLIE_ADDON + CharacterProfileID.ToString() + ProfileIndex, 0);
		CONFIG.balancePercent = PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_BALANCE_ADDON + CharacterProfileID.ToString() + ProfileIndex, 0);
		CONFIG.spinPercent = PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_SPIN_ADDON + CharacterProfileID.ToString() + ProfileIndex, 0);

    }
    //This Only Affect Player's Profile
    public StanceType StanceState
    {
        set
        {
                PlayerPrefs.SetInt(CONST.KEY_STANCE_STATE + ProfileIndex, (int)value);
        }
        get
        {
                // Saved per slot as the enum's int value; a slot with no saved stance reads as the
                // StanceType whose value is 0.
                return (StanceType)PlayerPrefs.GetInt(CONST.KEY_STANCE_STATE + ProfileIndex, 0);
        }
    }

    public void SetOutFitByCharacter(int characterIndex, int index)
    {
        Dictionary<string, string> outfitSelect = new Dictionary<string, string>();
        outfitSelect.Add("OutfitName", PLAYER_CONST.GetOutfitTitle(characterIndex, index));
        LocalyticsAndroid.tagEventWithAttributes("OutfitSelect", outfitSelect);

        // The key joins the outfit key, the character index and the profile index, so each
        // character keeps its own outfit choice within a slot; the analytics event is tagged
        // before saving.
        PlayerPrefs.SetInt(CONST.KEY_CHARACTER_OUTFIT + characterIndex + ProfileIndex, index);
    }

    public int GetOutFitByCharacter(int characterIndex)
    {
        return PlayerPrefs.GetInt(CONST.KEY_CHARACTER_OUTFIT + characterIndex + ProfileIndex, 0);
    }

    public void SetShoeByCharacter(int characterIndex, int index)
    {
        Dictionary<string, string> shoeSelect = new Dictionary<string, string>();
        shoeSelect.Add("ShoeName", PLAYER_CONST.GetShoeTitle(characterIndex, index));
        LocalyticsAndroid.tagEventWithAttributes("ShoesSelect", shoeSelect);

        // Same layout as the outfit key, with the shoe key as prefix, so each character keeps its
        // own shoe per slot.
        PlayerPrefs.SetInt(CONST.KEY_CHARACTER_SHOE + characterIndex + ProfileIndex, index);
    }

    public int GetShoeByCharacter(int characterIndex)
    {
        return PlayerPrefs.GetInt(CONST.KEY_CHARACTER_SHOE + characterIndex + ProfileIndex, 0);
    }

    public int LevelIndex
    {
        get
        {
                return PlayerPrefs.GetInt(CONST.KEY_LEVEL_INDEX + ProfileIndex, 0);
        }
        set
        {
            Dictionary<string, string> levelSelect = new Dictionary<string, string>();
            // The title lookup and the analytics event come before saving, so value must be a
            // valid index into LEVEL_TITLE. The truck, wheel and board setters below follow the
            // same rule with their own title arrays.
            levelSelect.Add("LocationName", EN_LANG.LEVEL_TITLE[value]);
            LocalyticsAndroid.tagEventWithAttributes("LocationSelect", levelSelect);

                PlayerPrefs.SetInt(CONST.KEY_LEVEL_INDEX + ProfileIndex, value); 
        }
    }

    public int TruckIndex
    {
        get
        {
                return PlayerPrefs.GetInt(CONST.KEY_CHARACTER_TRUCKS + ProfileIndex, 0);
        }

        set
        {
            Dictionary<string, string> truckSelect = new Dictionary<string, string>();
            truckSelect.Add("TruckName", EN_LANG.TRUCK_TITLE[value]);
            LocalyticsAndroid.tagEventWithAttributes("TrucksSelect", truckSelect);

                PlayerPrefs.SetInt(CONST.KEY_CHARACTER_TRUCKS + ProfileIndex, value);
        }
    }

	public int WheelIndex
    {
        get
        {
            return PlayerPrefs.GetInt(CONST.KEY_CHARACTER_WHEELS + ProfileIndex, 0); 

        }
        set
        {
            Dictionary<string, string> wheelSelect = new Dictionary<string, string>();
            wheelSelect.Add("WheelName", EN_LANG.WHEEL_TITLE[value]);
            LocalyticsAndroid.tagEventWithAttributes("WheelSelect", wheelSelect);

            PlayerPrefs.SetInt(CONST.KEY_CHARACTER_WHEELS + ProfileIndex, value);

        }
    }

    public int BoardIndex
    {
        get
        {
                return PlayerPrefs.GetInt(CONST.KEY_CHARACTER_BOARD + ProfileIndex, 0);
                
        }
        set
        {
            Dictionary<string, string> boardSelect = new Dictionary<string, string>();
            boardSelect.Add("BoardName", EN_LANG.BOARD_TITLE[value]);
            LocalyticsAndroid.tagEventWithAttributes("BoardSelect", boardSelect);
   

                PlayerPrefs.SetInt(CONST.KEY_CHARACTER_BOARD+ ProfileIndex, value);
        }
    }


    public void UpgradeCharacterSpeed(int characterIndex, float speedBy)
    {
        // Adds to the stored add-on for the given character, not to CONFIG, and clamps the sum to
        // 0..100. For example, 90 plus 15 is saved as 100, and a negative step can lower it but
        // never below 0.
        float newSpeed = speedBy + GetSpeedByCharacter(characterIndex);

        newSpeed = Mathf.Clamp(newSpeed, 0, 100);
        PlayerPrefs.SetFloat(CONST.KEY_CHARACTER_SPEED_ADDON + characterIndex.ToString() + ProfileIndex, newSpeed);

    }


    public void UpgradeCharacterOllie(int characterIndex, float ollieBy)
    {
        // Same read, add and clamp steps as the speed upgrade, applied to the ollie add-on.
        float newOllie = ollieBy + GetOllieByCharacter(characterIndex);

        newOllie = Mathf.Clamp(newOllie, 0, 100);
        PlayerPrefs.SetFloat(CONST.KEY_CHARACTER_OLLIE_ADDON + characterIndex.ToString() + ProfileIndex, newOllie);
    }

    public void UpgradeCharacterBalance(int characterIndex, float balanceBy)
    {
        float newBalance = balanceBy + GetBalanceByCharacter(characterIndex);

        newBalance = Mathf.Clamp(newBalance, 0, 100);
        PlayerPrefs.SetFloat(CONST.KEY_CHARACTER_BALANCE_ADDON + characterIndex.ToString() + ProfileIndex, newBalance);
    }

    public void UpgradeCharacterSpin(int characterIndex, float spinBy)
    {
        float newSpin = spinBy + GetSpinByCharacter(characterIndex);

        newSpin = Mathf.Clamp(newSpin, 0, 100);
        PlayerPrefs.SetFloat(CONST.KEY_CHARACTER_SPIN_ADDON + characterIndex.ToString() + ProfileIndex, newSpin);
    }

    public float GetSpeedByCharacter(int index)
    {
        // Returns 0 for a character never upgraded in this slot.
        return PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_SPEED_ADDON + index.ToString() + ProfileIndex, 0);
    }

    public float GetOllieByCharacter(int index)
    {
        return PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_OLLIE_ADDON + index.ToString() + ProfileIndex, 0);
    }

    public float GetBalanceByCharacter(int index)
    {
       return PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_BALANCE_ADDON + index.ToString() + ProfileIndex, 0);
    }

    public float GetSpinByCharacter(int index)
    {
       return PlayerPrefs.GetFloat(CONST.KEY_CHARACTER_SPIN_ADDON + index.ToString() + ProfileIndex, 0);
    }

    private static void ResetAllAchievement(int proIndex)
    {
        for (int j = 0; j < CONST.TOTAL_LEVEL; j++)
        {
            for (int i = 0; i < 5; i++)
            {
                UnlockKey achievKey = ((UnlockKey)(UnlockKey.Achievement_MinScore + i));
                // Writes 0 instead of deleting each flag; HasAchievedByLevel treats 0 and a
                // missing key alike.
                PlayerPrefs.SetInt(proIndex.ToString() + "_" + j + "_" + achievKey.ToString(), 0);
            }
        }
    }

    public static void DeleteProfile(int proIndex)
    {
        // Static, so a slot can be wiped without building a PlayerProfile. Unlike ResetProfile, it
        // also removes the name and does not re-seed points or starting unlocks.
        ResetAllAchievement(proIndex);
        UnlockController.GetInstance().RemoveUnlockInfo(proIndex);
        DeleteCharacterProperty(proIndex);
        DeleteLevelData(proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PLAYER_PROFILE + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_TRUCKS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_WHEELS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_CHARACTER_BOARD + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PLAYER_CHAR_ID + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_STANCE_STATE + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_LEVEL_INDEX + proIndex);

        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_CONGRATS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_SESSION_INFO + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_FB_BONUS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_TWITTER_BONUS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_EMAIL_BONUS + proIndex);
        PlayerPrefs.DeleteKey(CONST.KEY_PROFILE_TUTORIAL + proIndex);
    }
    public static void DeleteCharacterProperty(int proIndex)
    {
        // Removes the outfit, the shoe and the four stat add-ons for every character index of the
        // slot, the same keys the per-character getters and setters build.
        for (int i = 0; i < PLAYER_CONST.TOTAL_CHAR; i++) {
            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_OUTFIT + i + proIndex);
            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_SHOE + i + proIndex);

            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_SPEED_ADDON + i + proIndex);
            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_OLLIE_ADDON + i + proIndex);
            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_BALANCE_ADDON + i + proIndex);
            PlayerPrefs.DeleteKey (CONST.KEY_CHARACTER_SPIN_ADDON + i + proIndex);
        }
    }

    public static void DeleteLevelData(int proIndex)
    {
        // Clears the four named pickups on every level of the slot, the same names TotalPickedItem
        // checks.
        for (int i = 0; i < CONST.TOTAL_LEVEL; i++)
        {
            for (int j = 1; j <= 4; j++)
            {
                string itemName = "pickup_000" + j + "_mesh";
                PlayerPrefs.DeleteKey(CONST.KEY_PICKED_ITEM + "_" + proIndex + "_" + i + "_" + itemName);
            }
        }
    }

    public static int TOTAL_PROFILE_ACHIEVEMENT
    {
        get
        {
            // Totals built from the same constants that the unlock counters clamp or subtract
            // with.
            return PLAYER_CONST.ACHI_TO_DO;
        }
    }

    public static int TOTAL_PROFILE_LEVEL
    {
        get
        {
            return PLAYER_CONST.LEVEL_TO_UNLOCK;
        }
    }

    public static int TOTAL_PROFILE_CHAR_OUTFIT
    {
        get
        {
            // Mirrors the three characters and eight outfits subtracted in TotalUnlockedCharacter
            // and TotalUnlockedOutfit.
            return PLAYER_CONST.TOTAL_CHAR - 3 + PLAYER_CONST.TOTAL_OUTFIT - 8;
        }
    }

    public static int TOTAL_PROFILE_BOARD_TRUCK_WHEEL
    {
        get
        {
            // Sum of the caps that TotalUnlockedBoard, TotalUnlockedTruck and TotalUnlockedWheel
            // clamp to, so it is the most those three counts can contribute together.
            return PLAYER_CONST.BOARD_TO_UNLOCK + PLAYER_CONST.TRUCK_TO_UNLOCK + PLAYER_CONST.WHEEL_TO_UNLOCK;
        }
    }
}
