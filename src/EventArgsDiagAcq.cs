/*
 * Carries one diagnostic acquisition's physics source type and location, signal input and
 * simulation type as event data. It turns a file or library source that has no location into a
 * remote source when it is built.
 */
using System;
using BriroDor.Application;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class EventArgsDiagAcq : EventArgs, IDiagAcq
    {
        public LocationType PhysicsSourceLocationType
        {
            get;
            set;
        }

        public string PhysicsSourceLocation
        {
            get;
            set;
        }

        public SignalInput SignalInput
        {
            get;
            set;
        }

        public SimulationType SimulationType
        {
            get;
            set;
        }

        public EventArgsDiagAcq(DiagAcqParamEventHandlers diagAcqParamHandlers, LocationType physicsSourceLocationType, string physicsSourceLocation, SignalInput signalInput, SimulationType simulationType)
        {
            // Only the File and Library types need a location. With a null location the type
            // becomes Remote, so (Library, null) gives Remote while the location stays null.
            if (physicsSourceLocationType == LocationType.File && physicsSourceLocation == null)
            {
                // Physics is looking for a non-existent source. Switch to remote acquisition.
                physicsSourceLocationType = LocationType.Remote;
                // Writes the switch back into the handlers object so that it matches this event's
                // type. diagAcqParamHandlers is used only on these two paths, so it must be
                // non-null only when one of them runs.
                diagAcqParamHandlers.PhysicsSourceLocationType = physicsSourceLocationType;
            }
            else if (physicsSourceLocationType == LocationType.Library && physicsSourceLocation == null)
            {
                // Physics is looking for a non-existent source. Switch to remote acquisition.
                physicsSourceLocationType = LocationType.Remote;
                diagAcqParamHandlers.PhysicsSourceLocationType = physicsSourceLocationType;
            }

            // These are set after the check, so the properties hold the corrected type. The
            // setters are public, so the values can be changed after construction.
            PhysicsSourceLocationType = physicsSourceLocationType;
            PhysicsSourceLocation = physicsSourceLocation;
            SignalInput = signalInput;
            SimulationType = simulationType;
        }
    }
}
