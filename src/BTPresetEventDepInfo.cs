using BriroDor.Application;
using BriroDor.MAC;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Represents the dependency of IBEMissions data objects on the power on state
    /// </summary>
    /// <remarks>
    /// Note that instigation of these dependency updates is via an event handler on the data 
    /// dictionary, therefor this dependency does not have superios.
    /// </remarks>
    public class BTPresetEventDepInfo : DependencyInfo
    {
        /// <summary>
        /// Takes an IMeasurement argument, required for application level event handling of Presetted
        /// </summary>
        /// <param name="meas"></param>
        public BTPresetEventDepInfo(IMeasurement meas) 
        {
            // Note that an IApplication instance uses Application.Instance.Presetted.  Look at the
            // implementation of NSSPutResults to see what event we're subscribing to.
            meas.ParentApplication.Presetted += OnChanged;
        }
    }

    /// <summary>
    /// Has no superiors; it is instigated by the application's measurement-swapped event and lets
    /// dependents tell a swap apart from a user change.
    /// </summary>
    public class BTMeasSwappedEventDepInfo : DependencyInfo
    {
        /// <summary>
        /// Takes an IMeasurement argument, required for application level event handling of MeasurementSwappedEvent
        /// </summary>
        /// <param name="meas"></param>
        public BTMeasSwappedEventDepInfo(IMeasurement meas)
        {
            // The subscription is never removed, so the measurement's application holds this
            // object while it lives.
            meas.ParentApplication.MeasurementSwappedEvent += OnChanged;
        }
    }
}
