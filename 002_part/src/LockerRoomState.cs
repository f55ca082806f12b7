/// <summary>
/// Enumerates the four locker room screens: player selection, upgrade, outfit and shoes.
/// </summary>
public enum LockerRoomState {
	PlayerSelection,
	PlayerUpgrade,
	OutfitSelection,
	ShoesSelection
}
