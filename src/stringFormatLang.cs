/// <summary>
/// Names two languages, English and Russian, as one enum's values.
/// </summary>
public enum stringFormatLang
{
    English,
    Russian,
}
