// Stand-in for the host platform's services: InterfaceDictionary (BriroDor.Application).
namespace BriroDor.Application
{
    public class InterfaceDictionary
    {
        public static void Add(global::System.Type a0, global::BriroDor.Application.MeasurementBase a1) { }
        public static void Add(global::System.Type a0, global::Keysight.SA.Data.IZeroSpanTraceHolder a1) { }
    }
}
