/// <summary>
/// SetUp handles only these two members; any other value throws.
/// </summary>
public enum LiverStatus
{
    Liver_D,
    Liver_R,
}
