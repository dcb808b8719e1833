// Stand-in for the host platform's data model: VisaInterop (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    /// <summary>
    /// Every member here is empty, unlike the VISA functions it is named after: viOpenDefaultRM
    /// opens no session, viFindRsrc returns 0 and leaves findList, count and description as passed,
    /// and viFindNext returns null and fills no description.
    /// </summary>
    public class VisaInterop
    {
        public static void viClose(int findList) { }
        public static object viFindNext(int findList, global::System.Text.StringBuilder description) { return default(object); }
        public static int viFindRsrc(int resourceManager, string expression, ref int findList, ref int count, global::System.Text.StringBuilder description) { return default(int); }
        public static void viOpenDefaultRM(ref int resourceManager) { }
    }
}
