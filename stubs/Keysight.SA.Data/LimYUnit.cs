// Stand-in for the host platform's data model: LimYUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LimYUnit
    {
        dBc,
    }
}
