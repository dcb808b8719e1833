/*
 * Keeps list-valued sweep settings in step with single-value settings, and resets or clamps
 * related values. Four list objects each pair with a single-value object. When Adjust runs with a
 * dependency-resolver instigator, it replaces the whole list with a one-element list built from
 * the single value. The trigger slope and trigger source objects also copy the list's first entry
 * into the single value on FirstChange. Other classes rebuild EXM center-frequency limits and
 * defaults from hardware limits, manage a phase-noise optimization with an auto flag, and clamp
 * the first PXI trigger line to 0..7.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Common.DR;

using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.GPSA;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using IBaseFactory = BriroDor.Instrument.IBaseFactory;

namespace BriroDor.Measurements.ListSweep
{
    public class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo
    {

        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic)
        {
        }

        /// <summary>
        /// Applies new clip limits to the EXM input-tracking center frequency, and sets its default
        /// to the middle of the hardware range from the active database.
        /// </summary>
        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue)
        {
            InputFreqSetParameter inputTrackingCfParam = _dic.SafeGet<InputFreqSetParameter>("InputTrackingCf");
            IListParameter FreqListParam = _dic.SafeGet<IListParameter>("FreqList");
            IIntParameter ListLengthParam = _dic.SafeGet<IIntParameter>("ListLength");
            IEnumParameter inputPort = _dic.SafeGet<IEnumParameter>("Input Port");
            double[] FreqValue = new double[ListLengthParam.Value];

            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");
            double exmCfHwMin = (double)activeDB["ExmCfHwMin"];
            double exmCfHwMax = (double)activeDB["ExmCfHwMax"];
            // Midpoint of the hardware range. For example, limits of 1 GHz and 3 GHz give a 2 GHz
            // default.
            double defaultValue = (exmCfHwMin + exmCfHwMax) / 2;

            // The tracking parameter is refreshed before the per-input EXM parameter is fetched
            // from it, so the limits and default below are applied to the current object.
            inputTrackingCfParam.Refresh();
            IFrequencyParameter exmCf = (IFrequencyParameter)inputTrackingCfParam.GetParameter((SignalInput)SignalInput.EXM);
            FreqAdjUtilities.SafeSetMinMaxValue(exmCf, clipMin, clipMax);
            exmCf.DefaultValue = defaultValue;

            // Set the value to default value only when isNeedToUpdateCfValue is true
            if (isNeedToUpdateCfValue)
            {
                exmCf.Value = exmCf.DefaultValue;
                // Compared via object.Equals, so the stored port value must match SignalInput.EXM
                // in both type and value. The frequency list is rewritten only when EXM is the
                // active input.
                if (((object)inputPort.Value).Equals(SignalInput.EXM))
                {
                    UpdateFreqList(exmCf.Value);
                }
            }
        }

        /// <summary>
        /// Builds a list as long as ListLength with every entry set to the given frequency. A
        /// length of 0 produces an empty list.
        /// </summary>
        private void UpdateFreqList(double defaultValue)
        {
            IListParameter FreqListParam = _dic.SafeGet<IListParameter>("FreqList");
            IIntParameter ListLengthParam = _dic.SafeGet<IIntParameter>("ListLength");
            double[] FreqValue = new double[ListLengthParam.Value];
            for (int i = 0; i < FreqValue.Length; i++)
            {
                FreqValue[i] = defaultValue;
            }
            FreqListParam.Value = new ListValue(FreqValue);
        }
    }

    public class PhaseNoiseOptDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_auto;
        /// <summary>
        /// ConnectDataTouchedEvent is called after the auto flag is cached, so the field is set
        /// before that call.
        /// </summary>
        public PhaseNoiseOptDepInfo(IDataDictionary info)
            : base(info["LSPhaseNoiseOpt"], info, m_sups)
        {
            m_auto = _data.SafeGet<IBooleanParameter>("LSPhaseNoiseOptAuto");

            ConnectDataTouchedEvent();
        }

        public override void FirstChange()
        {
            // Only the auto flag is cleared here; base.FirstChange is not called.
            m_auto.Value = false;
        }
        public override void Adjust()
        {
            // With auto on, the value is forced to the low-phase-noise optimization, stored as an
            // int. With auto off, the user's choice is kept.
            if (m_auto.Value)
            {
                _externalObj.Value = (int)SweepOptimizations.LowPhaseNoiseSweep;
            }
        }

        static private Type[] m_sups = new Type[] { typeof(PhaseNoiseOptAutoDepInfo) };
    }

    public class PhaseNoiseOptAutoDepInfo : DataObjDepInfo
    {
        public PhaseNoiseOptAutoDepInfo(IDataDictionary info)
            : base(info["LSPhaseNoiseOptAuto"], info, m_sups)
        {
        }

        /// <summary>
        /// An empty type array, so this object passes no dependency types to the base.
        /// </summary>
        static private Type[] m_sups = new Type[0];
    }

    public class SweepTimeDepInfo : DataObjDepInfo
    {
        private IListParameter m_sweepTime;
        private IDoubleParameter m_rsGateLength;
        public SweepTimeDepInfo(IDataDictionary info)
            : base(info["SweepTimeList"], info, m_sups)
        {
            m_sweepTime = (IListParameter)_externalObj;
            m_rsGateLength = (IDoubleParameter)info["RSGatelength"];
        }
        public override void Adjust()
        {
            // With no instigator the list is left as is. Otherwise a list of any length collapses
            // to one entry holding the gate length.
            if (_dependencyResolver.Instigator != null)
            {
                double[] tmp = new double[1];
                tmp[0] = m_rsGateLength.Value;
                m_sweepTime.Value = new ListValue(tmp);
            }
        }
        static private Type[] m_sups = new Type[] { typeof(RSGateLengthDepInfo) };
    }

    public class RSGateLengthDepInfo : DataObjDepInfo
    {
        public RSGateLengthDepInfo(IDataDictionary info)
            : base(info["RSGatelength"], info, m_sups)
        {
        }

        static private Type[] m_sups = new Type[0];
    }

    public class TrigDelayDepInfo : DataObjDepInfo
    {
        private IListParameter m_trigDelay;
        private IDoubleParameter m_rsTrigDelay;
        public TrigDelayDepInfo(IDataDictionary info)
            : base(info["TrigDelayList"], info, m_sups)
        {
            m_trigDelay = (IListParameter)_externalObj;
            m_rsTrigDelay = (IDoubleParameter)info["RSTrigOffset"];
        }
        public override void Adjust()
        {
            // Mirrors the sweep-time rule: the delay list becomes a single entry holding
            // RSTrigOffset, and only when an instigator exists.
            if (_dependencyResolver.Instigator != null)
            {
                double[] tmp = new double[1];
                tmp[0] = m_rsTrigDelay.Value;
                m_trigDelay.Value = new ListValue(tmp);
            }
        }
        static private Type[] m_sups = new Type[] { typeof(RSTrigDelayDepInfo) };
    }

    public class RSTrigDelayDepInfo : DataObjDepInfo
    {
        public RSTrigDelayDepInfo(IDataDictionary info)
            : base(info["RSTrigOffset"], info, m_sups)
        {
        }

        static private Type[] m_sups = new Type[0];
    }

    public class TrigSlopeDepInfo : DataObjDepInfo
    {
        private IListParameter m_trigSlope;
        private IEnumParameter m_rsTrigSlope;
        public TrigSlopeDepInfo(IDataDictionary info)
            : base(info["TrigSlopeList"], info, m_sups)
        {
            m_trigSlope = (IListParameter)_externalObj;
            m_rsTrigSlope = (IEnumParameter)info["RSTrigSlope"];
        }
        public override void FirstChange()
        {
            // Copies the first slope in the list into the single slope on first change. An empty
            // list leaves the single value untouched, and base.FirstChange is not called.
            if (m_trigSlope.Value.Length > 0)
            {
                m_rsTrigSlope.Value = m_trigSlope.Value[0];
            }
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                // Writing back replaces the whole list. For example, [Positive, Negative] becomes
                // a one-entry list holding the single slope.
                Slope[] val = new Slope[1];
                val[0] = (Slope)m_rsTrigSlope.Value;
                m_trigSlope.Value = new ListValue(val);
            }
        }
        static private Type[] m_sups = new Type[] { typeof(RSTrigSlopeDepInfo) };
    }

    public class RSTrigSlopeDepInfo : DataObjDepInfo
    {
        public RSTrigSlopeDepInfo(IDataDictionary info)
            : base(info["RSTrigSlope"], info, m_sups)
        {
        }

        static private Type[] m_sups = new Type[0];
    }

    public class TrigSourceDepInfo : DataObjDepInfo
    {
        private IListParameter m_trigSource;
        private IEnumParameter m_rsTrigSource;
        public TrigSourceDepInfo(IDataDictionary info)
            : base(info["TrigSourceList"], info, m_sups)
        {
            m_trigSource = (IListParameter)_externalObj;
            m_rsTrigSource = (IEnumParameter)info["RSTrigSource"];
        }
        public override void FirstChange()
        {
            base.FirstChange();
            if (m_trigSource.Value.Length > 0)
            {
                // Maps the first list entry to the single trigger source: External1 becomes
                // External, Burst becomes IFPower, FreeRun and Video keep their names, and
                // anything else becomes FreeRun.
                switch ((LSTrigSource)m_trigSource.Value[0])
                {
                    case LSTrigSource.External1:
                        m_rsTrigSource.Value = RSTrigSource.External;
                        break;
                    case LSTrigSource.FreeRun:
                        m_rsTrigSource.Value = RSTrigSource.FreeRun;
                        break;
                    case LSTrigSource.Burst:
                        m_rsTrigSource.Value = RSTrigSource.IFPower;
                        break;
                    case LSTrigSource.Video:
                        m_rsTrigSource.Value = RSTrigSource.Video;
                        break;
                    default:
                        m_rsTrigSource.Value = RSTrigSource.FreeRun;
                        break;
                }
            }
        }
        public override void Adjust()
        {
            if (_dependencyResolver.Instigator != null)
            {
                LSTrigSource[] val = new LSTrigSource[1];
                // The reverse of the mapping in FirstChange. Because unmatched list values became
                // FreeRun there, a round trip turns them into FreeRun in the list as well.
                switch ((RSTrigSource)m_rsTrigSource.Value)
                {
                    case RSTrigSource.External:
                        val[0] = LSTrigSource.External1;
                        break;
                    case RSTrigSource.FreeRun:
                        val[0] = LSTrigSource.FreeRun;
                        break;
                    case RSTrigSource.IFPower:
                        val[0] = LSTrigSource.Burst;
                        break;
                    case RSTrigSource.Video:
                        val[0] = LSTrigSource.Video;
                        break;
                    default:
                        val[0] = LSTrigSource.FreeRun;
                        break;
                }
                m_trigSource.Value = new ListValue(val);
            }
        }
        static private Type[] m_sups = new Type[] { typeof(RSTrigSourceDepInfo) };
    }

    public class RSTrigSourceDepInfo : DataObjDepInfo
    {
        public RSTrigSourceDepInfo(IDataDictionary info)
            : base(info["RSTrigSource"], info, m_sups)
        {
        }

        static private Type[] m_sups = new Type[0];
    }

    public class PxiBackPlaneTrigLineDepInfo : DataObjDepInfo
    {
        private IListParameter m_pxiTrigLine;

        /// <summary>
        /// Inclusive bounds for the first PXI trigger line.
        /// </summary>
        private const int MAXLINENUMBER = 7;
        private const int MINLINENUMBER = 0;
        public PxiBackPlaneTrigLineDepInfo(IDataDictionary info)
            : base(info["Pxi BackPlane Trigger Line List"], info, m_sups)
        {
            m_pxiTrigLine = (IListParameter)_externalObj;
        }
        public override void FirstChange()
        {
            base.FirstChange();
            // Only the first entry is checked, and only on first change. An empty list is left
            // alone.
            if (m_pxiTrigLine.Value.Length > 0)
            {
                int tempLine = (int)m_pxiTrigLine.Value[0];
                bool lineChanged = false;

                if (tempLine < MINLINENUMBER)
                {
                    tempLine = MINLINENUMBER;
                    lineChanged = true;
                }
                else if (tempLine > MAXLINENUMBER)
                {
                    tempLine = MAXLINENUMBER;
                    lineChanged = true;
                }
                // The list is rewritten only when clamping changed the line. A first entry of 9
                // becomes 7 and -2 becomes 0, and the rewritten list holds just that one entry.
                if (lineChanged)
                {
                    int[] val = new int[1];
                    val[0] = tempLine;
                    m_pxiTrigLine.Value = new ListValue(val);
                }
            }
        }
        static private Type[] m_sups = new Type[0];
    }
}
