// Stand-in for the host platform's data model: ListSequencerRadioBand (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum ListSequencerRadioBand
    {
    }
}
