// Stand-in for the host platform's data model: NormalHigh (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum NormalHigh
    {
        NORMAL,
        Normal,
    }
}
