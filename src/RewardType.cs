/// <summary>
/// Four reward kinds, whose declaration order gives them the underlying values 0 to 3.
/// </summary>
public enum RewardType
{
    Coins,
    Engergy,
    Scores,
    Times
}
