// Stand-in for the host platform's command (SCPI) and UI layer: Averaging (Keysight.SA.UI.Tabbed).
namespace Keysight.SA.UI.Tabbed
{
    public class Averaging
    {
        public static object AverageType { get; set; }
        public static void DoAverage(object a0, global::Agilent.Common.MemoryManager.ArraySegmentEx<float> a1, int a2, int a3, object a4) { }
    }
}
