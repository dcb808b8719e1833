// Stand-in for the host platform's measurement engines and signal processing: AvgSlotTypeEnum (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class AvgSlotTypeEnum
    {
    }
}
