/// <summary>
/// Shared enums of the shop templates.
/// </summary>
public static class TemplateTools
{
    /// <summary>Matches ShopItem.GainType in ShopItems.json.</summary>
    public enum GainType
    {
        WithSkillCard = 0,
        WithTrophy = 1
    }
}
