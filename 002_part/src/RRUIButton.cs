/// <summary>The game's menu button: an EZ GUI button the screens find by type.</summary>
public class RRUIButton : UIButton
{
}
