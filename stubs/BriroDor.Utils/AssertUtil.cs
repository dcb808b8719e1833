// Stand-in for the host platform's services: AssertUtil (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class AssertUtil
    {
        public static void Assert(bool a0, bool a1) { }
        public static void DebugAssert(string a0) { }
        public static void DebugAssert(bool a0) { }
        public static void DebugAssert(string a0, bool a1) { }
        public static void DebugAssert(string a0, bool a1, string a2) { }
        public static void DebugAssert(string a0, bool a1, string a2, string a3) { }
        public static void DebugAssert(string a0, bool a1, string a2, string a3, global::System.Exception a4) { }
        public static void InvalidValue(string a0) { }
    }
}
