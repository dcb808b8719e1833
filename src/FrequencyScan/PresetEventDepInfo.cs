/*
 * Subscribes OnChanged to the application's Presetted event, so a preset reaches every dependency
 * info that lists this type as a superior. One constructor reaches the application through the
 * measurement.
 */
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.FrequencyScan
{
    public class PresetEventDepInfo : DependencyInfo
    {
		
		#region Methods.
		
		public PresetEventDepInfo(MeasurementBase meas, EventConnectionManager eventsManager)
		{
			eventsManager.Add(meas.ParentApplication, OnChanged, "Presetted");
		}
        
        public PresetEventDepInfo(IApplication app, EventConnectionManager eventsManager)
        {
            eventsManager.Add(app, OnChanged, "Presetted");
        }
		
		#endregion
    }
}
