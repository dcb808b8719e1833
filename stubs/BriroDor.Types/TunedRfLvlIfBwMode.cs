// Stand-in for the host platform's data model: TunedRfLvlIfBwMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum TunedRfLvlIfBwMode
    {
    }
}
