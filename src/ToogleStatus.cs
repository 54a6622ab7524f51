/// <summary>
/// Lists the three states a toggle can be in: lock, selected and notSelected.
/// </summary>
public enum ToogleStatus
{
    @lock,
    selected,
    notSelected,
}
