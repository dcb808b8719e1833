// Stand-in for the host platform's data model: LimYSide (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LimYSide
    {
        Bottom,
    }
}
