namespace BriroDor.Measurements;

/// <summary>
/// The uplink math helpers that the EDGE EVM measurement imports under an alias that no code of
/// it uses.
/// </summary>
public class UL
{
    public static class Math
    {
    }
}
