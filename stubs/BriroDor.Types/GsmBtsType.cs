// Stand-in for the host platform's data model: GsmBtsType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmBtsType
    {
        Normal,
        MicroBts,
        MicroRrh,
        MicroBbu,
        Pico,
        Micro1,
        Micro2,
        Micro3,
    }
}
