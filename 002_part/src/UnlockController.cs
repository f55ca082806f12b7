/*
 * Keeps one bool array per profile slot through PlayerPrefsX, stored under KEY_UNLOCK_INFO plus
 * the slot number, with one entry for each UnlockKey below MaxItem. Each call reads the whole
 * array again and each change writes it back at once, so nothing is cached between calls.
 */
using UnityEngine;

// Which UnlockKeys each profile slot has unlocked, one bool per key, kept in PlayerPrefs.
public class UnlockController {

	private const string KEY_UNLOCK_INFO = "KEY_UNLOCK_INFO";

	// What a new or reset profile owns: the counters in PlayerProfile subtract exactly these.
	private static readonly UnlockKey[] STARTER_ITEMS = {
		UnlockKey.P1_RenreNorShortHair, UnlockKey.P2_RenreNorCurrent, UnlockKey.P3_RenreNorLongHair,
		UnlockKey.Outfit1A, UnlockKey.Outfit2A, UnlockKey.Outfit3A, UnlockKey.Outfit4A,
		UnlockKey.Outfit5A, UnlockKey.Outfit6A, UnlockKey.Outfit7A, UnlockKey.Outfit8A,
		UnlockKey.Board1, UnlockKey.Board2,
		UnlockKey.Trucks1,
		UnlockKey.Wheels1, UnlockKey.Wheels2, UnlockKey.Wheels3,
		UnlockKey.Level_CommunityCenter
	};

	private static UnlockController instance;

	public static UnlockController GetInstance()
	{
		if (instance == null)
			instance = new UnlockController();
		return instance;
	}

	private bool[] GetUnlockInfo(int slot)
	{
		// A slot with nothing stored yields MaxItem entries of false, so everything starts locked.
		return PlayerPrefsX.GetBoolArray(KEY_UNLOCK_INFO + slot, false, (int)UnlockKey.MaxItem);
	}

	public bool IsLocked(int slot, UnlockKey key)
	{
		// Indexes by the key's enum value, so the key must lie below MaxItem.
		return !GetUnlockInfo(slot)[(int)key];
	}

	public void UnlockItem(int slot, UnlockKey key)
	{
		bool[] unlocked = GetUnlockInfo(slot);
		unlocked[(int)key] = true;
		PlayerPrefsX.SetBoolArray(KEY_UNLOCK_INFO + slot, unlocked);
	}

	public void UnlockAll(int slot)
	{
		bool[] unlocked = GetUnlockInfo(slot);
		for (int i = 0; i < unlocked.Length; i++)
			unlocked[i] = true;
		PlayerPrefsX.SetBoolArray(KEY_UNLOCK_INFO + slot, unlocked);
	}

	public void RemoveUnlockInfo(int slot)
	{
		PlayerPrefs.DeleteKey(KEY_UNLOCK_INFO + slot);
	}

	public void InitialSettings(int slot)
	{
		// Each starter key costs a full read and write, and a slot erased by RemoveUnlockInfo
		// starts from all false.
		foreach (UnlockKey key in STARTER_ITEMS)
			UnlockItem(slot, key);
	}
}
