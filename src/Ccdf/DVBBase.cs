namespace BriroDor.Measurements;

/// <summary>
/// The digital video base helpers; the ISDB-T CCDF imports the common utilities under an alias
/// that no code of it uses (the digital video rules stand in DVBUtilities).
/// </summary>
public class DVBBase
{
    public static class DvbCommonUtilities
    {
    }
}
