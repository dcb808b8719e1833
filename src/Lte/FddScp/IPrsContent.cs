/*
 * Lists the PRS and LPP settings an implementation must expose; the consecutive-subframe count is
 * a raw int array, not the PRSNumOfConsecutiveDLSubframesType enum.
 */
namespace BriroDor.Measurements.Lte.FddScp
{
    public interface IPrsContent
    {
        bool LppConfigEnabled { get; set; }
        string PrsBandwidth { get; set; }
        int PrsAssGroundSeqId { get; set; }
        int LppVersion { get; set; }
        LppPositioningMode LppPositioningMode { get; set; }
        int PrsBwnRBn { get; set; }
        int PrsMutedBitMap { get; set; }
        int PrsNumOfCellSpecifcBitMaps { get; set; }
        int PrsPeriodicity { get; set; }
        int[] PrsNumOfConsecutiveDLSubframes { get; set; }
        int PrsOffset { get; set; }
    }
}
