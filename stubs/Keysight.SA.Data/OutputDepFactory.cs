// Stand-in for the host platform's data model: OutputDepFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OutputDepFactory
    {
        // Adds the analog output's conflict rule and the rule that restarts the measurement when a system output
        // setting changes, and hands the latter back for the measurement to hook.
        public static global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo AddDeferredDeps(object p0, object p1, global::BriroDor.Types.AnalogOutDepInfo p2, global::Keysight.SA.Data.AnalogOutConflictDepInfo p3)
        {
            var abortRestart = new global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo(p0 as global::BriroDor.Application.IMeasurement);
            (p1 as global::Common.DR.DependencyResolver)?.Add(p3);
            (p1 as global::Common.DR.DependencyResolver)?.Add(abortRestart);
            return abortRestart;
        }
        public static void AddDeferredDepsWithoutSystemIOProperties(object p0, object p1, global::BriroDor.Types.AnalogOutDepInfo p2, global::Keysight.SA.Data.AnalogOutConflictDepInfo p3) { }
        public static void AddDeps(object p0, object p1, object p2, object p3) { }
        public static void AddInitialDeps(object p0, object p1, object p2) { }
    }
}
