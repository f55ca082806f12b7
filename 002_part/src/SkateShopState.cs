/// <summary>
/// Enumerates the three skate shop screens: board, trucks and wheels selection.
/// </summary>
public enum SkateShopState
{
	BoardSelection,
	TrucksSelection,
	WheelsSelection,
}
