// Stand-in for the host platform's services: Constraints (Keysight.SA.InstConf.Interfaces.Measurements).
namespace Keysight.SA.InstConf.Interfaces.Measurements
{
    public class Constraints
    {
        public static object DemodType { get; set; }
        public static object ExtendedCpFlag { get; set; }
        public static object SpectrumDomain { get; set; }
    }
}
