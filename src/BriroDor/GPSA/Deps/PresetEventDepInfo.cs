using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.GPSA.Deps
{
    /// <summary>
    /// Dependency info used to detect presets.
    /// </summary>
    public class PresetEventDepInfo : DependencyInfo
    {
        /// <summary>
        /// Public constructor.
        /// </summary>
        public PresetEventDepInfo(MeasurementBase meas)
        {
            // Both constructors subscribe OnChanged to the application's preset event, so any
            // preset marks this dependency changed.
            meas.ParentApplication.Presetted +=
                new EventHandler(OnChanged);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PresetEventDepInfo(IApplication app)
        {
            app.Presetted += OnChanged;
        }
	
    }
}
