// Stand-in for the host platform's measurement engines and signal processing: LogPlot (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class LogPlot
    {
        public enum StaticLoModeType
        {
        }
    }
}
