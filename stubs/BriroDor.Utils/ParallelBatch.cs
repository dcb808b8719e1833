// Stand-in for the host platform's services: ParallelBatch (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ParallelBatch
    {
        public static void For(int a0, int a1, global::System.Action a2, global::System.Action<object, object, object> a3, global::System.Action<object> a4) { }
    }
}
