// Stand-in for the host platform's services: InterfaceDictionary (BriroDor.Application).
namespace BriroDor.Application
{
    public class InterfaceDictionary
    {
        public static void Add(global::System.Type interfaceType, global::BriroDor.Application.MeasurementBase implementation) { }
        public static void Add(global::System.Type interfaceType, global::Keysight.SA.Data.IZeroSpanTraceHolder implementation) { }
    }
}
