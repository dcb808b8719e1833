/*
 * Event data telling where a diagnostic acquisition takes its physics source: the location type,
 * the location string, the signal input and the simulation type. When a Lan or File source has no
 * location, the constructor falls back to Simulation and writes that choice back to the given
 * parameter group.
 */
using System;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;

namespace BriroDor.Measurements
{
    public class DiagAcqEventArgs : EventArgs, IDiagAcq
    {
        public LocationType PhysicsSourceLocationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public SignalInput SignalInput { get; set; }
        public SimulationType SimulationType { get; set; }

        public DiagAcqEventArgs(ParamGroupDiagAcq paramGroupDiagAcq, LocationType physicsSourceLocationType, string physicsSourceLocation, SignalInput signalInput, SimulationType simulationType)
        {
            // Only a null location triggers the fallback; an empty string keeps Lan or File. The
            // parameter group is used only in these branches, so it is read nowhere else.
            if (physicsSourceLocationType == LocationType.Lan && physicsSourceLocation == null)
            {      
                physicsSourceLocationType = LocationType.Simulation;
                paramGroupDiagAcq.PhysicsSourceLocationType = physicsSourceLocationType;
            }            
            else if (physicsSourceLocationType == LocationType.File && physicsSourceLocation == null)
            {
                physicsSourceLocationType = LocationType.Simulation;
                paramGroupDiagAcq.PhysicsSourceLocationType = physicsSourceLocationType;
            }
            PhysicsSourceLocationType = physicsSourceLocationType;
            PhysicsSourceLocation = physicsSourceLocation;
            SignalInput = signalInput;
            SimulationType = simulationType;
        }
    }
}
