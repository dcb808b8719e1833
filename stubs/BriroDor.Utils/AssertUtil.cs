// Stand-in for the host platform's services: AssertUtil (BriroDor.Utils), debug assertions.
using System.Diagnostics;

namespace BriroDor.Utils
{
    public class AssertUtil
    {
        public static void Assert(bool condition, bool debugOnly) => Debug.Assert(condition);
        public static void DebugAssert(bool condition) => Debug.Assert(condition);
        public static void DebugAssert(string message) => Debug.Fail(message);
        public static void DebugAssert(string message, bool condition) => Debug.Assert(condition, message);
        public static void DebugAssert(string message, bool condition, string detail) => Debug.Assert(condition, message, detail);
        public static void DebugAssert(string message, bool condition, System.Exception exception) => Debug.Assert(condition, message, exception?.ToString());
        public static void DebugAssert(string message, bool condition, string detail, string source) => Debug.Assert(condition, message, source + ": " + detail);
        public static void DebugAssert(string message, bool condition, string detail, string source, System.Exception exception) => Debug.Assert(condition, message, source + ": " + detail + " " + exception);
        public static void InvalidValue(string name) => Debug.Fail("Invalid value: " + name);
    }
}
