// Stand-in for the host platform's data model: PeakSearchType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum PeakSearchType
    {
    }
}
