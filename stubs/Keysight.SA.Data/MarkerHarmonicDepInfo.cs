// Stand-in for the host platform's data model: MarkerHarmonicDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MarkerHarmonicDepInfo : global::Common.DR.DependencyInfo
    {
    }
}
