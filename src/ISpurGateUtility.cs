/*
 * Contract for configuring spur gate settings on a swept-bucket request. It has the same request,
 * reset, preview and gate setters as ISOAppsGateUtility, plus per-range setters for center
 * frequency, span, RBW, VBW, sweep time, sweep points, filter type, LO mode and detector.
 */
using Agilent.Physics;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.InstInterfaces;
using Agilent.SAPhysics;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    public interface ISpurGateUtility
    {
        /// <summary>
        /// Each range setter takes an int index as well as the dictionary, unlike the gate setters
        /// below.
        /// </summary>
        void SetRangeCenterFrequency(IDataDictionary dataDictionary, int index);
        void SetRangeSpan(IDataDictionary dataDictionary, int index);
        void SetRangeRbw(IDataDictionary dataDictionary, int index);
        void SetRangeVbw(IDataDictionary dataDictionary, int index);
        void SetRangeSweepTime(IDataDictionary dataDictionary, int index);
        void SetRangeSweepPoints(IDataDictionary dataDictionary, int index);
        void SetRangeFilterType(IDataDictionary dataDictionary, int index);
        void SetRangeLOMode(IDataDictionary dataDictionary, int index);
        void SetRangeDetector(IDataDictionary dataDictionary, int index);

        ISweptBucketRequestWrapper Request
        { get; }

        void ResetRequest();
        Agilent.SAPhysics.SweptBuckets.CompleteEventArgs PreviewSettings();

        void SetGateCompensationMode(IDataDictionary dataDictionary);
        void SetGateDelay(IDataDictionary dataDictionary);
        void SetGateLength(IDataDictionary dataDictionary);
        void SetRbw(IDataDictionary dataDictionary);
        void SetFilterType(IDataDictionary dataDictionary);
        /// <summary>
        /// Overload that takes an RBWType directly rather than an IDataDictionary.
        /// </summary>
        void SetFilterType(RBWType filterType);
        void SetGateMethod(GateMethod gateMethod);

    }
}
