// Stand-in for the host platform's graphs and drawing engine: GpsaDemodResultType (Agilent.TMFrameworkInternal.DataVisualization).
namespace Agilent.TMFrameworkInternal.DataVisualization
{
    public enum GpsaDemodResultType
    {
        EvmRms,
    }
}
