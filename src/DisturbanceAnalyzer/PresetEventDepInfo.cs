/*
 * Turns the application's Presetted event into a dependency change by registering OnChanged with
 * the event connection manager, so dependants such as RbwDepInfo can list it as a superior. The
 * application is taken either from a measurement or given directly.
 */
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class PresetEventDepInfo : DependencyInfo
    {
        public PresetEventDepInfo(MeasurementBase meas, EventConnectionManager eventsManager)
        {
            eventsManager.Add(meas.ParentApplication, OnChanged, "Presetted");
        }

        public PresetEventDepInfo(IApplication app, EventConnectionManager eventsManager)
        {
            eventsManager.Add(app, OnChanged, "Presetted");
        }
    }
}
