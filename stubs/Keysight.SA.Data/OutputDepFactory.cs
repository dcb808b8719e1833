// Stand-in for the host platform's data model: OutputDepFactory (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class OutputDepFactory
    {
        // Adds the analog output's conflict rule and the rule that restarts the measurement when a system output
        // setting changes, and hands the latter back for the measurement to hook.
        public static global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo AddDeferredDeps(object measurement, object dependencyResolver, global::BriroDor.Types.AnalogOutDepInfo analogOutDepInfo, global::Keysight.SA.Data.AnalogOutConflictDepInfo analogOutConflictDepInfo)
        {
            var abortRestart = new global::Keysight.SA.Data.SystemIOPropertiesAbortRestartDepInfo(measurement as global::BriroDor.Application.IMeasurement);
            (dependencyResolver as global::Common.DR.DependencyResolver)?.Add(analogOutConflictDepInfo);
            (dependencyResolver as global::Common.DR.DependencyResolver)?.Add(abortRestart);
            return abortRestart;
        }
        public static void AddDeferredDepsWithoutSystemIOProperties(object measurement, object dependencyResolver, global::BriroDor.Types.AnalogOutDepInfo analogOutDepInfo, global::Keysight.SA.Data.AnalogOutConflictDepInfo analogOutConflictDepInfo) { }
        public static void AddDeps(object p0, object p1, object p2, object p3) { }
        public static void AddInitialDeps(object measurement, object dependencyResolver, object statusBitsManager) { }
    }
}
