/*
 * Keeps the sweep time of one spurious-emission range consistent with that range's span, RBW, VBW,
 * points, filter, detector and the gate settings, and raises or clears the
 * measurement-uncalibrated status bit. Adjust writes a computed sweep time while the range is in
 * coupled mode; otherwise it compares the manual value with the computed one. CoupledST does the
 * computation. When sweep type is automatic, it asks for the fastest acquisition technique and its
 * time and writes the chosen technique into the range's sweep type, and for swept acquisition it
 * recomputes the time when needed. SetMeasUncal and ClearMeasUncal share the m_uncal flag, so the
 * status bit is touched only on a change unless forced.
 */
using System;
using System.Collections;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.SpuriousEmission;
using SweepTimeRule = BriroDor.GPSA.Rules.SweepTimeRule;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.ExternalMixing;
using Keysight.SA.Data;
using Common.DR;
using Agilent.Physics;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    /// <summary>
    /// DependencyInformation for element of the RangeSweepTime array.
    /// </summary>
    public class SpurRangeSweepTimeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Range number fixed at construction; every per-range property returns this element of its
        /// array.
        /// </summary>
        private readonly int m_index;
        /// <summary>
        /// True while this object has set the MeasUncal bit; lets unforced set and clear calls skip
        /// redundant updates.
        /// </summary>
        private bool m_uncal;
        /// <summary>
        /// Created once in the constructor from the SA physics request factory and reused by every
        /// CoupledST call, both for FastestSweepType and for the swept calculation.
        /// </summary>
        private GPSA.Rules.SweepTimeRule m_sweepTimeRule;
        private IMessageService m_messageService;
        /// <summary>
        /// Used only to check whether the parent application is recalling state before the status
        /// bit is touched.
        /// </summary>
        private SpuriousEmissionMeasurement m_measurement;

        #region Dictionary Parameters
        private IEnumParameter AutoSweepTimeRules { get { return _data.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.AutoSweepTimeRules); } }
        private ITimeParameter RangeSweepTime
        {
            get
            {
                return (ITimeParameter)ExternalObject;
            }
        }
        private IBooleanParameter RangeSweepTimeMode
        {
            get
            {
                IBooleanParameterArray rangeSweepTimeModeArray = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeModeArray);
                return rangeSweepTimeModeArray[m_index];
            }
        }
        private IFrequencyParameter RangeStartFrequency
        {
            get
            {
                IFrequencyParameterArray rangeStartArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
                return rangeStartArray[m_index];
            }
        }
        private IFrequencyParameter RangeStopFrequency
        {
            get
            {
                IFrequencyParameterArray rangeStopArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
                return rangeStopArray[m_index];
            }
        }
        private IFrequencyParameter RangeRbw
        {
            get
            {
                IFrequencyParameterArray rangeRbwArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray);
                return rangeRbwArray[m_index];
            }
        }
        private IFrequencyParameter RangeVbw
        {
            get
            {
                IFrequencyParameterArray vbwArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RnageVideoBwArray);
                return vbwArray[m_index];
            }
        }
        private IEnumParameter RangeVbwAvgType
        {
            get
            {
                return _data.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.RangeVbwAvgType);
            }
        }
        private IIntParameter RangePoints
        {
            get
            {
                IIntParameterArray rangePointsArray = _data.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
                return rangePointsArray[m_index];
            }
        }
        private IEnumParameter RangeFilterType
        {
            get
            {
                IEnumParameterArray rangeFilterArray = _data.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeFilterTypeArray);
                return rangeFilterArray[m_index];
            }
        }
        private IEnumParameter RangeDetector1
        {
            get
            {
                IEnumParameterArray rangeDetector1Array = _data.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector1Array);
                return rangeDetector1Array[m_index];
            }
        }
        private IEnumParameter RangeSweepType
        {
            get
            {
                IEnumParameterArray rangeSweepTypeArray = _data.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.SweepTypeArray);
                return rangeSweepTypeArray[m_index];
            }
        }

        private IBooleanParameter SweepModeAuto
        {
            get
            {
                return _data.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.SweepTypeAuto);
            }
        }
        #endregion Dictionary Parameters

        private static ITimeParameter GetRangeSweepTime(int index, IDataDictionary dataDictionary)
        {
            ITimeParameterArray param = dataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray); 
            return param[index];
        }

        /// <summary>
        /// Names passed to the base as superiors: the sweep-time rules object; the same-index mode,
        /// start, stop, RBW, VBW, points, filter and detector objects; the sweep type auto
        /// parameter; and the gate state, delay and control objects. Each index suffix must match
        /// the name the other object was built with, such as "RangeRbwDepInfo_&lt;index&gt;".
        /// </summary>
        private static string[] BuildSuperiorsList(int index)
        {
            string[] superiors = 
            {
                typeof(SpurSweepTimeRulesDepInfo).Name,
                "RangeSweepTimeAutoDepInfo_" +index,
                "RangeStartFrequencyDepInfo_"+index,
                "RangeStopFrequencyDepInfo_" +index,
                "RangeRbwDepInfo_"+index,
                "RangeVbwDepInfo_"+index,
                "RangePointsDepInfo_"+index,
                "RangeFilterTypeDepInfo_"+index,
                "RangeDetector1DepInfo_"+index,
                SpuriousEmissionNameStrings.SweepTypeAuto,
                typeof(GateStateDepInfo).Name,
                typeof(CompensatedGateDelayDepInfo).Name,
                typeof(GateControlDepInfo).Name
            };
            return superiors;
        }

        private static string BuildName(int index)
        {
            return "RangeSweepTimeDepInfo_"+index;
        }

        public SpurRangeSweepTimeDepInfo(int index, IDataDictionary dataDictionary, SpuriousEmissionMeasurement theMeasurement) : 
            base(GetRangeSweepTime(index, dataDictionary), dataDictionary, BuildSuperiorsList(index), BuildName(index))
        {
            m_index = index;
            m_measurement = theMeasurement;

            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The cast throws InvalidCastException if the service returns a different factory
            // type.
            PhysicsRequestFactory physicsFactory = (PhysicsRequestFactory)physicsRequestFactories.SAPhysicsRequestFactory;
            m_sweepTimeRule = new SweepTimeRule(physicsFactory, LocationType.Hardware, false);

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            ConnectDataTouchedEvent();
        }

        #region Dependency Information Overrides
        /// <summary>
        /// Puts the range in manual mode. Then, for a non-zero span, it forces the status bit to
        /// match the comparison of the current sweep time against the coupled one, whatever m_uncal
        /// says. In zero span the bit is left as it was.
        /// </summary>
        public override void FirstChange()
        {
            RangeSweepTimeMode.Value = false;
            if (RangeStartFrequency.Value != RangeStopFrequency.Value)
            {
                if (RangeSweepTime.Value < CoupledST())
                    SetMeasUncal(true);
                else
                    ClearMeasUncal(true);
            }
        }

        /// <summary>
        /// In zero span, sets c_ZeroSpanSweepTime only in coupled mode and clears uncal. In coupled
        /// mode with a non-zero span, writes CoupledST and clears uncal. In manual mode, sets uncal
        /// when the entered time is shorter than CoupledST (for example, 10 ms entered against 25
        /// ms coupled) and clears it otherwise. No call here is forced, so the bit changes only
        /// when m_uncal differs.
        /// </summary>
        public override void Adjust()
        {
            // Zero Span, only set the sweep time in coupled mode
            if (RangeStartFrequency.Value == RangeStopFrequency.Value)
            {
                if (RangeSweepTimeMode.Value)
                    RangeSweepTime.Value = c_ZeroSpanSweepTime;
                ClearMeasUncal(false);
            }
            else if (RangeSweepTimeMode.Value)
            {
                // CoupledST also writes the range's sweep type, so each call updates that
                // parameter as a side effect.
                RangeSweepTime.Value = CoupledST();
                ClearMeasUncal(false);
            }
                // Sweeptime in manual mode needs to be checked.
            else if (RangeSweepTime.Value < CoupledST())
                SetMeasUncal(false);
            else
                ClearMeasUncal(false);
        }
        #endregion Dependency Information Overrides

        /// <summary>
        /// rangeST starts at -1 and is filled only by FastestSweepType when sweep type is auto. If
        /// that picks a non-swept technique, its time is returned as is. For swept acquisition,
        /// CalcSweptAcqSweepTime recomputes the time in any of these cases: no positive time came
        /// back, the filter factor is not 1, the Accuracy rule is selected, or the LO mode differs
        /// from the value the LO mapping returns.
        /// </summary>
        private double CoupledST()
        {
            double startFreq = RangeStartFrequency.Value;
            double stopFreq = RangeStopFrequency.Value;
            double span = stopFreq - startFreq;
            // Example: start 1 MHz and stop 3 MHz give span 2 MHz and center 2 MHz; the center is
            // used only by the LO mapping's auto rule below.
            double centerFreq = startFreq + span / 2.0;

            Detector detector = GetDetector((Detector1Selection)RangeDetector1.Value);
            Hashtable platformDb = _data.SafeGet<Hashtable>("PlatformDatabase");
            int phaseNoiseOpt = (int)PhaseNoiseOpt.Off;  // Spurious Does not support PNO
            // The LO mode is derived for swept acquisition from start, stop and RBW, then
            // converted to the physics enum for FastestSweepType and for the comparison with the
            // LO mapping result.
            MAC.PhysicsEnums.LOMode loMode = MAC.Utilities.GetLoMode(MAC.PhysicsEnums.LOMode.Time, startFreq, stopFreq, RangeRbw.Value, AcquisitionTech.Sept, platformDb, false);
            var loModePhastEnumVal = MacEnumConverter.ToPhysicsEnum(loMode);
            ChirpSweepParams chirpParams = new ChirpSweepParams();
            RbwShape shape = RbwShape.Gaussian;
            // Only Gaussian and Flattop are accepted; any other filter type throws
            // ArgumentOutOfRangeException before any sweep time is computed.
            switch ((FilterType)RangeFilterType.Value)
            {
                case FilterType.Gaussian:
                    shape = RbwShape.Gaussian;
                    break;
                case FilterType.Flattop:
                    shape = RbwShape.Flattop;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            chirpParams.RbwShape = shape;
            chirpParams.VbwAverageType1 = (AverageType)RangeVbwAvgType.Value;
            // All three VBW averaging stages use the single range-level average type.
            chirpParams.VbwAverageType2 = chirpParams.VbwAverageType1;
            chirpParams.VbwAverageType3 = chirpParams.VbwAverageType1;
            double rangeST = -1;
            // With manual sweep type the technique stays swept, and that value is written to the
            // range's sweep type below.
            AcquisitionTech rangeSweepType = AcquisitionTech.Sept;
            if (SweepModeAuto.Value)
            {
                double? autoLimits = FftWidthAutoRule.CalcAutoFftWidth(true, _data.SafeGet<IBooleanParameter>("GateState").Value, SwpTypeAutoRule.Avoidance, stopFreq, platformDb, false, false);
                // FFT width used when the auto rule returns null.
                double fftWidth = 411900.0;
                if (autoLimits != null)
                    fftWidth = (double) autoLimits;

                // Number of FFT-width segments covering the span, rounded up. Example: a 1 MHz
                // span with a 411900 Hz width gives 1e6 / 411900 ≈ 2.43, so 3.
                int numTraceBucket = (int)System.Math.Ceiling(span / fftWidth);
                LOTechnology loTech = platformDb.SafeGet<LOTechnology>("LOTechnology");
                // Chooses the fastest acquisition technique for these settings and returns its
                // sweep time through rangeST; the gate method is fixed to discard and the input
                // options are left on auto.
                rangeSweepType = SweepTypeRule.FastestSweepType(startFreq, stopFreq, RangeRbw.Value, RangeVbw.Value, RangePoints.Value, 
                    detector, GateMethod.Discard, _data.SafeGet<IBooleanParameter>("GateState").Value,
                    _data.SafeGet<ITimeParameter>("CompensatedGateDelay").Value,
                    (GateControl)_data.SafeGet<IEnumParameter>("GateControl").Value,
                    loModePhastEnumVal, numTraceBucket, (PhaseNoiseOpt) phaseNoiseOpt, m_sweepTimeRule, out rangeST, false,
                    RFPreselBandLock.Auto,
                    RFSignalInput.Auto,
                    RfInputPort.Auto,
                    (MixerSetup)null,
                    loTech,
                    true,
                    chirpParams);
            }
            // Written on every call, including calls made only to check a manual sweep time.
            RangeSweepType.Value = rangeSweepType;
            if (rangeSweepType == AcquisitionTech.Sept)
            {
                // Flattop gives 0.3, so a 100 kHz RBW is passed as 30 kHz to the swept
                // calculation.
                double filterFactor = GetFilterFactor((FilterType)RangeFilterType.Value);
                SwpTimeAutoRule autoSweeptimeRule = GetSwpTimeAutoRule((AutoSweepTimeRulesSelection)AutoSweepTimeRules.Value);

                ILoMapping loMapping = (ILoMapping)platformDb["LOMapping"];
                int autoRuleMapping = loMapping.AutoRule(centerFreq, span, RangeRbw.Value);
                var minSpanForMinRbw = loMapping.Mapping(autoRuleMapping, AcquisitionTech.Sept, span, double.NaN);

                // Example: with auto sweep type, Gaussian filter, Norm rule, a matching LO mode
                // and a positive time from FastestSweepType, that time is kept. Switching only the
                // filter to Flattop forces the recalculation.
                if (rangeST <= 0 || filterFactor != 1.0 ||
                                                     (autoSweeptimeRule != SwpTimeAutoRule.Norm) || (loModePhastEnumVal != minSpanForMinRbw))
                {
                    rangeST = m_sweepTimeRule.CalcSweptAcqSweepTime(startFreq, stopFreq, RangeRbw.Value * filterFactor, RangeVbw.Value,
                                                            RangePoints.Value,
                                                            detector, 
                                                            autoSweeptimeRule, 
                                                            GateMethod.Discard, 
                                                            _data.SafeGet<IBooleanParameter>("GateState").Value,
                                                            _data.SafeGet<ITimeParameter>("CompensatedGateDelay").Value,
                                                            (GateControl)(_data.SafeGet<IEnumParameter>("GateControl").Value), 
                                                            minSpanForMinRbw,
                                                            chirpParams);
                }
            }

            return rangeST;
        }

        private void SetMeasUncal(bool force)
        {
            // Sets the bit when this object has not already set it, or always when forced. During
            // state recall nothing happens, and m_uncal is left unchanged too.
            if ((m_uncal == false || force) && (m_measurement.ParentApplication.IsStateRecalling == false))
            {
                m_uncal = true;
                m_messageService.SetStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
        }

        private void ClearMeasUncal(bool force)
        {
            // Mirror of SetMeasUncal: clears only when this object set the bit, or when forced,
            // and never during state recall.
            if ((m_uncal || force) && (m_measurement.ParentApplication.IsStateRecalling == false))
            {
                m_uncal = false;
                m_messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.MeasUncal);
            }
        }

        /// <summary>
        /// Maps the range detector selection to the physics detector, with NegativePeak passed as
        /// Peak. Any other value is reported through AssertUtil.DebugAssert and then throws
        /// InvalidOperationException.
        /// </summary>
        private Detector GetDetector(Detector1Selection detector1Selection)
        {
            Detector detector = Detector.Peak;
            switch (detector1Selection)
            {
                case Detector1Selection.Normal:
                    detector = Detector.Normal;
                    break;
                case Detector1Selection.Average:
                    detector = Detector.Average;
                    break;
                case Detector1Selection.Peak:
                    detector = Detector.Peak;
                    break;
                case Detector1Selection.Sample:
                    detector = Detector.Sample;
                    break;
                case Detector1Selection.NegativePeak:
                    detector = Detector.Peak;
                    break;
                default:
                    AssertUtil.DebugAssert("SpurRangeSweepTimeDepInfo.GetDetector",
                        false, "Unknown DetectorSelection", "Unknown DetectorSelection: " + detector1Selection, null);
                    throw new InvalidOperationException("SpurRangeSweepTimeDepInfo.GetDetector detects unknown DetectorDelection: " + detector1Selection);
            }
            return detector;
        }

        /// <summary>
        /// Scale applied to the RBW in the swept sweep-time calculation: 1.0 for Gaussian and 0.3
        /// for Flattop. Other types are reported and throw InvalidOperationException.
        /// </summary>
        private double GetFilterFactor(FilterType filterType)
        {
            double filterFactor = 1.0;
            switch (filterType)
            {
                case FilterType.Gaussian:
                    filterFactor = 1.0;
                    break;
                case FilterType.Flattop:
                    filterFactor = 0.3;
                    break;
                default:
                    AssertUtil.DebugAssert("SpurRangeSweepTimeDepInfo.GetFilterFactor",
                        false, "Unknown FilterType", "Unknown FilterType: " + RangeFilterType.Value, null);
                    throw new InvalidOperationException("SpurRangeSweepTimeDepInfo.GetFilterFactor detects unknown FilterType: " + filterType);
            }

            return filterFactor;
        }

        /// <summary>
        /// Translates the Norm or Accy selection to the physics rule, and anything else throws.
        /// Choosing Accuracy always makes CoupledST run the explicit swept calculation.
        /// </summary>
        private SwpTimeAutoRule GetSwpTimeAutoRule(AutoSweepTimeRulesSelection autoSweepTimeRules)
        {
            var autoSweeptimeRule = SwpTimeAutoRule.Norm;
            switch (autoSweepTimeRules)
            {
                case AutoSweepTimeRulesSelection.Norm:
                    autoSweeptimeRule = SwpTimeAutoRule.Norm;
                    break;
                case AutoSweepTimeRulesSelection.Accy:
                    autoSweeptimeRule = SwpTimeAutoRule.Accuracy;
                    break;
                default:
                    AssertUtil.DebugAssert("SpurRangeSweepTimeDepInfo.GetSwpTimeAutoRule",
                        false, "Unknown AutoSweepTimeRulesSelection", "Unknown AutoSweepTimeRulesSelection: " + AutoSweepTimeRules.Value, null);
                    throw new InvalidOperationException("SpurRangeSweepTimeDepInfo.GetSwpTimeAutoRule detects Unknown AutoSweepTimeRulesSelection: " + autoSweepTimeRules);
            }

            return autoSweeptimeRule;
        }

        #region Constants
        /// <summary>
        /// Sweep time written in zero span while the range is in coupled mode.
        /// </summary>
        private const double c_ZeroSpanSweepTime = 1e-20;
        #endregion Constants
    }
}
