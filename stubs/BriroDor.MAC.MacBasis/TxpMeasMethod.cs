// Stand-in for the host platform's measurement engines and signal processing: TxpMeasMethod (BriroDor.MAC.MacBasis).
namespace BriroDor.MAC.MacBasis
{
    public enum TxpMeasMethod
    {
        NSlotAlignmentMeasBurstWidth,
        SlotTransitionFormat,
        AboveThresholdInternal,
    }
}
