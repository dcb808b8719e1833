// Stand-in for the host platform's data model: GsmSubblockType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GsmSubblockType
    {
        Lower,
        Upper,
    }
}
