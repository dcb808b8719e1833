// Stand-in for the host platform's data model: Mcs (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum Mcs
    {
    }
}
