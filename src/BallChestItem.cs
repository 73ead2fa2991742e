
/// <summary>
/// Holds a chest type together with an integer gain count.
/// </summary>
public class BallChestItem
{
    public ChestTypes ChestType { get; set; }
    public int GainCount { get; set; }
}
