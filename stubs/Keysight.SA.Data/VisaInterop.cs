// Stand-in for the host platform's data model: VisaInterop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class VisaInterop
    {
        public static void viClose(int p0) { }
        public static object viFindNext(int p0, global::System.Text.StringBuilder p1) { return default(object); }
        public static int viFindRsrc(int p0, string p1, ref int p2, ref int p3, global::System.Text.StringBuilder p4) { return default(int); }
        public static void viOpenDefaultRM(ref int p0) { }
    }
}
