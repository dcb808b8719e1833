// Stand-in for the host platform's data model: LimUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LimUnit
    {
        LimPerTrace,
    }
}
