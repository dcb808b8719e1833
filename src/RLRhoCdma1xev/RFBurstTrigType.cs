/*
 * RF burst trigger types with no attributes: Absolute is 0 and Relative is 1.
 */
namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public enum RFBurstTrigType
    {
        Absolute = 0,
        Relative = 1
    }
}
