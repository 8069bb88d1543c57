/// <summary>
/// Defines three named values whose implicit underlying integers are 0, 1 and 2, in declaration
/// order.
/// </summary>
public enum TipPrefs
{
    FLOATING,
    INTEGER,
    STRINGTYPE,
}
