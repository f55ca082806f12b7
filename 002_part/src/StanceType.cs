/// <summary>
/// Enumerates the two skating stances, Regular and Goofy.
/// </summary>
public enum StanceType
{
	Regular,
	Goofy,
}
