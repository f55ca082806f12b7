/// <summary>
/// Enumerates the two special trick kinds: single area and double area.
/// </summary>
public enum SpecialTrickType {
	SingleArea,
	DoubleArea,
}
