// Stand-in for the host platform's measurement engines and signal processing: AvgSlotTypeEnum (BriroDor.MAC).
// The 1xEV-DO rho engine's averaged part of a slot, numbered as the rho measurement's Avg Slots setting that is cast to it.
namespace BriroDor.MAC
{
    public enum AvgSlotTypeEnum
    {
        FirstHalfSlot = 0,
        SecondHalfSlot = 1,
        Fullslot = 2,
    }
}
