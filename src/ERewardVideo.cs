/// <summary>
/// Free rewards behind a rewarded video; UI_Store lists them in this order.
/// </summary>
public enum ERewardVideo
{
    FREE_DIAMOND,
    FREE_GOLDBOX,
    FREE_EXPENSIVEGOLDBOX
}
