/*
 * Contract for putting gate settings into a swept-bucket request. It exposes the
 * ISweptBucketRequestWrapper, resets it, previews the settings as CompleteEventArgs, and sets gate
 * compensation, delay, length, RBW, filter type and gate method. Most setters take an
 * IDataDictionary, and filter type and gate method also accept enum values directly.
 */
using Agilent.Physics;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    public interface ISOAppsGateUtility
    {
        ISweptBucketRequestWrapper Request
        { get; }

        void ResetRequest();
        Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings();

        void SetGateCompensationMode(BriroDor.InstInterfaces.IDataDictionary dataDictionary);
        void SetGateDelay(IDataDictionary dataDictionary);
        void SetGateLength(IDataDictionary dataDictionary);
        void SetRbw(IDataDictionary dataDictionary);
        void SetFilterType(IDataDictionary dataDictionary);
        void SetFilterType(RBWType filterType);
        void SetGateMethod(GateMethod gateMethod);
    }
}
