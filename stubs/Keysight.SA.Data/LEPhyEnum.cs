// Stand-in for the host platform's data model: LEPhyEnum (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LEPhyEnum
    {
        LE1M,
        LE2M,
        LECoded,
    }
}
