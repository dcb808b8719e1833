/*
 * Specializes the GPSA engine for RTSA by overriding the user-trace factory so the engine builds
 * an RtsaUserTraceHandler, with its trace sizing and storage wiring, instead of the base handler;
 * construction is passed straight through.
 */
using System.Collections;
using BriroDor.GPSA;
using BriroDor.MAC;
using BriroDor.Physics;
using PhysicsObject = Agilent.Physics.PhysicsObject;
using Agilent.Physics;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Rtsa
{
    public class RtsaEngine : BriroDor.GPSA.GpsaEngine
    {
        public RtsaEngine(PhysicsRequestFactory acqSource, Hashtable platformConfig, ArrayManagerObserver parentArrManObserver, int numUserTraces)
            : base(acqSource, platformConfig, parentArrManObserver, numUserTraces)
        {
        }

        protected override UserTraceHandler CreateUserTraceHandler(int numOfTraces, ISpectrum[] sourceTraces, Utils.TraceStorage traceStorage)
        {
            return new RtsaUserTraceHandler(numOfTraces, sourceTraces, traceStorage);
        }
    }
}
