// Stand-in for the host platform's swept analyzer engine: PkSearchDelegate (BriroDor.GPSA), what the
// engine tells its listeners when a peak search ends: whether a peak was found, the one-based
// marker that searched, and the kind of search.
using Keysight.SA.Data;

namespace BriroDor.GPSA
{
    public delegate void PkSearchDelegate(bool found, int selectedMarker, PeakSearchType pkType);
}
