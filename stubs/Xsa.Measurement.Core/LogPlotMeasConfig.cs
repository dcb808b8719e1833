// Stand-in for the host platform's services: LogPlotMeasConfig (Xsa.Measurement.Core).
namespace Xsa.Measurement.Core
{
    public class LogPlotMeasConfig : MeasConfig
    {
    }
}
