// Stand-in for the host platform's graphs and drawing engine: CalcDataCompressType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum CalcDataCompressType
    {
        Export,
        PeakSegment,
    }
}
