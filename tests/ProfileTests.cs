/*
 * Drives PlayerProfileManager and PlayerProfile directly, without loading a scene, and checks the
 * effects through the profile getters, UnlockController and PlayerPrefs. Slots are numbered from
 * 0, names are stored in upper case, and point values are saved next to a checksum that is checked
 * again on every read. Unlock keys count from 1 while the matching index getters count from 0, so
 * Board5 is read back as board 4. PlayerPrefsX is covered for vectors and arrays, and so is a save
 * to the prefs file followed by a reload.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : GameTest
{
	/// <summary>
	/// Each read goes back to GetInstance(), so every test uses whatever single manager the game
	/// holds at that moment.
	/// </summary>
	static PlayerProfileManager Manager { get { return PlayerProfileManager.GetInstance(); } }

	/// <summary>
	/// Asks UnlockController about a slot and key directly, which checks the stored key itself
	/// rather than the per-category index that PlayerProfile maps onto it.
	/// </summary>
	static bool Locked(int slot, UnlockKey key) { return UnlockController.GetInstance().IsLocked(slot, key); }

	/// <summary>
	/// Runs PLAYER_CONST.UpdateProgression on the new profile before returning it; the tests that
	/// check Progress, starter items, range ends or bought levels create their profiles here
	/// instead of calling CreateNewProfile alone.
	/// </summary>
	static PlayerProfile NewProfile(string name, int slot)
	{
		PlayerProfile p = Manager.CreateNewProfile(name, slot);
		PLAYER_CONST.UpdateProgression(p);
		return p;
	}

	[Fact]
	public void ProfileIsCreatedMadeCurrentRenamedResetAndDeleted()
	{
		// Creating a profile also makes it the current one, and the name "sk8r" is stored as
		// "SK8R".
		PlayerProfile p = Manager.CreateNewProfile("sk8r", 2);
		Assert.Equal(2, Manager.GetCurrentProfile().ProfileIndex);
		Assert.Equal("SK8R", Manager.GetProfileNameAtIndex(2));

		// The slot lookup and GetCurrentProfile return the same profile here, so a rename through
		// one shows on the other, and it is upper-cased too.
		Manager.GetProfileAtIndex(2).Name = "Rider";
		Assert.Equal("RIDER", Manager.GetCurrentProfile().Name);

		p.ExpPoint = 500;
		p.UnlockBoard(UnlockKey.Board5);
		p.LevelIndex = 3;
		// ResetProfile brings points, board unlocks and LevelIndex back to their defaults but
		// keeps the name, which is still "RIDER" afterwards.
		p.ResetProfile();
		Assert.Equal(PLAYER_CONST.DEFAULT_EXP_PTS, p.ExpPoint);
		Assert.True(p.IsBoardLocked(4));
		Assert.Equal(0, p.LevelIndex);
		Assert.Equal("RIDER", Manager.GetProfileNameAtIndex(2));

		// After a delete the slot has no profile, no current profile is left, and the name lookup
		// falls back to "EMPTY".
		Manager.DeleteProfileAtIndex(2);
		Assert.Null(Manager.GetProfileAtIndex(2));
		Assert.Null(Manager.GetCurrentProfile());
		Assert.Equal("EMPTY", Manager.GetProfileNameAtIndex(2));
	}

	[Fact]
	public void UnlocksReadBackByIndexAndProgressCountsThemWithAchievements()
	{
		CONST.AppTypeLite = AppType.Paid;
		PlayerProfile p = NewProfile("PLAYER", 0);
		// A fresh profile counts 0; the seven unlocks below are 7 of 52 items, about 13.5 percent,
		// which Progress reports as 13.
		Assert.Equal(0, p.Progress);

		p.UnlockCharacter(3);
		p.UnlockOutfit(3, 1);
		p.UnlockBoard(UnlockKey.Board3);
		p.UnlockTruck(UnlockKey.Trucks2);
		p.UnlockWheel(UnlockKey.Wheels4);
		p.UnlockLevel(1, false);
		// UnlockAchievement files the key under the profile's current LevelIndex, which is 0 here,
		// so Achievement_Secret_Area becomes the second of level 0's five flags.
		Assert.Equal(1, p.UnlockAchievement(UnlockKey.Achievement_Secret_Area));

		Assert.False(p.IsCharacterLocked(3));
		Assert.False(p.IsOutfitLocked(3, 1));
		Assert.False(p.IsBoardLocked(2));
		Assert.False(p.IsTruckLocked(1));
		Assert.False(p.IsWheelLocked(3));
		Assert.False(p.IsLevelLocked(1));
		Assert.Equal(new[] { false, true, false, false, false }, p.GetAchievementList(0));
		// 7 items of 52: 5 characters, 8 outfits, 8 boards, 4 trucks, 4 wheels, 3 levels, 20 achievements
		Assert.Equal(13, p.Progress);
	}

	[Fact]
	public void PointsAreSavedWithTheirChecksumAndATamperedValueReadsZero()
	{
		PlayerProfile p = Manager.CreateNewProfile("PLAYER", 1);
		p.ExpPoint = 750;
		p.CareerPTS = 12000;
		Assert.Equal(750, Manager.GetProfileAtIndex(1).ExpPoint);
		Assert.Equal(12000, Manager.GetProfileAtIndex(1).CareerPTS);

		// This writes slot 1's experience value without going through the setter, so its checksum
		// no longer matches: the getter returns 0 and logs the cheat, while career points keep
		// their own checksum and still read 12000.
		PlayerPrefs.SetInt(CONST.KEY_PLAYER_EXP_POINT + 1, 99999);
		Assert.Equal(0, p.ExpPoint);
		Assert.True(Logged("Exp PTS Cheat!"));
		Assert.Equal(12000, p.CareerPTS);
	}

	[Fact]
	public void PlayerPrefsXKeepsVectorsAndArraysAndFillsDefaults()
	{
		PlayerPrefsX.SetVector3("v", new Vector3(1.5f, -2f, 3f));
		PlayerPrefsX.SetBoolArray("b", true, false, true);
		PlayerPrefsX.SetIntArray("i", 4, -5);
		PlayerPrefsX.SetFloatArray("f", 0.25f, 7f);
		PlayerPrefsX.SetStringArray("s", "a b", "c");
		PlayerPrefsX.SetStringArray("t", '|', "x", "y");

		Assert.Equal(new Vector3(1.5f, -2f, 3f), PlayerPrefsX.GetVector3("v"));
		Assert.Equal(new[] { true, false, true }, PlayerPrefsX.GetBoolArray("b", false, 9));
		Assert.Equal(new[] { 4, -5 }, PlayerPrefsX.GetIntArray("i", 0, 9));
		Assert.Equal(new[] { 0.25f, 7f }, PlayerPrefsX.GetFloatArray("f", 0f, 9));
		Assert.Equal(new[] { "a b", "c" }, PlayerPrefsX.GetStringArray("s", "-", 9));
		Assert.Equal(new[] { "x", "y" }, PlayerPrefsX.GetStringArray("t", '|'));

		Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("none"));
		Assert.Equal(new[] { true, true }, PlayerPrefsX.GetBoolArray("none", true, 2));
		Assert.Equal(new[] { 3, 3, 3 }, PlayerPrefsX.GetIntArray("none", 3, 3));
		Assert.Equal(new[] { 0.5f }, PlayerPrefsX.GetFloatArray("none", 0.5f, 1));
		Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("none", '|', "-", 2));
		Assert.Empty(PlayerPrefsX.GetIntArray("none"));
	}

	[Fact]
	public void CareerChecksumMismatchResetsCareerPointsAndKeepsExp()
	{
		PlayerProfile p = Manager.CreateNewProfile("PLAYER", 3);
		p.ExpPoint = 640;
		p.CareerPTS = 300;
		// This overwrites only slot 3's career checksum string; the experience value and its
		// checksum are left as they were.
		PlayerPrefs.SetString("HK_CAREER_PTS_STUFF3", "forged");

		Assert.Equal(0, p.CareerPTS);
		Assert.Equal(640, p.ExpPoint);
		// The mismatch does more than read as 0: it writes 0 back to the stored career value, and
		// after the log is cleared a second read logs nothing, so the value and its checksum match
		// again.
		Assert.Equal(0, PlayerPrefs.GetInt(CONST.KEY_PLAYER_CAREER_POINT + 3, -1));
		Engine.Log.Clear();
		Assert.Equal(0, p.CareerPTS);
		Assert.False(Logged("Career PTS Cheat!"));
	}

	[Fact]
	public void ExpIsClampedAndItsChecksumStillMatches()
	{
		PlayerProfile p = Manager.CreateNewProfile("PLAYER", 0);
		// The setter clamps to the range 0..999999, so 1200000 is stored as 999999 and -20 as 0,
		// and the checksum is taken from the clamped value, which is why no cheat is logged.
		p.ExpPoint = 1200000;
		Assert.Equal(999999, p.ExpPoint);
		p.ExpPoint = -20;
		Assert.Equal(0, p.ExpPoint);
		Assert.False(Logged("Exp PTS Cheat!"));
	}

	[Fact]
	public void EmptySlotsHaveNoProfileAndAnUnusableNameMakesNone()
	{
		Assert.Null(Manager.GetCurrentProfile());
		Assert.Null(Manager.GetProfileAtIndex(4));
		Assert.Equal("EMPTY", Manager.GetProfileNameAtIndex(4));
		// Utils.ValidateName("!!") gives a name that CreateNewProfile refuses, and slot
		// MAX_PROFILE is past the last valid slot; both return null, and the check that follows
		// shows slot 4 never got a profile key.
		Assert.Null(Manager.CreateNewProfile(Utils.ValidateName("!!"), 4));
		Assert.Null(Manager.CreateNewProfile("PLAYER", PlayerProfileManager.MAX_PROFILE));
		Assert.False(PlayerPrefs.HasKey(CONST.KEY_PLAYER_PROFILE + 4));
	}

	[Fact]
	public void ErasingTheCurrentProfileMakesTheFirstRemainingOneCurrent()
	{
		Manager.CreateNewProfile("ONE", 1);
		Manager.CreateNewProfile("THREE", 3);
		Manager.CreateNewProfile("FOUR", 4);
		// The three creations leave slot 4 as the current profile, so deleting it moves the
		// current profile to the lowest remaining slot, 1.
		Manager.DeleteProfileAtIndex(4);
		Assert.Equal(1, Manager.GetCurrentProfile().ProfileIndex);

		// Deleting slot 1 while slot 3 is current leaves slot 3 current.
		Manager.SetCurrentProfile(3);
		Manager.DeleteProfileAtIndex(1);
		Assert.Equal(3, Manager.GetCurrentProfile().ProfileIndex);
	}

	[Fact]
	public void ANewProfileInAnErasedSlotInheritsNothing()
	{
		PlayerProfile old = Manager.CreateNewProfile("OLD", 2);
		old.ExpPoint = 900;
		old.CareerPTS = 5000;
		old.UnlockCharacter(7);
		old.UnlockAchievement(UnlockKey.Achievement_MinCombo);
		// Deleting the slot clears its points, unlocks and achievements as well, so the new
		// profile in slot 2 starts from the defaults.
		Manager.DeleteProfileAtIndex(2);

		PlayerProfile p = Manager.CreateNewProfile("NEW", 2);
		Assert.Equal(PLAYER_CONST.DEFAULT_EXP_PTS, p.ExpPoint);
		Assert.Equal(0, p.CareerPTS);
		Assert.True(p.IsCharacterLocked(7));
		Assert.Equal(0, p.GetAchievementCount(0));
	}

	[Fact]
	public void StarterItemsEndWhereEachRangeBeginsToLock()
	{
		PlayerProfile p = NewProfile("PLAYER", 1);
		// For each category the first locked index is the first index past the starter items:
		// characters 0..2, boards 0..1, truck 0, wheels 0..2 and level 0 begin unlocked, and
		// outfit 0 is open for every character.
		Assert.False(p.IsCharacterLocked(2));
		Assert.True(p.IsCharacterLocked(3));
		Assert.False(p.IsOutfitLocked(7, 0));
		Assert.True(p.IsOutfitLocked(0, 1));
		Assert.False(p.IsBoardLocked(1));
		Assert.True(p.IsBoardLocked(2));
		Assert.False(p.IsTruckLocked(0));
		Assert.True(p.IsTruckLocked(1));
		Assert.False(p.IsWheelLocked(2));
		Assert.True(p.IsWheelLocked(3));
		Assert.False(p.IsLevelLocked(0));
		Assert.True(p.IsLevelLocked(1));
		// Starter items are not counted as unlocked, so all five totals are 0 on a new profile.
		Assert.Equal(0, p.TotalUnlockedCharacter() + p.TotalUnlockedOutfit() + p.TotalUnlockedBoard() + p.TotalUnlockedTruck() + p.TotalUnlockedWheel());
	}

	[Fact]
	public void LastIndexOfEachRangeUnlocksTheLastKeyOfItsRange()
	{
		PlayerProfile p = NewProfile("PLAYER", 1);
		// Index TOTAL_CHAR - 1 maps to key P8_Tyler and outfit 1 of that character to Outfit8B;
		// the achievement check below shows that unlocking level 3 does not spill into the
		// achievement keys.
		p.UnlockCharacter(PLAYER_CONST.TOTAL_CHAR - 1);
		p.UnlockOutfit(PLAYER_CONST.TOTAL_CHAR - 1, 1);
		p.UnlockLevel(3, false);
		Assert.False(Locked(1, UnlockKey.P8_Tyler));
		Assert.False(Locked(1, UnlockKey.Outfit8B));
		Assert.False(Locked(1, UnlockKey.Level_Junkyard));
		Assert.True(Locked(1, UnlockKey.Achievement_MinScore));
		Assert.True(p.IsBoardLocked(PLAYER_CONST.TOTAL_BOARD - 1));
		p.UnlockBoard(UnlockKey.Board13);
		p.UnlockTruck(UnlockKey.Trucks5);
		p.UnlockWheel(UnlockKey.Wheels12);
		Assert.False(p.IsBoardLocked(PLAYER_CONST.TOTAL_BOARD - 1));
		Assert.False(p.IsTruckLocked(PLAYER_CONST.TOTAL_TRUCK - 1));
		Assert.False(p.IsWheelLocked(PLAYER_CONST.TOTAL_WHEEL - 1));

		// With LevelIndex 5, MinScore and MinCombo land on the first and fifth flags of level 5,
		// and each unlock logs the level's title with the achievement's name.
		p.LevelIndex = 5;
		p.UnlockAchievement(UnlockKey.Achievement_MinScore);
		p.UnlockAchievement(UnlockKey.Achievement_MinCombo);
		Assert.True(Logged("Oceanside Vert Ramp=Minimum_Score"));
		Assert.True(Logged("Oceanside Vert Ramp=Minimum_ComboScore"));
		Assert.Equal(new[] { true, false, false, false, true }, p.GetAchievementList(5));
	}

	[Fact]
	public void LevelsFromFourUpAreBoughtOnSlotZeroForEveryProfile()
	{
		CONST.AppTypeLite = AppType.Paid;
		PlayerProfile a = NewProfile("A", 2);
		PlayerProfile b = Manager.CreateNewProfile("B", 3);
		// Unlocking without the bought flag changes only profile A, so profile B still sees both
		// levels as locked.
		a.UnlockLevel(5, false);
		a.UnlockLevel(2, false);
		Assert.True(b.IsLevelLocked(5));
		Assert.True(b.IsLevelLocked(2));

		// A bought level is written to slot 0, and every profile reads levels from 4 up from
		// there: B now sees level 5 as open but level 4 as still locked.
		a.UnlockLevel(5, true);
		Assert.False(Locked(0, UnlockKey.Level_OceanSideVert));
		Assert.False(b.IsLevelLocked(5));
		Assert.True(b.IsLevelLocked(4));

		// the bought level's three wheels now count towards progress
		for (int i = 0; i < PLAYER_CONST.TOTAL_WHEEL; i++)
			b.UnlockWheel(UnlockKey.Wheels1 + i);
		Assert.Equal(7, b.TotalUnlockedWheel());
	}

	[Fact]
	public void ProfilesSurviveASaveAndReloadFromTheFile()
	{
		// ExpPoint and CareerPTS are stored with their checksums; after the save they must come
		// back from the file and still pass the check on read.
		PlayerProfile p = Manager.CreateNewProfile("KEEP", 4);
		p.ExpPoint = 321;
		p.CareerPTS = 4567;
		p.UnlockWheel(UnlockKey.Wheels9);
		PlayerPrefsX.SetFloatArray("f", 1.25f, -3.5f);
		// Save writes the prefs to the file, DeleteAll clears them in memory, and Reload reads the
		// file back, so everything asserted below, including which profile is current, came
		// through the file.
		PlayerPrefs.Save();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Reload();

		PlayerProfile back = Manager.GetCurrentProfile();
		Assert.Equal("KEEP", back.Name);
		Assert.Equal(4, back.ProfileIndex);
		Assert.Equal(321, back.ExpPoint);
		Assert.Equal(4567, back.CareerPTS);
		Assert.False(back.IsWheelLocked(8));
		Assert.True(back.IsWheelLocked(9));
		Assert.Equal(new[] { 1.25f, -3.5f }, PlayerPrefsX.GetFloatArray("f"));
	}
}
