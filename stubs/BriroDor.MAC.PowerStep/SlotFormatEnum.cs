// Stand-in for the host platform's measurement engines and signal processing: SlotFormatEnum (BriroDor.MAC.PowerStep).
namespace BriroDor.MAC.PowerStep
{
    public enum SlotFormatEnum
    {
        None,
    }
}
