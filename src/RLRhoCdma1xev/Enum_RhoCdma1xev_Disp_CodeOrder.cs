/*
 * Code order display choices. Block_0F_1F (2) has no SCPI name, unlike Hadamard (0) and BitReverse
 * (1).
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    using Keysight.Ccl.Api.UI;

    public enum Enum_RhoCdma1xev_Disp_CodeOrder
    {
        [ScpiName("BREVerse")]
        BitReverse = 1,
        [ScpiName("HADamard")]
        Hadamard = 0,
        Block_0F_1F = 2
    }
}
