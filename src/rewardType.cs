/// <summary>
/// What a rewarded ad gives: unlock opens the locked level, car or city it was offered for.
/// </summary>
public enum rewardType
{
    unlock,
}
