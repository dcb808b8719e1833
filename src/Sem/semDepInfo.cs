/*
 * Dependency objects for spectrum emission mask segments, each recomputing one parameter from a
 * set of superior parameters. MeasUncalSegmentDepInfo raises an uncalibrated flag by comparing a
 * time limit with the sweep time. The sweep-type classes choose between swept and FFT acquisition,
 * with channel and offset subclasses supplying the span from different parameters. The
 * single-subop variants also copy the chosen type into a second set of BTS parameters on first
 * change. The offset FFT time-limit classes turn offset start and stop into an absolute center and
 * span, then derive the LO mode, FFT segment count and minimum and estimated FFT times, which they
 * return through out parameters to overrides invoked by the base class.
 */
using System;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Agilent.Physics;
using LOMode = BriroDor.MAC.PhysicsEnums.LOMode;


namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Computes a boolean uncalibrated flag for a segment from the active time limit and the
    /// current sweep time. The flag is written to the base's external object, which Adjust casts to
    /// IBooleanParameter.
    /// </summary>
    public class MeasUncalSegmentDepInfo : DataObjDepInfo
    {
        #region Construction
        /// <summary>
        /// The limits, sweep time and sweep type are read on every Adjust. loCanSweep is fixed for
        /// the life of the object.
        /// </summary>
        public MeasUncalSegmentDepInfo(
            IBooleanParameter measUncal,  
            ITimeParameter sweepTimeLimit,
            ITimeParameter fftTimeLimit, 
            ITimeParameter sweepTime,
            IEnumParameter sweepType,
            string[] superiors,
            string depInfoName,
            bool loCanSweep)
            : base(measUncal, superiors, depInfoName)
        {
            _sweepTimeLimit = sweepTimeLimit;
            _fftTimeLimit = fftTimeLimit;
            _sweepTime = sweepTime;
            _sweepType = sweepType;
            _loCanSweep = loCanSweep;
        }
        #endregion Construction

        #region ADJUST operation
        /// <summary>
        /// Picks the FFT limit when FFT acquisition is in use or the LO cannot sweep, and otherwise
        /// the swept limit. The flag is true only when the chosen limit is strictly greater than
        /// the sweep time. For example, a swept limit of 10 ms against a sweep time of 5 ms gives
        /// true, while 5 ms against 5 ms gives false.
        /// </summary>
        public override void Adjust()
        {
            bool newValue = false;
            // A fixed LO forces the FFT comparison even when the sweep type is set to swept.
            if ((SemSweepType)_sweepType.Value == SemSweepType.Fft ||
                !_loCanSweep)
            {
                if (_fftTimeLimit.Value > _sweepTime.Value)
                {
                    newValue = true;
                }
            }
            else if (_sweepTimeLimit.Value > _sweepTime.Value)
            {
                newValue = true;
            }
            // The flag is always written, so a false result clears a previously set flag.
            IBooleanParameter dstParam = (IBooleanParameter)_externalObj;
            dstParam.Value = newValue;
        }
        #endregion ADJUST operation

        #region Data Member
        private readonly ITimeParameter _sweepTimeLimit;
        private readonly ITimeParameter _fftTimeLimit;
        private readonly ITimeParameter _sweepTime;
        private readonly IEnumParameter _sweepType;
        /// <summary>
        /// Protected, so derived classes can also branch on whether the LO can sweep.
        /// </summary>
        protected readonly bool _loCanSweep;
        #endregion Data Member
    }

    #region SweepType DepInfo

    /// <summary>
    /// Decides the hardware sweep type for a segment. Subclasses only provide Span, which is fed to
    /// the optimal-sweep-type rule.
    /// </summary>
    public abstract class SweepTypeDepInfoBase : DataObjDepInfo
    {
        /// <summary>
        /// The platform database is fetched once here and reused on every Adjust to ask whether the
        /// LO can sweep.
        /// </summary>
        public SweepTypeDepInfoBase(
            IEnumParameter sweepTypeHw,
            IDataDictionary dict, 
            IFrequencyParameter rbw, 
            IEnumParameter rbwFilterType, 
            IEnumParameter detector,
            IBooleanParameter sweepTypeAuto,
            IBooleanParameter sweepTimeAuto,
            IEnumParameter sweepTypeRule,
            ITimeParameter sweepTimeLimit,
            ITimeParameter estimatedFftTime,
            string[] superiorNames,
            string name) 
            : base(sweepTypeHw, dict, superiorNames, name)
        {
            _rbw = rbw;
            _rbwFilterType = rbwFilterType;
            _detector = detector;
            _sweepTypeAuto = sweepTypeAuto;
            _sweepTimeAuto = sweepTimeAuto;
            _sweepTypeRule = sweepTypeRule;
            _sweepTimeLimit = sweepTimeLimit;
            _estimatedFftTime = estimatedFftTime;
            _platformDatabase = dict.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
        }

        /// <summary>
        /// An explicit change to the sweep type turns auto off, so later Adjust calls leave the
        /// user's choice in place.
        /// </summary>
        public override void FirstChange()
        {
            _sweepTypeAuto.Value = false;
        }

        /// <summary>
        /// If the LO cannot sweep, the result stays Swept and is written whatever the auto state.
        /// If the LO can sweep but auto is off, the method returns without writing anything. With
        /// auto on, the DynamicRange rule either delegates to the optimal-sweep-type rule (when
        /// sweep time is also auto) or forces Swept. Any other rule picks Fft only when the
        /// estimated FFT time is strictly below the sweep time limit: 2 ms against 5 ms gives Fft,
        /// and 5 ms against 5 ms gives Swept.
        /// </summary>
        public override void Adjust()
        {
            SemSweepType result = SemSweepType.Swept;
            if (PlatformUtils.LOCanSweep(_platformDatabase))  // if LO can't sweep return swept
            {
                if (_sweepTypeAuto.Value)
                {
                    // Only the DynamicRange rule consults the optimal-sweep-type calculation.
                    // Every other rule value falls through to the time comparison below.
                    if((SemSweepTypeRule)_sweepTypeRule.Value == SemSweepTypeRule.DynamicRange)
                    {
                        if (_sweepTimeAuto.Value)
                        {
                            // The rule is always evaluated with a Gaussian filter shape, the
                            // HwLimitsFavorFFT preference and the detector converted for the gate
                            // utilities. The converted result is mapped back to a SemSweepType.
                            SwpTypeAutoRule ruleSwepTypeRule = SwpTypeAutoRule.HwLimitsFavorFFT;
                            result = SemUtilities.ConvertToSweepType(SweepTypeRule.OptimalSweepType(Span, 0, _rbw.Value,
                                                                     RbwShape.Gaussian, SemGateUtil.ConvertDetector((DetectorMode)_detector.Value),
                                                                     ruleSwepTypeRule, false));
                        }
                        else
                        {
                            // With a manual sweep time under DynamicRange, swept is used without
                            // consulting the rule.
                            result = SemSweepType.Swept;
                        }
                    }
                    else if(_estimatedFftTime.Value < _sweepTimeLimit.Value)
                    {
                        result = SemSweepType.Fft;
                    }
                    else
                        result = SemSweepType.Swept;
                }
                else
                    return;
            }

            // Reached only when the LO cannot sweep or auto is on.
            _externalObj.Value = result;
        }

        /// <summary>
        /// Span in Hz used by the optimal-sweep-type rule.
        /// </summary>
        public abstract double Span { get; }

        private readonly IFrequencyParameter _rbw;
        private readonly IEnumParameter _rbwFilterType;
        private readonly IEnumParameter _detector;
        private readonly IBooleanParameter _sweepTypeAuto;
        private readonly IBooleanParameter _sweepTimeAuto;
        private readonly IEnumParameter _sweepTypeRule;
        private readonly ITimeParameter _sweepTimeLimit;
        private readonly ITimeParameter _estimatedFftTime;
        private readonly System.Collections.Hashtable _platformDatabase;
    };

    /// <summary>
    /// Sweep type for the main channel, where the span comes directly from a span parameter.
    /// </summary>
    public class ChanSweepTypeDepInfo : SweepTypeDepInfoBase
    {
        public ChanSweepTypeDepInfo(
            IEnumParameter sweepTypeHw,
            IDataDictionary dict,
            IFrequencyParameter span,
            IFrequencyParameter rbw,
            IEnumParameter rbwFilterType,
            IEnumParameter detector,
            IBooleanParameter sweepTypeAuto,
            IBooleanParameter sweepTimeAuto,
            IEnumParameter sweepTypeRule,
            ITimeParameter sweepTimeLimit,
            ITimeParameter estimatedFftTime,
            string[] superiorNames,
            string name) 
            : base (sweepTypeHw, dict, rbw, rbwFilterType, detector,
                    sweepTypeAuto, sweepTimeAuto, sweepTypeRule, 
                    sweepTimeLimit, estimatedFftTime, superiorNames, name)
        {
            _span = span;
        }

        public override double Span
        {
            get { return _span.Value; }
        }

        private IFrequencyParameter _span;
    };

    /// <summary>
    /// Channel sweep type that, on first change, can mirror the choice into the BTS sweep-type
    /// parameters.
    /// </summary>
    public class ChanSingleSubopSweepTypeDepInfo : ChanSweepTypeDepInfo
    {
        public ChanSingleSubopSweepTypeDepInfo(
            IEnumParameter sweepTypeHw,
            IDataDictionary dict,
            IFrequencyParameter span,
            IFrequencyParameter rbw,
            IEnumParameter rbwFilterType,
            IEnumParameter detector,
            IBooleanParameter sweepTypeAuto,
            IBooleanParameter sweepTimeAuto,
            IEnumParameter sweepTypeRule,
            ITimeParameter sweepTimeLimit,
            ITimeParameter estimatedFftTime,
            IEnumParameter sweepTypeBts,
            IBooleanParameter sweepTypeAutoBts,
            IBooleanParameter copyMsToBts,
            string[] superiorNames,
            string name)
            : base(sweepTypeHw, dict, span, rbw, rbwFilterType, detector,
                    sweepTypeAuto, sweepTimeAuto, sweepTypeRule,
                    sweepTimeLimit, estimatedFftTime, superiorNames, name)
        {
            _sweepTypeBts = sweepTypeBts;
            _sweepTypeAutoBts = sweepTypeAutoBts;
            _copyMsToBts = copyMsToBts;
        }

        /// <summary>
        /// The base call runs first, so auto is already off before the copy.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // A null copy flag means no BTS parameters were supplied, and only the base behaviour
            // applies.
            if (_copyMsToBts != null)
            {
                if (_copyMsToBts.Value)
                {
                    _sweepTypeAutoBts.Value = false;
                    // Copies the value just set on this object and turns BTS auto off, so the BTS
                    // side keeps the copied type.
                    _sweepTypeBts.Value = (SemSweepType)_externalObj.Value;
                }
            }
        }

        private readonly IEnumParameter _sweepTypeBts;
        private readonly IBooleanParameter _sweepTypeAutoBts;
        private readonly IBooleanParameter _copyMsToBts;
    };

    /// <summary>
    /// Sweep type for an offset segment, where the span is the width between the offset's start and
    /// stop frequencies.
    /// </summary>
    public class OffsetSweepTypeDepInfo : SweepTypeDepInfoBase
    {
        public OffsetSweepTypeDepInfo(
            IEnumParameter sweepTypeHw,
            IDataDictionary dict,
            IFrequencyParameter startFreq,
            IFrequencyParameter stopFreq,
            IFrequencyParameter rbw,
            IEnumParameter rbwFilterType,
            IEnumParameter detector,
            IBooleanParameter sweepTypeAuto,
            IBooleanParameter sweepTimeAuto,
            IEnumParameter sweepTypeRule,
            ITimeParameter sweepTimeLimit,
            ITimeParameter estimatedFftTime,
            string[] superiorNames,
            string name) 
            : base (sweepTypeHw, dict, rbw, rbwFilterType, detector,
                    sweepTypeAuto, sweepTimeAuto, sweepTypeRule, 
                    sweepTimeLimit, estimatedFftTime, superiorNames, name)
        {
            _startFreq = startFreq;
            _stopFreq = stopFreq;
        }

        /// <summary>
        /// For example, a start of 1 MHz and a stop of 3 MHz give 2 MHz. Stop below start yields a
        /// negative span.
        /// </summary>
        public override double Span
        {
            get { return _stopFreq.Value - _startFreq.Value; }
        }

        private IFrequencyParameter _startFreq;
        private IFrequencyParameter _stopFreq;
    };

    /// <summary>
    /// Offset counterpart of ChanSingleSubopSweepTypeDepInfo, with the same conditional copy into
    /// the BTS parameters on first change.
    /// </summary>
    public class OffsetSingleSubopSweepTypeDepInfo : OffsetSweepTypeDepInfo
    {
        public OffsetSingleSubopSweepTypeDepInfo(
            IEnumParameter sweepTypeHw,
            IDataDictionary dict,
            IFrequencyParameter startFreq,
            IFrequencyParameter stopFreq,
            IFrequencyParameter rbw,
            IEnumParameter rbwFilterType,
            IEnumParameter detector,
            IBooleanParameter sweepTypeAuto,
            IBooleanParameter sweepTimeAuto,
            IEnumParameter sweepTypeRule,
            ITimeParameter sweepTimeLimit,
            ITimeParameter estimatedFftTime,
            IEnumParameter sweepTypeBts,
            IBooleanParameter sweepTypeAutoBts,
            IBooleanParameter copyMsToBts,
            string[] superiorNames,
            string name)
            : base(sweepTypeHw, dict, startFreq, stopFreq, rbw, rbwFilterType, detector,
                    sweepTypeAuto, sweepTimeAuto, sweepTypeRule,
                    sweepTimeLimit, estimatedFftTime, superiorNames, name)
        {
            _sweepTypeBts = sweepTypeBts;
            _sweepTypeAutoBts = sweepTypeAutoBts;
            _copyMsToBts = copyMsToBts;
        }

        /// <summary>
        /// Same order as the channel variant: base first, then the copy only when the copy flag
        /// exists and is true.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if (_copyMsToBts != null)
            {
                if (_copyMsToBts.Value)
                {
                    _sweepTypeAutoBts.Value = false;
                    _sweepTypeBts.Value = (SemSweepType)_externalObj.Value;
                }
            }
        }

        private readonly IEnumParameter _sweepTypeBts;
        private readonly IBooleanParameter _sweepTypeAutoBts;
        private readonly IBooleanParameter _copyMsToBts;
    };

    #endregion SweepType DepInfo

    #region FftDwellTimeLimit DepInfo

    /// <summary>
    /// Supplies the FftTimeLimitDepInfoBase with an absolute center and span for an offset segment.
    /// It keeps the channel and offset frequency parameters and exposes them to subclasses through
    /// protected getters.
    /// </summary>
    public abstract class OffsetFftTimeLimitDepInfoBase : FftTimeLimitDepInfoBase
    {
        public OffsetFftTimeLimitDepInfoBase(
            ITimeParameter minFftTime,
            ITimeParameter estimatedFftTime,
            IEnumParameter segmentLOModeFft,
            IEnumParameter sweepTypeRule,
            IFrequencyParameter rbw, 
            IFrequencyParameter chanSpan,
            IFrequencyParameter chanIntegBw,
            IFrequencyParameter chanRbw,
            IFrequencyParameter chanCenterFreq,
            IFrequencyParameter startFreq, 
            IFrequencyParameter stopFreq, 
            IIntParameter measBw, 
            IEnumParameter frequencyDefine,
            string[] superiors,
            string depInfoName)
            : base(minFftTime, estimatedFftTime, segmentLOModeFft, sweepTypeRule, superiors, depInfoName)
        {
            _rbw = rbw;
            _chanSpan = chanSpan;
            _chanIntegBw = chanIntegBw;
            _chanRbw = chanRbw;
            _chanCenterFreq = chanCenterFreq;
            _startFreq = startFreq;
            _stopFreq = stopFreq;
            _measBw = measBw;
            _frequencyDefine = frequencyDefine;
        }

        /// <summary>
        /// The helper returns start and stop relative to the channel, adjusted for the measurement
        /// bandwidth, RBW and the offset frequency definition. These are then placed around the
        /// channel center.
        /// </summary>
        protected override void CalculateCenterFreqAndSpan(out double centerFreq, out double span)
        {
            double start, stop;

            SemUtilities.CalcRelativeStartAndStopFreqWithMeasBW(_startFreq.Value, _stopFreq.Value, 
                                        _chanSpan.Value, 
                                        _measBw.Value, 
                                        _rbw.Value, 
                                        (OffsetFreqDefineType)_frequencyDefine.Value, 
                                        out start, 
                                        out stop);
            // The midpoint is negated, so positive offsets are placed below the channel center.
            // For example, start 1 MHz and stop 3 MHz with a 1 GHz channel center give 1 GHz minus
            // 2 MHz, which is 998 MHz.
            centerFreq = -(start + stop) * 0.5 + _chanCenterFreq.Value;
            // With the same numbers, the span is 3 MHz minus 1 MHz, which is 2 MHz.
            span = stop - start;
        }

        /// <summary>
        /// Read-only access for subclasses. The same pattern applies to the getters that follow.
        /// </summary>
        protected IFrequencyParameter Rbw
        {
            get { return _rbw; }
        }

        protected IFrequencyParameter ChanSpan
        {
            get { return _chanSpan; }
        }

        protected IFrequencyParameter ChanIntegBw
        {
            get { return _chanIntegBw; }
        }

        protected IFrequencyParameter ChanRbw
        {
            get { return _chanRbw; }
        }

        protected IFrequencyParameter ChanCenterFreq
        {
            get { return _chanCenterFreq; }
        }

        protected IFrequencyParameter StartFreq
        {
            get { return _startFreq; }
        }

        protected IFrequencyParameter StopFreq
        {
            get { return _stopFreq; }
        }

        protected IIntParameter MeasBw
        {
            get { return _measBw; }
        }

        protected IEnumParameter FrequencyDefine
        {
            get { return _frequencyDefine; }
        }

        private readonly IFrequencyParameter _rbw;
        private readonly IFrequencyParameter _chanSpan;
        private readonly IFrequencyParameter _chanIntegBw;
        private readonly IFrequencyParameter _chanRbw;
        private readonly IFrequencyParameter _chanCenterFreq;
        private readonly IFrequencyParameter _startFreq;
        private readonly IFrequencyParameter _stopFreq;
        private readonly IIntParameter _measBw;
        private readonly IEnumParameter _frequencyDefine;
    }

    /// <summary>
    /// Computes the minimum and estimated FFT times and the FFT LO mode for one offset segment. It
    /// adds the filter, VBW, sweep-point, detector and gate parameters needed by the time estimate.
    /// </summary>
    public class OffsetFftTimeLimitDepInfo : OffsetFftTimeLimitDepInfoBase
    {
        public OffsetFftTimeLimitDepInfo(
            ITimeParameter minFftTime,
            ITimeParameter estimatedFftTime,
            IEnumParameter segmentLOModeFft,
            IEnumParameter sweepTypeRule,
            IFrequencyParameter rbw,
            IFrequencyParameter chanSpan,
            IFrequencyParameter chanIntegBw,
            IFrequencyParameter chanRbw,
            IFrequencyParameter chanCenterFreq,
            IFrequencyParameter startFreq,
            IFrequencyParameter stopFreq,
            IIntParameter measBw,
            IEnumParameter frequencyDefine,
            IEnumParameter rbwType,
            IFrequencyParameter vbw,
            IIntParameter sweepPoints,
            IEnumParameter detector,
            IBooleanParameter gateState,
            ITimeParameter compensatedGateLength,
            IEnumParameter gateControl,
            ISweepTimeRule sweepTimeRule,
            IDataDictionary data,
            string[] superiors,
            string depInfoName)
            : base(minFftTime, estimatedFftTime, segmentLOModeFft, sweepTypeRule, rbw,
                    chanSpan, chanIntegBw, chanRbw, chanCenterFreq,
                    startFreq, stopFreq, measBw, frequencyDefine, superiors, depInfoName)
        {
            _data = data;
            _rbwType = rbwType;
            _vbw = vbw;
            _sweepPoints = sweepPoints;
            _detector = detector;
            _gateState = gateState;
            _compensatedGateLength = compensatedGateLength;
            _gateControl = gateControl;
            _sweepTimeRule = sweepTimeRule;
        }

        /// <summary>
        /// Steps in order: find the closest carrier to get the first LO frequency and mixer type,
        /// then derive the FFT LO mode, then compute the FFT width and segment count at the
        /// reference frequency. Both times are then calculated from these values. The platform
        /// database is fetched again on each call rather than cached.
        /// </summary>
        protected override void CalculateSweepTimes(double centerFreq, double span, out double minfFftTime, out double estimatedFftTime, out ServiceLoModeType loModeTypeFft)
        {
            System.Collections.Hashtable platformDatabase = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            double firstLOFreq, firstLOmixerType;
            // The channel center and integration bandwidth describe the middle carrier. The
            // segment's center and span describe the offset side.
            OffsetSweepTimeLimitDepInfo.SearchClosestCarrier(ChanCenterFreq.Value, ChanIntegBw.Value, // used for midle 
                                                centerFreq, span, //used for left 
                                                out firstLOFreq, out firstLOmixerType);
            
            // The LO mode selection is told whether the dynamic-range rule is active.
            bool useDynamicRange = SweepTypeRule == SemSweepTypeRule.DynamicRange;


            LOMode loModeFft = Utilities.GetSemLOMode(firstLOFreq, firstLOmixerType,
                                                       AcquisitionTech.Fft, useDynamicRange, platformDatabase);
            // Converts the LO mode into the service LO mode type returned to the caller.
            loModeTypeFft = SweepTimeLimitDepInfo.ConvertToServiceLOMode(loModeFft);

            // The reference frequency is the segment's upper edge, center plus half the span. For
            // example, 998 MHz and 2 MHz give 999 MHz.
            double trafficCenterFreq = centerFreq + 0.5 * span;
            // The FFT width depends on the reference frequency, the platform and whether the
            // preselector path is set up.
            double fftWidth = BriroDor.MAC.Sem.CalcAutoFftWidth(trafficCenterFreq, platformDatabase, MicrowavePathStateUtility.SetupUsePreselector(_data));
            // Rounds up so that a partial width still needs a whole segment. For example, a span
            // of 25 MHz with a 10 MHz width gives 3 segments.
            int numSegmentsFft = (int)System.Math.Ceiling(span / fftWidth);

            // The LO technology is only used by the estimated time calculation below.
            LOTechnology loTechnology = platformDatabase.SafeGet<LOTechnology>("LOTechnology");

            // The minimum time uses only span, frequency, RBW, VBW and segment count.
            minfFftTime = FftTimeLimitDepInfo.CalculateMinFftTime(span, trafficCenterFreq, Rbw.Value, Vbw.Value, numSegmentsFft);
      
            // The estimate adds filter type, sweep points, detector and gating on top of the
            // minimum-time inputs.
            estimatedFftTime = FftTimeLimitDepInfo.EstimateFftTime(span, trafficCenterFreq, Rbw.Value, (FilterType)Rbw_Type.Value,
                                       Vbw.Value, SweepPoints.Value,  SweepTimeDepInfo.SwitchDetectorEnum(_detector),
                                       numSegmentsFft, GateState.Value, CompensatedGateLength.Value, loTechnology);
        }

        /// <summary>
        /// Read-only access for subclasses, named Rbw_Type to stay distinct from the inherited Rbw
        /// getter.
        /// </summary>
        protected IEnumParameter Rbw_Type
        {
            get { return _rbwType; }
        }

        protected IFrequencyParameter Vbw
        {
            get { return _vbw; }
        }

        protected IIntParameter SweepPoints
        {
            get { return _sweepPoints; }
        }

        protected IEnumParameter DetectorEnum
        {
            get { return _detector; }
        }

        protected IBooleanParameter GateState
        {
            get { return _gateState; }
        }

        protected ITimeParameter CompensatedGateLength
        {
            get { return _compensatedGateLength; }
        }
        private readonly IEnumParameter _rbwType;
        private readonly IFrequencyParameter _vbw;
        private readonly IIntParameter _sweepPoints;
        private readonly IEnumParameter _detector;
        private readonly IBooleanParameter _gateState;
        private readonly ITimeParameter _compensatedGateLength;
        private readonly IEnumParameter _gateControl;
        private readonly ISweepTimeRule _sweepTimeRule;
        /// <summary>
        /// Compile-time constant fixed to the FFT-favouring automatic sweep-time rule.
        /// </summary>
        private const SwpTimeAutoRule _sweepTimeAutoRule = SwpTimeAutoRule.HwLimitsFavorFFT;
    }

    #endregion FftDwellTimeLimit DepInfo
}
