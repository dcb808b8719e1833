// Stand-in for the host platform's data model: OutputDepFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OutputDepFactory
    {
        public static global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo AddDeferredDeps(object p0, object p1, global::BriroDor.Types.AnalogOutDepInfo p2, global::Keysight.SA.Data.AnalogOutConflictDepInfo p3) { return default(global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo); }
        public static void AddDeferredDepsWithoutSystemIOProperties(object p0, object p1, global::BriroDor.Types.AnalogOutDepInfo p2, global::Keysight.SA.Data.AnalogOutConflictDepInfo p3) { }
        public static void AddDeps(object p0, object p1, object p2, object p3) { }
        public static void AddInitialDeps(object p0, object p1, object p2) { }
    }
}
