/*
 * Declares the contract for a SEM gate helper: setters for span, frequency, bandwidth, detector,
 * sweep, trigger and gate values, plus a Request wrapper property, ResetRequest and
 * PreviewSettings, which returns CompleteEventArgs. Several setters are overloaded to take a
 * direct value, a parameter object or an IDataDictionary. The aliases pin IDataDictionary and
 * LOMode to one namespace each.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.SAPhysics.SweptBuckets;
using System;
using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;
using Agilent.Physics;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.Sem
{
    public interface ISemGateUtility
    {
        void SetFilterType(IEnumParameter filterType);

        RadioDevice GetRadioDevice(IDataDictionary dataDictionary);

        void SetRbw(double rbw);

        void SetCenterFrequency(double centerFrequency);

        void SetDataAmount(int sweepPoints);

        void SetDetectorMode1(DetectorMode detector);

        void SetFrameTrigSync(IEnumParameter frameTrigSync);

        void SetGateSource(IEnumParameter gateSource);

        void SetGateType(IEnumParameter gateControl);

        void SetLOMode(LOMode  loMode);

        void SetSpan(double span);

        void SetSweepTime(double sweepTime);

        void SetTGState(Boolean tgState);

        void SetVideoBW1(double vbw);

        ISweptBucketRequestWrapper Request { get; }

        void ResetRequest();

        CompleteEventArgs PreviewSettings();

        void SetGateCompensationMode(IDataDictionary dataDictionary);

        void SetGateDelay(IDataDictionary dataDictionary);

        void SetGateLength(IDataDictionary dataDictionary);

        void SetRbw(IDataDictionary dataDictionary);

        /// <summary>
        /// SetFilterType has four overloads, taking IEnumParameter, FilterType, IDataDictionary or
        /// RBWType; the compiler picks one by the argument's static type.
        /// </summary>
        void SetFilterType(FilterType filterType);

        void SetFilterType(IDataDictionary dataDictionary);

        void SetGateSource(IIntParameter pxiBackplaneTriggerLine);

        void SetFilterType(RBWType filterType);

        void SetGateMethod(GateMethod gateMethod);
    }
}
