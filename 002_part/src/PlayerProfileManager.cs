using UnityEngine;

// The five profile slots: a slot exists while its name key is stored, and the current slot is kept
// under KEY_PLAYER_CURRENT_PROFILE.
public class PlayerProfileManager {

	public const int MAX_PROFILE = 5;
	public const string EMPTY_SLOT_NAME = "EMPTY";

	private static PlayerProfileManager instance;

	public static PlayerProfileManager GetInstance()
	{
		if (instance == null)
			instance = new PlayerProfileManager();
		return instance;
	}

	private bool IsSlotUsed(int slot)
	{
		return slot >= 0 && slot < MAX_PROFILE && PlayerPrefs.HasKey(CONST.KEY_PLAYER_PROFILE + slot);
	}

	public PlayerProfile GetProfileAtIndex(int slot)
	{
		if (!IsSlotUsed(slot))
			return null;
		return new PlayerProfile(slot, PlayerPrefs.GetString(CONST.KEY_PLAYER_PROFILE + slot));
	}

	public string GetProfileNameAtIndex(int slot)
	{
		PlayerProfile profile = GetProfileAtIndex(slot);
		return profile == null ? EMPTY_SLOT_NAME : profile.Name;
	}

	public PlayerProfile GetCurrentProfile()
	{
		return GetProfileAtIndex(PlayerPrefs.GetInt(CONST.KEY_PLAYER_CURRENT_PROFILE, -1));
	}

	public void SetCurrentProfile(int slot)
	{
		PlayerPrefs.SetInt(CONST.KEY_PLAYER_CURRENT_PROFILE, slot);
	}

	// A new profile starts as ResetProfile leaves one, so nothing of an erased slot carries over,
	// and becomes the current one. An empty name makes no profile.
	public PlayerProfile CreateNewProfile(string name, int slot)
	{
		if (string.IsNullOrEmpty(name) || slot < 0 || slot >= MAX_PROFILE)
			return null;
		PlayerProfile profile = new PlayerProfile(slot, name);
		profile.ResetProfile();
		profile.LoadProfileDataProperty();
		SetCurrentProfile(slot);
		return profile;
	}

	// Erasing the current profile makes the first remaining one current; with none left there is no
	// current profile, and the option screen asks for a new one in slot 0.
	public void DeleteProfileAtIndex(int slot)
	{
		PlayerProfile.DeleteProfile(slot);
		if (PlayerPrefs.GetInt(CONST.KEY_PLAYER_CURRENT_PROFILE, -1) != slot)
			return;
		PlayerPrefs.DeleteKey(CONST.KEY_PLAYER_CURRENT_PROFILE);
		for (int i = 0; i < MAX_PROFILE; i++)
		{
			if (IsSlotUsed(i))
			{
				SetCurrentProfile(i);
				return;
			}
		}
	}
}
