/// <summary>
/// Enumerates the achievement tag kinds and the individual achievements that can be earned.
/// </summary>
public enum AchievementTag
{
    PickupItem,
    SecretArea,
    SpecialTrick,
}

public enum Achievements
{
    CompleteTutorial,
    ThrowOneSpecialPunch,
    OneComboBreak,
    Execute3HitCombo,
    Execute4HitCombo,
    Execute5HitCombo,
    Execute6HitCombo,
    UpgradePlayer,
    Throw35Punches,
    FinishWith100Health,
    CompleteTournament,
    ShareOnTwitter,
    ShareOnFacebook,
    ShareYoueFriend,
    /// <summary>
    /// Has value 14, equal to the number of achievements listed above it.
    /// </summary>
    TotalAchievement
}
