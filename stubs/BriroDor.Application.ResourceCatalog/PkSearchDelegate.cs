// Stand-in for the host platform's services: PkSearchDelegate (BriroDor.Application.ResourceCatalog),
// the report of a finished peak search: whether a peak was found, on which marker, and the search type.
namespace BriroDor.Application.ResourceCatalog
{
    public delegate void PkSearchDelegate(bool found = false, int selectedMarker = 0, global::Keysight.SA.Data.PeakSearchType pkType = default);
}
