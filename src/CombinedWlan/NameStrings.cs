/*
 * Keeps the RF envelope display's X and Y scale parameters consistent with each other and with the
 * actual acquisition time, and defines the string keys these and other parameters are looked up
 * by. Each dependency-info class takes one parameter from an IDataDictionary by a NameStrings key
 * and hands the base class the types it depends on as m_superiors. When the dependency resolver
 * runs Adjust, the X classes recompute reference level and per-division from the acquisition time
 * while X auto-scaling is on. Manual edits of a scale value switch auto-scaling off, and a new
 * acquisition time switches X auto-scaling back on.
 */
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// Drives the X reference level from the acquisition time and the chosen reference position
    /// whenever X auto-scaling is on.
    /// </summary>
    public class XScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The X reference level parameter is passed to the base as the object this class
        /// represents and is also kept in a field so Adjust can write it. The other three
        /// parameters are only read.
        /// </summary>
        public XScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv), data, m_superiors)
        {
            m_xScaleRefLevel = data.SafeGet<IDoubleParameter>(NameStrings.XRefLevel_RfEnv);
            m_xScaleRefPos = data.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_ActualAcqTime = data.SafeGet<ITimeParameter>(NameStrings.ActualAcqTime);
        }

        public override void Adjust()
        {
            // No instigator means no known change prompted this pass, so the reference level is
            // left as it is.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            // With auto-scaling off the user's reference level is kept untouched, even if the
            // acquisition time or position changed.
            if (m_xAutoScaling.Value)
            {
                double RefValue_Left = 0.0;
                // The three candidates come from the acquisition time: for a time of 2 ms, left is
                // 0, center is 1 ms and right is 2 ms, in whatever unit the time parameter holds.
                double RefValue_Center = (double)m_ActualAcqTime.Value / 2.0;
                double RefValue_Right = (double)m_ActualAcqTime.Value;

                double RefValue = 0.0;
                // The enum parameter's value is cast to XRefPosition. Any value other than Center
                // or Right, including Left, falls to the default branch and gives 0.
                switch ((XRefPosition)m_xScaleRefPos.Value)
                {
                    case XRefPosition.Center:
                        RefValue = RefValue_Center;
                        break;
                    case XRefPosition.Right:
                        RefValue = RefValue_Right;
                        break;
                    case XRefPosition.Left:
                    default:
                        RefValue = RefValue_Left;
                        break;
                }
                // Writing here changes the X reference level parameter, which
                // XAutoScalingRfEnvDepInfo lists as a superior.
                m_xScaleRefLevel.Value = RefValue;
            }
        }

        private readonly IDoubleParameter m_xScaleRefLevel;
        private readonly IEnumParameter m_xScaleRefPos;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;

        /// <summary>
        /// Reference position, auto-scaling state and acquisition time are the inputs Adjust reads,
        /// so a change to any of them can prompt a recompute.
        /// </summary>
        private static System.Type[] m_superiors = { typeof(XScaleRefPosRfEnvDepInfo), typeof(XAutoScalingRfEnvDepInfo), typeof(ActualAcqTimeDepInfo) };
    }

    /// <summary>
    /// Sets the X scale per division so that ten divisions span the whole acquisition time while X
    /// auto-scaling is on.
    /// </summary>
    public class XScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv), data, m_superiors)
        {
            m_xScaleDiv = data.SafeGet<IDoubleParameter>(NameStrings.XScalePerDiv_RfEnv);
            m_xAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            m_ActualAcqTime = data.SafeGet<ITimeParameter>(NameStrings.ActualAcqTime);
        }

        /// <summary>
        /// Unlike the reference-level class, this Adjust does not check for an instigator, so it
        /// recomputes on every call while auto-scaling is on.
        /// </summary>
        public override void Adjust()
        {
            if (m_xAutoScaling.Value)
            {
                double StartX = 0.0;
                double StopX = m_ActualAcqTime.Value;
                // The span starts at 0, so per division is the acquisition time over 10: 2 ms
                // gives 0.2 ms per division, and a time of 0 gives 0.
                m_xScaleDiv.Value = (StopX - StartX) / 10;
            }
        }

        private readonly IDoubleParameter m_xScaleDiv;
        private readonly IBooleanParameter m_xAutoScaling;
        private readonly ITimeParameter m_ActualAcqTime;
        /// <summary>
        /// Auto-scaling state and acquisition time are the only inputs, so a change of reference
        /// position does not alter the per-division value.
        /// </summary>
        private static System.Type[] m_superiors = { typeof(XAutoScalingRfEnvDepInfo), typeof(ActualAcqTimeDepInfo) };
    }

    /// <summary>
    /// Registers the X reference position with the resolver without superiors or an Adjust
    /// override. XScaleRefLevelRfEnvDepInfo lists it so position changes reach the reference-level
    /// calculation.
    /// </summary>
    public class XScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public XScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.XRefPosition_RfEnv), data)
        {
        }
    }

    /// <summary>
    /// Switches X auto-scaling on or off depending on which parameter prompted the current
    /// dependency pass.
    /// </summary>
    public class XAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        public XAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv), data, m_superiors)
        {
            m_XAutoScaleRfEnv = data.SafeGet<IBooleanParameter>(NameStrings.XAutoScale_RfEnv);
            // The acquisition time is read through the _data indexer with a direct cast rather
            // than SafeGet. This works in the constructor body because the base constructor has
            // already run, and an entry of another type would make the cast throw.
            m_ActualAcqTime = (ITimeParameter)_data[NameStrings.ActualAcqTime];
        }

        public override void Adjust()
        {
            // The base behavior runs first. The instigator checks below can then override the
            // auto-scaling value it leaves.
            base.Adjust();
            if (null == _dependencyResolver.Instigator)
            {
                return;
            }
            // Instigators are matched by simple type name, so any type with the same name,
            // whatever its namespace, counts as a match.
            string instigator = _dependencyResolver.Instigator.Name;
            // A change coming from the X reference level or per-division means the user set the
            // scale by hand, so auto-scaling is switched off.
            if (instigator == typeof(XScaleRefLevelRfEnvDepInfo).Name ||
                instigator == typeof(XScaleDivRfEnvDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = false;
            }
            // A new acquisition time turns auto-scaling back on, so the X scale follows the new
            // capture length. An instigator name matches at most one of the two tests.
            if (instigator == typeof(ActualAcqTimeDepInfo).Name)
            {
                m_XAutoScaleRfEnv.Value = true;
            }
        }

        private IBooleanParameter m_XAutoScaleRfEnv;
        private ITimeParameter m_ActualAcqTime;
        /// <summary>
        /// The two X scale classes named here also list this class among their superiors, so the X
        /// scale values and the auto-scaling flag depend on each other in both directions.
        /// </summary>
        private static System.Type[] m_superiors = { typeof(XScaleDivRfEnvDepInfo), typeof(XScaleRefLevelRfEnvDepInfo), typeof(ActualAcqTimeDepInfo) };
    }

    /// <summary>
    /// Registers the acquisition time so the X scale and auto-scaling classes can name it as a
    /// superior and as an instigator.
    /// </summary>
    public class ActualAcqTimeDepInfo : DataObjDepInfo
    {
        public ActualAcqTimeDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameter>(NameStrings.ActualAcqTime), data)
        {
        }
    }

    /// <summary>
    /// Wraps the Y reference level without superiors. Its only effect on other parameters is
    /// through FirstChange.
    /// </summary>
    public class YScaleRefLevelRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.YRefLevel_RfEnv), data)
        {
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
        }

        /// <summary>
        /// Clearing Y auto-scaling here happens in addition to YAutoScalingRfEnvDepInfo.Adjust,
        /// which clears it when this class is the instigator.
        /// </summary>
        public override void FirstChange()
        {
            m_YAutoScaling.Value = false;
        }

        private IBooleanParameter m_YAutoScaling;
    }

    /// <summary>
    /// Registers the Y per-division value, a relative amplitude parameter, so
    /// YAutoScalingRfEnvDepInfo can react when it is the instigator.
    /// </summary>
    public class YScaleDivRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv), data)
        {
        }
    }

    /// <summary>
    /// Registers the Y reference position. No class in this file lists it as a superior, and it
    /// adjusts nothing.
    /// </summary>
    public class YScaleRefPosRfEnvDepInfo : DataObjDepInfo
    {
        public YScaleRefPosRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv), data)
        {
        }
    }

    /// <summary>
    /// Switches Y auto-scaling off when the user edits the Y scale.
    /// </summary>
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv), data, m_superiors)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
        }

        public override void Adjust()
        {
            // The base behavior runs before the instigator check, matching the order in the X
            // auto-scaling class.
            base.Adjust();
            if (null == _dependencyResolver.Instigator)
            {
                return;
            }
            string instigator = _dependencyResolver.Instigator.Name;
            // There is no counterpart to the X acquisition-time case, so nothing in this class
            // turns Y auto-scaling back on. It only clears it.
            if (instigator == typeof(YScaleDivRfEnvDepInfo).Name ||
                instigator == typeof(YScaleRefLevelRfEnvDepInfo).Name)
            {
                m_YAutoScaleRfEnv.Value = false;
            }
        }

        private IBooleanParameter m_YAutoScaleRfEnv;

        /// <summary>
        /// Only the Y per-division and reference level classes are superiors. Changes of Y
        /// reference position do not affect auto-scaling.
        /// </summary>
        private static System.Type[] m_superiors = { typeof(YScaleDivRfEnvDepInfo), typeof(YScaleRefLevelRfEnvDepInfo) };
    }

    /// <summary>
    /// Registers the boolean stored under the LPS_DoYAutoScale_RfEnv key, with no superiors and no
    /// adjustment of its own.
    /// </summary>
    public class DoYAutoScaleDepInfo : DataObjDepInfo
    {
        public DoYAutoScaleDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.DoYAutoScale_RfEnv), data)
        {}
    }

    /// <summary>
    /// Holds the keys used to look up parameters in the data dictionary. The key is the string
    /// value, which for several constants differs from the constant's name, so search by value when
    /// tracing a parameter.
    /// </summary>
    public class NameStrings
    {
        public const string ResolutionBandwodth = "ResolutionBandwodth";
        public const string RefChannelBandwodth = "RefChannelBandwodth";
        public const string MeasInterval = "MeasInterval";
        public const string EvmStartBurst = "EvmStartBurst";
        public const string MeasOffset = "MeasOffset";
        public const string EvmStopBurst = "EvmStopBurst";
        public const string MaxResultLength = "MaxResultLength";
        public const string ResultLengthIn = "ResultLengthIn";
        public const string ResultLengthInAuto = "ResultLengthInAuto";
        public const string SubCarrierSel = "SubCarrierSel";
        public const string SubCarrierNum = "SubCarrierNum";
        public const string MirrorFreq = "MirrorFreq";
        public const string ModFormat = "ModFormat";
        public const string DataModeAuto = "DataModeAuto";
        public const string GuardInterval = "GuardInterval";
        public const string SymbolTimeAdjust = "SymbolTimeAdjust";
        public const string TrkAmplitude = "TrkAmplitude";
        public const string TrkPhase = "TrkPhase";
        public const string TrkTiming = "TrkTiming";
        public const string EqTraining = "EqTraining";
        public const string FFTLength = "FFTLength";
        public const string EvmBurstStateArray = "EvmBurstStateArray";
        public const string EvmUpperLimitArray = "EvmUpperLimitArray";
        public const string EvmLowerLimitArray = "EvmLowerLimitArray";
        public const string ChipRate = "ChipRate";
        public const string ClockAdjust = "ClockAdjust";
        public const string Descramble = "Descramble";
        public const string EqFilter = "EqFilter";
        public const string EqFiltLen = "EqFiltLen";
        public const string EqFilterAlpha = "EqFilterAlpha";
        public const string RefFilterType = "RefFilterType";
        public const string MeasFilterType = "MeasFilterType";
        public const string ModScalerReslutsArray = "ModScalerReslutsArray";
        public const string PassFail = "PassFail";

        //Tx Power
        public const string TXpowerEnable = "TXpowerEnable";
        public const string TxPowerAverageState = "TxPowerAverageState";
        public const string TxPowerLimitState = "TxPowerLimitState";
        public const string TxTotalPowerLimit = "TxTotalPowerLimit";
        public const string TxPowerPSDLimit = "TxPowerPSDLimit";
        public const string TxPowerStartBurst = "TxPowerStartBurst";
        public const string TxPowerStopBurst = "TxPowerStopBurst";
        public const string TxPowerBurstStateArray = "TxPowerBurstStateArray";

        //Tx Output
        public const string TxOutputStartBurst = "TxOutputStartBurst";
        /// <summary>
        /// The stored key is TxOutputToBurst, not the constant's name.
        /// </summary>
        public const string TxOutputStopBurst = "TxOutputToBurst";
        public const string FartherOffsetEnable = "FartherOffsetEnable";
        public const string TxOutputBurstStateArray = "TxOutputBurstStateArray";
        public const string TxOutputOffsetDStateArray = "TxOutputOffsetDStateArray";
        public const string TxOutputOffsetCStateArray = "TxOutputOffsetCStateArray";
        public const string TxOutputSegStartIndexArray = "TxOutputSegStartIndexArray";
        public const string NumOfOffset = "NumOfOffset";
        public const string NumOfRealOffset = "NumOfRealOffset";
        public const string TxOutputLimitState = "TxOutputLimitState";
        public const string TxOutputOffsetALimit = "TxOutputOffsetALimit";
        public const string TxOutputOffsetBLimit = "TxOutputOffsetBLimit";
        public const string TxOutputOffsetCLimit = "TxOutputOffsetCLimit";
        public const string TxOutputOffsetDLimit = "TxOutputOffsetDLimit";
        public const string TxOutputOffsetELimit = "TxOutputOffsetELimit";
        public const string TxOutputOffsetLimitArray = "TxOutputOffsetLimitArray";
        public const string TxOutputLimitFail = "TxOutputLimitFail";
        public const string TxOutputLimitFailClear = "TxOutputLimitFailClear";


        public const string BurstCount = "BurstCount";
        public const string BurstType = "BurstType";
        public const string CaptureOffset = "CaptureOffset";
        /// <summary>
        /// The key is a phrase with spaces, not the abbreviation used as the constant name.
        /// </summary>
        public const string ATU = "Arrival Time Uncertainty";
        public const string BurstIndex = "BurstIndex";
        public const string BurstCenterFreqArray = "BurstCenterFreqArray";
        public const string BurstAttenuationArray = "BurstAttenuationArray";
        public const string BurstGateSourceArray = "BurstGateSourceArray";
        public const string BurstPrefixArray = "BurstPrefixArray";
        public const string BurstLengthArray = "BurstLengthArray";
        public const string BurstSuffixArray = "BurstSuffixArray";
        public const string ResultTraceArrayFloat = "ResultTraceArrayFloat";
        public const string SemResultArray = "SemResultArray";
        public const string MaxCurrentRfEnvPwr = "MaxCurrentRfEnvPwr";
        /// <summary>
        /// The Presel keys contain spaces, unlike most keys in this class.
        /// </summary>
        public const string PreselCenter = "Presel Center";
        public const string PreselAdjust = "Presel Adjust";
        public const string RfEnvelopeOn = "RfEnvelopeOn";
        public const string RfEnvelopeTrace = "RfEnvelopeTrace";
        public const string RfEnvTraceLength = "RfEnvTraceLength";
        public const string ActualSampleInterval = "ActualSampleInterval";
        /// <summary>
        /// The constant is named ActualIFBW but its key is SampleInterval, which is distinct from
        /// the ActualSampleInterval key above.
        /// </summary>
        public const string ActualIFBW = "SampleInterval";
        public const string ActualNumOfSamples = "ActualNumOfSamples";
        /// <summary>
        /// This key is read by the X scale classes and by ActualAcqTimeDepInfo above.
        /// </summary>
        public const string ActualAcqTime = "ActualAcqTime";
        public const string ViewSelect = "View Selection";
        public const string InfoBw = "Cwlan InfoBw";
        public const string ViewBurstIndex = "ViewBurstIndex";
        public const string CommonImpedance = "LPS_CommonImpedance";


        public const string BarStateArray = "BarStateArray";
        public const string BarXStartArray = "BarXStartArray";
        public const string BarWidth = "BarWidth";

        // Demod Results Strings
        public const string LimitPferRmsPhaseErrLabel = "RMS Phase Error";
        public const string LimitPferPeakPhaseErrLabel = "Peak Phase Error";
        public const string LimitFreqErrLabel = "Freq Error";
        public const string LimitEdgeRmsEvmLabel = "Rms EVM";
        public const string LimitEdgePeakEvmLabel = "Peak EVM";
        public const string LimitEdge95EvmLabel = "95 pctile EVM";
        public const string LimitEdgeIQOffsLabel = "IQ Origin Offset";

        #region RF Envelope Scale
        /// <summary>
        /// These region keys are the ones the dependency-info classes above pass to SafeGet.
        /// </summary>
        public const string XRefLevel_RfEnv = "XRefLevel_RfEnv";
        public const string XScalePerDiv_RfEnv = "XScalePerDiv_RfEnv";
        public const string XRefPosition_RfEnv = "XRefPosition_RfEnv";
        public const string XAutoScale_RfEnv = "XAutoScale_RfEnv";
        
        public const string YRefLevel_RfEnv = "YRefLevel_RfEnv";
        public const string YScalePerDiv_RfEnv = "YScalePerDiv_RfEnv";
        public const string YRefPosition_RfEnv = "YRefPosition_RfEnv";
        public const string YAutoScale_RfEnv = "YAutoScale_RfEnv";
                
        /// <summary>
        /// Unlike its neighbours, this key carries an LPS_ prefix, so the stored name differs from
        /// the constant name.
        /// </summary>
        public const string DoYAutoScale_RfEnv = "LPS_DoYAutoScale_RfEnv";   
        #endregion
    }

    /// <summary>
    /// Holds dependency-info names as string constants. Most values equal their constant names.
    /// </summary>
    public class NameStringDepInfo
    {
        public const string PreselAdjustDepInfo = "PreselAdjustDepInfo";
        public const string SignalInputDepInfo = "SignalInputDepInfo";
        public const string InputCouplingDepInfo = "InputCouplingDepInfo";
        public const string GateSourceDepInfo = "GateSourceDepInfo";
        public const string GateRecoveryDepInfo = "GateRecoveryDepInfo";

        public const string TxPowerLimitStateDepInfo = "TxPowerLimitStateDepInfo";
        public const string TxTotalPowerLimitDepInfo = "TxTotalPowerLimitDepInfo";
        public const string TxPowerPSDLimitDepInfo = "TxPowerPSDLimitDepInfo";
        
        public const string TxOutputLimitStateDepInfo = "TxOutputLimitStateDepInfo";
        public const string TxOutputOffsetLimitDepInfo = "TxOutputOffsetLimitDepInfo";
        public const string TxPowerAverageStateDepInfo = "TxPowerAverageStateDepInfo";
        public const string FartherOffsetEnableDepInfo = "FartherOffsetEnableDepInfo";

        public const string BurstCenterFreqArrayDepInfo = "BurstCenterFreqArrayDepInfo";
        public const string BurstAttenuationArrayDepInfo = "BurstAttenuationArrayDepInfo";
        public const string BurstPrefixArrayDepInfo = "BurstPrefixArrayDepInfo";
        public const string BurstLengthArrayDepInfo = "BurstLengthArrayDepInfo";
        public const string BurstSuffixArrayDepInfo = "BurstSuffixArrayDepInfo";
        public const string BurstTypeDepInfo = "BurstTypeDepInfo";
        public const string CaptureOffsetDepInfo = "CaptureOffsetDepInfo";

        public const string TxOutputLimitFailClearDepInfo = "TxOutputLimitFailClearDepInfo";
        //PFER

        public const string MeasIntervalDepInfo = "MeasIntervalDepInfo";
        public const string MeasOffsetDepInfo = "MeasOffsetDepInfo";
        public const string MaxResultLengthDepInfo = "MaxResultLengthDepInfo";
        public const string ResultLengthInDepInfo = "ResultLengthInDepInfo";
        public const string ResultLengthInAutoDepInfo = "ResultLengthInAutoDepInfo";
        /// <summary>
        /// The value differs from the constant name in the letters after SubCarrierSel, so a lookup
        /// by this value and one by the constant's name will not match.
        /// </summary>
        public const string SubCarrierSelDepInfo = "SubCarrierSelIDepnfo";
        public const string SubCarrierNumDepInfo = "SubCarrierNumDepInfo";
        public const string MirrorFreqDepInfo = "MirrorFreqDepInfo";
        public const string ModFormatDepInfo = "ModFormatDepInfo";
        public const string DataModeAutoDepInfo = "DataModeAutoDepInfo";
        public const string GuardIntervalDepInfo = "GuardIntervalDepInfo";
        public const string SymbolTimeAdjustDepInfo = "SymbolTimeAdjustDepInfo";
        public const string TrkAmplitudeDepInfo = "TrkAmplitudeDepInfo";
        public const string TrkPhaseDepInfo = "TrkPhaseDepInfo";
        public const string TrkTimingDepInfo = "TrkTimingDepInfo";
        public const string EqTrainingDepInfo = "EqTrainingDepInfo";

        public const string EvmBurstStateArrayDepInfo = "EvmBurstStateArrayDepInfo";
        public const string EvmUpperLimitArrayDepInfo = "EvmUpperLimitArrayDepInfo";
        public const string EvmLowerLimitArrayDepInfo = "EvmLowerLimitArrayDepInfo";

        public const string ChipRateDepInfo = "ChipRateDepInfo";
        public const string ClockAdjustDepInfo = "ClockAdjustDepInfo";
        public const string DescrambleDepInfo = "DescrambleDepInfo";
        public const string EqFilterDepInfo = "EqFilterDepInfo";
        public const string EqFiltLenDepInfo = "EqFiltLenDepInfo";
        public const string EqFilterAlphaDepInfo = "EqFilterAlphaDepInfo";
        public const string RefFilterTypeDepInfo = "RefFilterTypeDepInfo";
        public const string MeasFilterTypeDepInfo = "MeasFilterTypeDepInfo";
    }

}
