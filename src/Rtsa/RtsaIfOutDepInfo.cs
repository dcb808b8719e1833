using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics.Interfaces17;

namespace BriroDor.Measurements.Rtsa
{
    /// <remarks>
    /// This is a copy of CombinedIfOutDepInfo. We copy it here so we can change the 
    /// main IF resource to AltIf continuous 1-3 and change the stipulations to allow AltIf 1-3
    /// to coexist with IF Out and Analog Demod. (always allow SA app to use AltIf when IF Out is mode).
    /// </remarks>
    class RtsaIfOutDepInfo : CombinedIfOutDepInfo
    {
        public RtsaIfOutDepInfo(IMeasurement meas) : base(meas) { }

        /// <summary>
        /// Overrides base class's
        /// </summary>
        protected override bool ReleaseFromSystemResourceLocks(IPhysicsResourceLockProvider iprlp)
        {
            // Releases only the auxiliary IF resources, the same list that is acquired below, so
            // acquire and release stay symmetric.
            return iprlp.RemoveFromSystemResourceList(iprlp.ToResourcesToAcquireEnumList(_auxIfResourceList));
        }

        /// <summary>
        /// Overrides base class's.
        /// </summary>
        protected override bool AcquireSystemResourceLocks(IPhysicsResourceLockProvider iprlp)
        {
            // Acquires only the auxiliary IF resources; any change here must be mirrored in the
            // release above.
            return iprlp.AddToSystemResourceList(iprlp.ToResourcesToAcquireEnumList(_auxIfResourceList));
        }
    }
}
