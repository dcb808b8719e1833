/*
 * Adds a configuration index, DFT swap and auto-calculation flags, and a getter-only array of
 * IPrachPara entries to the link settings.
 */
namespace BriroDor.Measurements.Lte.TddScp
{
    public interface IPrachUplinkParam : ILinkParam
    {
        int PrachConfigurationIndex { get; set; }
        bool PrachDFTswap { get; set; }
        bool PrachPreambleAutoCalc { get; set; }

        IPrachPara[] PrachInternal { get; }
    }
}
