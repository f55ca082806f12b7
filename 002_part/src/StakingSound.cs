/// <summary>
/// String keys for skating sound effects; the sound handler switches on these values to pick a
/// clip, so each value must stay distinct to serve as a case label.
/// </summary>
public class StakingSound
{
	public const string PUSH_FX = "push";
	public const string BREAK_FX = "break";
	public const string OLLIE_FX = "ollie";
	public const string LAND_FX = "land";
	public const string BAIL_FX = "bail";
	public const string R_HIT_FX = "rHit";
	public const string BEEP_FX = "beep";
	public const string END_FX = "end";
	public const string RAIL_SLIDE_FX = "slide_fx";
	public const string RAIL_GRIND_FX = "grind_fx";
	public const string SLIDING_END_FX = "sliding_end_fx";
	public const string GRIND_END_FX = "grind_end_fx";

}
