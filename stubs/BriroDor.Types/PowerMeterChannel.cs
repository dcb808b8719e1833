// Stand-in for the host platform's data model: PowerMeterChannel (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowerMeterChannel
    {
        Channel1,
        B,
        A,
    }
}
