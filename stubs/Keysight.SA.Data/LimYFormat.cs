// Stand-in for the host platform's data model: LimYFormat (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LimYFormat
    {
        LimOnly,
    }
}
