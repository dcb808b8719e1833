using BriroDor.Application;
using Common.DR;
using System;
using System.Diagnostics.CodeAnalysis;
namespace BriroDor.Measurements
{
    /// <summary>
    /// Video-A Specific
    /// </summary>
    public class VideoPresetEventDepInfo : DependencyInfo
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas">The Measurement</param>
        public VideoPresetEventDepInfo(MeasurementBase meas)
            : base()
        {
            // Subscribing marks this dependency changed on every application preset; the handler
            // is never removed.
            meas.ParentApplication.Presetted += new EventHandler(this.OnChanged);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="app">The Application</param>
        public VideoPresetEventDepInfo(IApplication app)
            : base()
        {
            app.Presetted += new EventHandler(this.OnChanged);
        }
    }
}
