namespace BriroDor.Measurements.LteAdvEvmCommon;

/// <summary>
/// API strings of the LTE-Advanced measurements; the EVM group is imported under an alias that no
/// code uses.
/// </summary>
public class ApiStrings
{
    public static class Evm
    {
    }
}
