/// <summary>
/// Plain data holder for one score entry: name, score and date string.
/// </summary>
public class RecordTemplate
{
	public string name;
	public int score;
	public string date;
}
