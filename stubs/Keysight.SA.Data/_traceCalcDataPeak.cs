// Stand-in for the host platform's data model: _traceCalcDataPeak (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class _traceCalcDataPeak
    {
        public static object Length { get; set; }
    }
}
