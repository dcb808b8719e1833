// Stand-in for the host platform's data model: ComUtil (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ComUtil
    {
        public class Context : global::System.IDisposable
        {
            public void Dispose() { }
        }
        public static void ForceReleaseComObject(object comObject) { }
        public static void ForceReleaseComObject(global::Keysight.SA.Data.IMeasStep step, string name) { }
    }
}
