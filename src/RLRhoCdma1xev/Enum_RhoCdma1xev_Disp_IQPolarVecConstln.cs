/*
 * I/Q polar display modes mapped to SCPI mnemonics: VecConstln is 0, Vector 1 and Constellation 2.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum Enum_RhoCdma1xev_Disp_IQPolarVecConstln
    {
        [ScpiName("CONStln")]
        Constellation = 2,
        [ScpiName("VCONstln")]
        VecConstln = 0,
        [ScpiName("VECTor")]
        Vector = 1
    }
}
