/*
 * Declares the dependency entries for a Bluetooth measurement's parameters, each bound to one
 * entry of the data dictionary by its key string. Most classes only hand that entry to the base
 * and carry no logic. Two of them derive a value: the average state follows the measurement
 * method, and the average number follows the sweep count. Each one names the entry it reads
 * through the superiors array it passes to the base. The thin wrappers in turn appear in the
 * superiors list of RestartDepInfo, so a change to any of them leads to a measurement restart.
 */
namespace BriroDor.Measurements.IbspMeasurement
{
    using System;
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    using Keysight.SA.Data;

    public class AverageStateDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names MeasMethodDepInfo as the superior of this entry, because Adjust reads MeasMethod.
        /// </summary>
        static private Type[] sups = new Type[] { typeof(MeasMethodDepInfo) };

        private IBooleanParameter m_averagestate;
        private IEnumParameter m_measMethod;

        public AverageStateDepInfo(IDataDictionary dd)
            : base(dd["Average State"], dd, sups)
        {
            // Both lookups use the `as` cast, so an entry of a different type gives null, and that
            // null only shows up as a NullReferenceException when Adjust runs.
            m_averagestate = _data["Average State"] as IBooleanParameter;
            m_measMethod = _data["MeasMethod"] as IEnumParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // The enum parameter stores an int, which is cast to MeasureMethod here. Basic turns
            // averaging on; any other method turns it off, which overwrites whatever the user set
            // for Average State.
            if((BluetoothEnums.MeasureMethod)m_measMethod.Value == BluetoothEnums.MeasureMethod.Basic)
            {
                m_averagestate.Value = true;
            }
            else
            {
                m_averagestate.Value = false;
            }
        }
    }

    public class AverageNumberDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Names SweepNumDepInfo as the superior, because Average Number is copied from SweepNum.
        /// </summary>
        static private Type[] sups = new Type[] { typeof(SweepNumDepInfo) };

        private IIntParameter m_averageNumber;
        private IIntParameter m_sweepNum;

        public AverageNumberDepInfo(IDataDictionary dd)
            : base(dd["Average Number"], dd, sups)
        {
            m_averageNumber = _data["Average Number"] as IIntParameter;
            m_sweepNum = _data["SweepNum"] as IIntParameter;
        }

        public override void Adjust()
        {
            base.Adjust();

            // After each Adjust, Average Number equals the sweep count. For example, SweepNum 10
            // gives Average Number 10, and a value the user entered is not kept.
            m_averageNumber.Value = m_sweepNum.Value;
        }
    }

    /// <summary>
    /// Each pass-through class below only registers its entry with the base, so that the entry can
    /// be named as a superior elsewhere. The key string must match the dictionary entry exactly, or
    /// the lookup fails in the constructor.
    /// </summary>
    public class FarLimitDepInfo : DataObjDepInfo
    {
        public FarLimitDepInfo(IDataDictionary dd)
            : base(dd["FarLimit"], dd)
        { }
    }

    public class NearLimitDepInfo : DataObjDepInfo
    {
        public NearLimitDepInfo(IDataDictionary dd)
            : base(dd["NearLimit"], dd)
        { }
    }

    public class RelativeLimitDepInfo : DataObjDepInfo
    {
        public RelativeLimitDepInfo(IDataDictionary dd)
            : base(dd["RelativeLimit"], dd)
        { }
    }

    public class TimeGuardDelayDepInfo : DataObjDepInfo
    {
        public TimeGuardDelayDepInfo(IDataDictionary dd)
            : base(dd["TimeGuardDelay"], dd)
        { }
    }

    public class SyncStepDepInfo : DataObjDepInfo
    {
        public SyncStepDepInfo(IDataDictionary dd)
            : base(dd["SyncStep"], dd)
        { }
    }

    public class PreSelectDepInfo : DataObjDepInfo
    {
        public PreSelectDepInfo(IDataDictionary dd)
            : base(dd["Preselector Adjust"], dd)
        { }
    }

    public class MaskPositionAutoDepInfo : DataObjDepInfo
    {
        public MaskPositionAutoDepInfo(IDataDictionary dd)
            : base(dd["MaskPositionAuto"], dd)
        { }
    }

    public class MaskPositionTypeDepInfo : DataObjDepInfo
    {
        public MaskPositionTypeDepInfo(IDataDictionary dd)
            : base(dd["MaskPositionType"], dd)
        { }
    }

    public class RbwFilterShapeDepInfo : DataObjDepInfo
    {
        public RbwFilterShapeDepInfo(IDataDictionary dd)
            : base(dd["Resolution Bandwidth Shape"], dd)
        { }
    }

    public class DetectTypeDepInfo : DataObjDepInfo
    {
        public DetectTypeDepInfo(IDataDictionary dd)
            : base(dd["DetectType"], dd)
        { }
    }

    public class FftOverlapDepInfo : DataObjDepInfo
    {
        public FftOverlapDepInfo(IDataDictionary dd)
            : base(dd["FftOverlapFactor"], dd)
        { }
    }

    public class DetectorRestartDepInfo : DataObjDepInfo
    {
        public DetectorRestartDepInfo(IDataDictionary dd)
            : base(dd["Detector"], dd)
        { }
    }

    public class DetectorAutoRestartDepInfo : DataObjDepInfo
    {
        public DetectorAutoRestartDepInfo(IDataDictionary dd)
            : base(dd["Detector Auto"], dd)
        { }
    }

    public class TraceTypeDepInfo : DataObjDepInfo
    {
        public TraceTypeDepInfo(IDataDictionary dd)
            : base(dd["Trace Type"], dd)
        { }
    }

    /// <summary>
    /// Registers MeasMethod so that AverageStateDepInfo can list this type as its superior.
    /// </summary>
    public class MeasMethodDepInfo : DataObjDepInfo
    {
        public MeasMethodDepInfo(IDataDictionary dd)
            : base(dd["MeasMethod"], dd)
        { }
    }

    public class RbwRestartDepInfo : DataObjDepInfo
    {
        public RbwRestartDepInfo(IDataDictionary dd)
            : base(dd["Resolution Band Width"], dd)
        { }
    }

    public class VbwRestartDepInfo : DataObjDepInfo
    {
        public VbwRestartDepInfo(IDataDictionary dd)
            : base(dd["Video Bandwidth"], dd)
        { }
    }

    public class LimitTestStateDepInfo : DataObjDepInfo
    {
        public LimitTestStateDepInfo(IDataDictionary dd)
            : base(dd["LimitTestState"], dd)
        { }
    }

    /// <summary>
    /// Registers SweepNum so that AverageNumberDepInfo can list this type as its superior.
    /// </summary>
    public class SweepNumDepInfo : DataObjDepInfo
    {
        public SweepNumDepInfo(IDataDictionary dd)
            : base(dd["SweepNum"], dd)
        { }
    }

    /// <summary>
    /// The three trigger delay-compensation wrappers exist so that RestartDepInfo can list them;
    /// they keep no state of their own.
    /// </summary>
    public class External1TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public External1TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["External1 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    public class External2TriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public External2TriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["External2 Trigger Zero Span Delay Comp"], dd)
        {
        }
    }

    public class RFBurstTriggerZeroSpanDelayCompDepInfo : DataObjDepInfo
    {
        public RFBurstTriggerZeroSpanDelayCompDepInfo(IDataDictionary dd)
            : base(dd["RFBurst Trigger Zero Span Delay Comp"], dd)
        {
        }
    }
}
