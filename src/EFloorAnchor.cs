/// <summary>
/// Lanes 0 to 2 in this order (PlayerController casts the lane index), then ALL for any lane.
/// </summary>
public enum EFloorAnchor
{
    Left = 0,
    Mid = 1,
    Right = 2,
    ALL
}
