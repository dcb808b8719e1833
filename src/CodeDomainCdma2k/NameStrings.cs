/*
 * Keeps the parameters of a CDMA2000 code-domain measurement consistent with each other through
 * dependency-info classes, plus a table of the key strings used to look parameters up in the data
 * dictionary. Each dependency class wraps one parameter, passes it with the types of its superior
 * dependency infos to its base, and overrides FirstChange, Adjust or both to clamp, snap or force
 * its value from the parameters it holds. Capture interval, measurement interval and measurement
 * offset name each other as superiors, so a change to any one re-bounds the other two. Several
 * classes read the resolver's Instigator to act only for a particular source of change.
 */
using System;
using System.Collections;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Holds the data-dictionary key strings for this measurement; IfBw and AdcDitherState are read
    /// through data.SafeGet by IfBwDepInfo and CdpAdcDitherStateDepInfo, so changing a value here
    /// changes which dictionary entry those classes bind to.
    /// </summary>
    public class NameStrings
    {
        public static readonly string TriggerStep = "TriggerStepFordBm";
        public static readonly string TriggerStepLevel = "TriggerStepForVolt";

        public static readonly string AdcDitherState = "C2k Cdp AdcDitherState";
        public static readonly string IfBw = "CdpIfBw";
        public static readonly string SampleRate = "CdpSampleRate";
        public static readonly string PresetThreshold = "PresetThreshold";
        // Platform database key.
        public static readonly string MaxIfGainInDb = "MaxIfGainInDb";

        public static readonly string ViewSwitch = "CdpViewSwitch";
        public static readonly string ViewSwitchNum = "CdpViewSwitchNum";
        public static readonly string MeasType = "Meas Type";
        public static readonly string CodeLength = "Code Length";
        public static readonly string CodeNumber = "Code Number";
        public static readonly string IqBranch = "I/Q Branch";
        public static readonly string MeasInterval = "Meas Interval";
        public static readonly string MeasOffset = "Meas Offset";
        public static readonly string SyncTypeBs = "Sync Type for BTS";
        public static readonly string WalshCodeQOF = "Walsh code QOF";
        public static readonly string LongCodeMask = "Long Code Mask";
        public static readonly string CapturalInterval = "Capture Interval";
        public static readonly string PNOffset = "PN Offset";
        public static readonly string Spectrum = "Spectrum Inversion";
        public static readonly string ActiveSetThreshold = "Active Set Threshold";
        public static readonly string ActiveSetThresholdAuto = "Active Set Threshold Auto";
        public static readonly string ChipRate = "Chip Rate";

        public static readonly string MarkerAbsXPosition = "MarkerAbsXPosition";
        public static readonly string MarkerAOff = "MarkerAOff";
        public static readonly string MarkerInSymbol = "MarkerInSymbol";
        public static readonly string IsAnyMarkerOn = "IsAnyMarkerOn";
        public static readonly string IsMarkerFctnOn = "IsMarkerFctnOn";
        public static readonly string FakeCenterFreq = "FakeCenterFreq";
        public static readonly string FakeSpan = "FakeSpan";
        public static readonly string FakeMarkerTrace = "FakeMarkerTrace";
        public static readonly string ContinuousPeakSearch = "ContinuousPeakSearch";

        public static readonly string TraceArray = "TraceArray";
        public static readonly string TraceSymbolWidth = "TraceSymbolWidth";
        public static readonly string TraceDemodBits = "TraceDemodBits";

        public static readonly string SresSymbolEvmRms = "SresSymbolEvmRms";
        public static readonly string SresSymbolEvmPeak = "SresSymbolEvmPeak";
        public static readonly string SresSymbolMagError = "SresSymbolMagError";
        public static readonly string SresSymbolPhaseError = "SresSymbolPhaseError";
        public static readonly string SresTotalPowerByChip = "SresTotalPowerByChip";
        public static readonly string SresAvgChannelPower = "SresAvgChannelPower";
        public static readonly string SresTotalPowerByCdp = "SresTotalPowerByCdp";
        public static readonly string SresTotalActivePower = "SresTotalActivePower";
        public static readonly string SresPilotPower = "SresPilotPower";
        public static readonly string SresMaxActivePower = "SresMaxActivePower";
        public static readonly string SresAvgActivePower = "SresAvgActivePower";
        public static readonly string SresMaxInactivePower = "SresMaxInactivePower";
        public static readonly string SresAvgInactivePower = "SresAvgInactivePower";
        public static readonly string SresNumOfActiveChannel = "SresNumOfActiveChannel";
        public static readonly string SresPSchPower = "SresPSchPower";
        public static readonly string SresSSchPower = "SresSSchPower";
        public static readonly string SresTimeOffset = "SresTimeOffset";
        public static readonly string SresIChanAvgActivePower = "SresIChanAvgActivePower";
        public static readonly string SresIChanMaxInactivePower = "SresIChanMaxInactivePower";
        public static readonly string SresQChanAvgActivePower = "SresQChanAvgActivePower";
        public static readonly string SresQChanMaxInactivePower = "SresQChanMaxInactivePower";
        public static readonly string SresModScheme = "SresModScheme";
        public static readonly string SresChannelCde = "SresChannelCde";
        public static readonly string SresIChanAvgInactivePower = "SresIChanAvgInactivePower";

        public static readonly string SresQChanAvgInactivePower = "SresQChanAvgInactivePower";
        public static readonly string SresNumPilotBits = "SresNumPilotBits";
        public static readonly string SresPreambleSignature = "SresPreambleSignature";
        public static readonly string SresSampleRate = "SresSampleRate";
        public static readonly string SresBaseCodeLength = "SresBaseCodeLength";
        public static readonly string SresCodeLevel = "SresCodeLevel";
        public static readonly string SresCodeNumber = "SresCodeNumber";
        public static readonly string SresIqPart = "SresIqPart";
        public static readonly string SresMeasOffset = "SresMeasOffset";
        public static readonly string SresMeasInterval = "SresMeasInterval";
        public static readonly string SresCodeDomainComposite = "SresCodeDomainComposite";
        public static readonly string SresCodeDomainCompositeSymbolRate = "SresCodeDomainCompositeSymbolRate";

        public static readonly string GraphCodeDomainPower = "GraphCodeDomainPower";
        public static readonly string GraphCodeDomainMetrics = "GraphCodeDomainMetrics";
        public static readonly string GraphCodeDomainError = "GraphCodeDomainError";
        public static readonly string GraphSymbolMagError = "GraphSymbolMagError";
        public static readonly string GraphSymbolPhaseError = "GraphSymbolPhaseError";
        public static readonly string GraphSymbolEvm = "GraphSymbolEvm";
        public static readonly string GraphSymbolMetrics = "GraphSymbolMetrics";
        public static readonly string GraphSymbolPower = "GraphSymbolPower";
        public static readonly string GraphIqPolar = "GraphIqPolar";
        public static readonly string GraphDemodBits = "GraphDemodBits";

    }

    /// <summary>
    /// Registers the electronic-attenuator-available flag as a dependency node with no adjusting
    /// logic of its own, so that ElecAttenEnableDepInfo can name it as a superior type.
    /// </summary>
    public class ElecAttenAvailableDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ElecAttenAvailableDepInfo(IBooleanParameter elecAttenAvailable)
            : base(elecAttenAvailable)
        {
        }
    }
    /// <summary>
    /// Ties the electronic-attenuator on/off flag to the availability flag: whenever the flag is
    /// unavailable it is forced off, both on first change and on later adjustment.
    /// </summary>
    public class ElecAttenEnableDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter _elecAttenOn;
        IBooleanParameter _elecAttenAvailable;

        public ElecAttenEnableDepInfo(IBooleanParameter elecAttenAvailable, IBooleanParameter elecAttenOn)
            : base(elecAttenOn, typeof(ElecAttenAvailableDepInfo))
        {
            _elecAttenAvailable = elecAttenAvailable;
            _elecAttenOn = elecAttenOn;
        }

        public override void FirstChange()
        {
            // Only turns the flag off; when the attenuator is available, a user's on or off choice
            // is left untouched.
            if (!_elecAttenAvailable.Value)
            {
                _elecAttenOn.Value = false;
            }
        }

        public override void Adjust()
        {
            if (!_elecAttenAvailable.Value)
            {
                _elecAttenOn.Value = false;
            }
        }
    }
    /// <summary>
    /// Forces the pre-adjust attenuation method to Off whenever the electronic attenuator is off,
    /// and it is re-run after ElecAttenEnableDepInfo, so turning the attenuator off through the
    /// unavailable path also clears the method.
    /// </summary>
    public class PreAdjustAttenDepInfo : global::Common.DR.DataObjDepInfo
    {
        IBooleanParameter _elecAttenOn;
        IEnumParameter m_PreAdjustAtten;

        public PreAdjustAttenDepInfo(IBooleanParameter elecAttenOn, IEnumParameter preAdjustAtten)
            : base(preAdjustAtten, new Type[] { typeof(ElecAttenEnableDepInfo) })
        {
            _elecAttenOn = elecAttenOn;
            m_PreAdjustAtten = preAdjustAtten;
        }

        public override void FirstChange()
        {
            if (!_elecAttenOn.Value)
            {
                m_PreAdjustAtten.Value = BriroDor.Types.PreAdjustAttenMethod.Off;
            }
        }

        public override void Adjust()
        {
            if (!_elecAttenOn.Value)
            {
                m_PreAdjustAtten.Value = BriroDor.Types.PreAdjustAttenMethod.Off;
            }
        }
    }

    // Every pole has the same auto-forced-off behavior. To reduce the number of
    // classes, they are defined here once, with the poles each appear in coming
    // more or less alphabetically as they occur in the wsp file.
    public class BafParameterAutoDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Superior dependency type whose arrival as instigator turns the auto flag off.
        /// </summary>
        IBooleanParameter _isAuto;
        Type _superior;

        public BafParameterAutoDepInfo(IBooleanParameter isAuto, Type superior)
            : base(isAuto, superior)
        {
            _isAuto = isAuto;
            _superior = superior;
        }

        /// <summary>
        /// Sets the auto flag to false only when the resolver's current instigator has the same
        /// Name as the superior type passed in, so setting the tied value directly takes the
        /// parameter out of auto while other changes keep auto as it was; with no instigator
        /// nothing changes.
        /// </summary>
        public override void Adjust()
        {
            bool forceAutoOff = false;

            if (_dependencyResolver.Instigator != null)
            {
                forceAutoOff |= (_dependencyResolver.Instigator.Name == _superior.Name);
            }

            if (forceAutoOff)
            {
                _isAuto.Value = false;
            }
        }
    }

    /// <summary>
    /// Binds the active set threshold auto flag to ActiveSetThresholdBafDepInfo, so an explicit
    /// change of the threshold itself switches threshold auto off through the base class's
    /// instigator name check.
    /// </summary>
    public class ActiveSetThresholdBafAutoDepInfo : BafParameterAutoDepInfo
    {
        public ActiveSetThresholdBafAutoDepInfo(IBooleanParameter isAuto, IDoubleParameter activeSetThreshold)
            : base(isAuto, typeof(ActiveSetThresholdBafDepInfo))
        {
        }
    }


    /// <summary>
    /// Registers the active set threshold as a dependency node so other classes can list it as a
    /// superior.
    /// </summary>
    public class ActiveSetThresholdBafDepInfo : global::Common.DR.DataObjDepInfo
    {
        public ActiveSetThresholdBafDepInfo(IDoubleParameter activeSetThreshold)
            : base(activeSetThreshold)
        {
        }
    }

    /// <summary>
    /// Advances the preset threshold counter in a wrap-around cycle; it is attached below
    /// ActiveSetThresholdBafDepInfo.
    /// </summary>
    public class PresetThresholdDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IIntParameter _presetThreshold;

        public PresetThresholdDepInfo(IIntParameter presetThreshold, IDoubleParameter activeSetThreshold)
            : base(presetThreshold, typeof(ActiveSetThresholdBafDepInfo))
        {
            _presetThreshold = presetThreshold;
        }

        public override void Adjust()
        {
            // A null instigator means the adjustment started from the preset threshold itself;
            // adjustments started by the active set threshold leave the counter alone.
            if (_dependencyResolver.Instigator == null)  // PresetThreshold change
            {
                // Wraps at the top of the range: with MaxValue 3, a value of 3 becomes 0 and a
                // value of 1 becomes 2, so repeated triggers cycle 0, 1, 2, 3, 0.
                if (_presetThreshold.Value == _presetThreshold.MaxValue)
                {
                    _presetThreshold.Value = 0;
                }
                else
                {
                    _presetThreshold.Value++;
                }
            }
        }
    }

    // BaseCodeLength
    public class BaseCodeLengthFpDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Enumerated form of the base code length as shown on the front panel.
        /// </summary>
        private IEnumParameter _baseCodeLengthFp;
        /// <summary>
        /// Integer base code length, kept at 64 or 128.
        /// </summary>
        private IIntParameter _baseCodeLength;

        public BaseCodeLengthFpDepInfo(IEnumParameter baseCodeLengthFp, IIntParameter baseCodeLength)
            : base(baseCodeLengthFp, typeof(BaseCodeLengthDepInfo))
        {
            _baseCodeLengthFp = baseCodeLengthFp;
            _baseCodeLength = baseCodeLength;
        }

        /// <summary>
        /// Mirrors the integer length into the enum: exactly 64 gives CODELEVEL6 and any other
        /// value gives CODELEVEL7, so a value of 128 or any odd value maps to level 7.
        /// </summary>
        public override void Adjust()
        {
            if (_baseCodeLength.Value == 64)
            {
                _baseCodeLengthFp.Value = BaseCodeLengthType.CODELEVEL6;
            }
            else
            {
                _baseCodeLengthFp.Value = BaseCodeLengthType.CODELEVEL7;
            }
        }
    }

    /// <summary>
    /// Keeps the integer base code length and its enum form in step in the other direction, and
    /// snaps the integer to one of the two allowed lengths.
    /// </summary>
    public class BaseCodeLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        private IEnumParameter _baseCodeLengthFp;
        private IIntParameter _baseCodeLength;

        public BaseCodeLengthDepInfo(IEnumParameter baseCodeLengthFp, IIntParameter baseCodeLength)
            : base(baseCodeLength, typeof(BaseCodeLengthFpDepInfo))
        {
            _baseCodeLengthFp = baseCodeLengthFp;
            _baseCodeLength = baseCodeLength;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Snaps to the nearer allowed length with 96 as the split: 80 becomes 64, 96 or 100
            // becomes 128. The inequality checks avoid writing a value that is already correct.
            if (_baseCodeLength.Value < 96)
            {
                if (_baseCodeLength.Value != 64)
                {
                    _baseCodeLength.Value = 64;
                }
            }
            else if (_baseCodeLength.Value != 128)
            {
                _baseCodeLength.Value = 128;
            }
        }

        public override void Adjust()
        {
            // Derives the integer from the enum: CODELEVEL6 gives 64, every other enum value gives
            // 128.
            if (((BaseCodeLengthType)_baseCodeLengthFp.Value) == BaseCodeLengthType.CODELEVEL6)
            {
                _baseCodeLength.Value = 64;
            }
            else
            {
                _baseCodeLength.Value = 128;
            }
        }
    }

    public class SubstituteRangeValueDepInfo : global::Common.DR.DataObjDepInfo
    {
        IEnumParameter _autoCalcRange, _iRange, _qRange;
        IOnOffParameter _rangeAuto;

        public SubstituteRangeValueDepInfo(IEnumParameter autoCalcRange, IEnumParameter iRange, IEnumParameter qRange, IOnOffParameter rangeAuto)
            : base(autoCalcRange)
        {
            base.ConnectDataTouchedEvent();
            _autoCalcRange = autoCalcRange;
            _iRange = iRange;
            _qRange = qRange;
            _rangeAuto = rangeAuto;
        }

        /// <summary>
        /// When use preset button, use the method to synchronize parameters.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            if (_rangeAuto.Value == OnOffValue.Off)
            {
                if (_iRange.Value != _autoCalcRange.Value)
                {
                    _iRange.Value = _autoCalcRange.Value;
                }

                if (_qRange.Value != _autoCalcRange.Value)
                {
                    _qRange.Value = _autoCalcRange.Value;
                }
            }
        }
    }

    public class BbiqC2kAbortAndRestartDepInfo : global::Common.DR.GeneralAbortAndRestartDepInfo
    {
        public BbiqC2kAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas, Type[] superiors) : base(meas, superiors) { }
        public BbiqC2kAbortAndRestartDepInfo(BriroDor.Application.IMeasurement meas, string[] superiors) : base(meas, superiors) { }

        public override void Adjust()
        {
            global::Common.DR.DependencyInfo instigator = _dependencyResolver.Instigator;

            // Returning before base.Adjust is what skips the abort and restart; any other
            // instigator, including none, falls through to the base behavior.
            if (instigator is SubstituteRangeValueDepInfo)
            {
                return;
            }

            base.Adjust();
        }
    }

    /// <summary>
    /// Range-auto calculator whose result does not depend on the signal: GetRangeAutoValue always
    /// reports the Low gain range.
    /// </summary>
    public class BbiqRangeAutoDummyCalculator : BbiqRangeAutoValueCalculator
    {
        public BbiqRangeAutoDummyCalculator(IOnOffParameter rangeAuto, Type depInfoSuperiors)
            : base(rangeAuto, new Type[] { depInfoSuperiors })
        {
        }

        public override BriroDor.Types.BbiqGainRange GetRangeAutoValue()
        {
            return BriroDor.Types.BbiqGainRange.Low;
        }
    }

    /// <summary>
    /// Keeps the IF bandwidth within the maximum the platform allows, re-evaluated when the signal
    /// input port or baseband IQ input changes.
    /// </summary>
    public class IfBwDepInfo : global::Common.DR.DataObjDepInfo
    {
        static Type[] _superiors = new Type[] { typeof(SignalInputPortDepInfo), typeof(BbiqSignalInputDepInfo) };
        IFrequencyParameter _ifBW;
        double _maxIFBW;
        protected bool _isPresettingFlag = false;
        System.Collections.Hashtable _platform;

        public IfBwDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>(NameStrings.IfBw), data, _superiors)
        {
            _ifBW = data.SafeGet<IFrequencyParameter>(NameStrings.IfBw);
            // The data dictionary must hold a Hashtable under "PlatformDatabase"; the cast fails
            // if the entry is of another type.
            _platform = (System.Collections.Hashtable)data["PlatformDatabase"];
            _maxIFBW = InfoBwUtils.GetMaxInfoBW(_platform);
        }

        public override void Adjust()
        {
            // Lets InfoBwUtils re-bound the IF bandwidth parameter from the platform database,
            // then refreshes the cached maximum from the same source.
            InfoBwUtils.AdjustMaxValue(_ifBW, _platform);
            _maxIFBW = InfoBwUtils.GetMaxInfoBW(_platform);
        }
    }

    /// <summary>
    /// Bounds the capture interval by the captured data when the source is local, and keeps the
    /// measurement offset and interval inside the capture interval.
    /// </summary>
    public class CaptureIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
        IIntParameter _captureInterval;
        IIntParameter _measInterval;
        IIntParameter _measOffset;
        IEnumParameter _dataSource;
        BriroDor.Application.IIQCaptureApplication _application;
        IDoubleParameter _sampleRate;
        /// <summary>
        /// Upper limit for the capture interval, applied for non-local sources and also as a cap on
        /// the local-source limit.
        /// </summary>
        const int _maxCaptureIntervalNonLocalSource = 32;

        public CaptureIntervalDepInfo(IIntParameter captureInterval, IIntParameter measInterval, IIntParameter measOffset, IEnumParameter dataSource, BriroDor.Application.IIQCaptureApplication application, IDoubleParameter sampleRate)
            : base(captureInterval, new Type[] { typeof(MeasIntervalDepInfo), typeof(MeasOffsetDepInfo), typeof(DataSourceDepInfo), typeof(CaptureBufferDepInfo) })
        {
            _captureInterval = captureInterval;
            _measInterval = measInterval;
            _measOffset = measOffset;
            _dataSource = dataSource;
            _application = application;
            _sampleRate = sampleRate;
        }

        /// <summary>
        /// When use preset button, use the method to synchronize parameters.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // Offset must leave at least one unit inside the capture: with a capture interval of
            // 10, an offset of 12 becomes 9.
            if (_measOffset.Value > _captureInterval.Value - 1)
            {
                _measOffset.Value = _captureInterval.Value - 1;
            }
            if (_measInterval.Value > _captureInterval.Value)
            {
                _measInterval.Value = _captureInterval.Value;
            }
        }

        public override void Adjust()
        {
            // Local-source data sets the limit from the stored IQ samples; any other source just
            // restores the fixed maximum.
            if (((BriroDor.Types.DataSourceSoapp)_dataSource.Value) == BriroDor.Types.DataSourceSoapp.LocalSource)
            {
                // Without a capture buffer or a SampleInterval entry the maximum is left as it
                // was, but the offset and interval clamps below still run.
                if ((_application.CaptureBuffer != null) && (_application.IQDataTable["SampleInterval"] != null))
                {
                    // The sample rate is written as the inverse of the stored sample interval, so
                    // this step also updates the sample-rate parameter.
                    double sampleInterval = (double)_application.IQDataTable["SampleInterval"];
                    _sampleRate.Value = 1.0 / sampleInterval;
                    // Converts the adjusted capture time from half the buffer length into a count
                    // of 1.25 units and truncates it: a returned 0.02 gives 0.02 × 1000 / 1.25 =
                    // 16.
                    int maxCaptureInterval = (int)(CalculateUtil.GetAdjustedCaptureInterval(_application.CaptureBuffer.Length / 2, _sampleRate.Value) * 1000 / 1.25); //1.25MS as max capture interval
                    if (maxCaptureInterval > _maxCaptureIntervalNonLocalSource)
                    {
                        maxCaptureInterval = _maxCaptureIntervalNonLocalSource;
                    }
                    // The value is clamped before MaxValue is lowered, so the current value never
                    // sits above the new maximum.
                    if (_captureInterval.Value > maxCaptureInterval)
                    {
                        _captureInterval.Value = maxCaptureInterval;
                    }
                    _captureInterval.MaxValue = maxCaptureInterval;
                }
            }
            else
            {
                _captureInterval.MaxValue = _maxCaptureIntervalNonLocalSource;
            }
            // Same clamps as in FirstChange, run on every adjustment so a smaller capture interval
            // pulls the offset and interval down with it.
            if (_measOffset.Value > _captureInterval.Value - 1)
            {
                _measOffset.Value = _captureInterval.Value - 1;
            }
            if (_measInterval.Value > _captureInterval.Value)
            {
                _measInterval.Value = _captureInterval.Value;
            }
        }
    }

    /// <summary>
    /// Keeps the measurement interval within what the capture interval leaves after the offset.
    /// </summary>
    public class MeasIntervalDepInfo : global::Common.DR.DataObjDepInfo
    {
        IIntParameter _captureInterval;
        IIntParameter _measInterval;
        IIntParameter _measOffset;

        public MeasIntervalDepInfo(IIntParameter measInterval, IIntParameter measOffset, IIntParameter captureInterval)
            : base(measInterval, new Type[] { typeof(CaptureIntervalDepInfo), typeof(MeasOffsetDepInfo) })
        {
            _captureInterval = captureInterval;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        /// <summary>
        /// When use preset button, use the method to synchronize parameters.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // On first change only the capture interval is checked, without the offset; Adjust
            // applies the tighter bound.
            if (_measInterval.Value > _captureInterval.Value)
            {
                _measInterval.Value = _captureInterval.Value;
            }
        }

        public override void Adjust()
        {
            // Interval plus offset must fit in the capture: capture 16, offset 4 and interval 14
            // give an interval of 12.
            if (_measInterval.Value > _captureInterval.Value - _measOffset.Value)
            {
                _measInterval.Value = _captureInterval.Value - _measOffset.Value;
            }
        }
    }

    /// <summary>
    /// Keeps the measurement offset within what the capture interval leaves after the measurement
    /// interval.
    /// </summary>
    public class MeasOffsetDepInfo : global::Common.DR.DataObjDepInfo
    {
        IIntParameter _captureInterval;
        IIntParameter _measInterval;
        IIntParameter _measOffset;

        public MeasOffsetDepInfo(IIntParameter measInterval, IIntParameter measOffset, IIntParameter captureInterval)
            : base(measOffset, new Type[] { typeof(CaptureIntervalDepInfo), typeof(MeasIntervalDepInfo) })
        {
            _captureInterval = captureInterval;
            _measInterval = measInterval;
            _measOffset = measOffset;
        }

        /// <summary>
        /// When use preset button, use the method to synchronize parameters.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // On first change the offset is only held below the capture interval, leaving room for
            // at least one unit.
            if (_measOffset.Value > _captureInterval.Value - 1)
            {
                _measOffset.Value = _captureInterval.Value - 1;
            }
        }

        public override void Adjust()
        {
            // Offset plus interval must fit in the capture: capture 16 and interval 12 cap the
            // offset at 4; an interval equal to the capture interval forces the offset to 0.
            if (_measOffset.Value > _captureInterval.Value - _measInterval.Value)
            {
                _measOffset.Value = _captureInterval.Value - _measInterval.Value;
            }
        }
    }

    /// <summary>
    /// Registers the data source parameter as a dependency node so that CaptureIntervalDepInfo
    /// re-evaluates when the source changes.
    /// </summary>
    public class DataSourceDepInfo : global::Common.DR.DataObjDepInfo
    {
        public DataSourceDepInfo(IEnumParameter dataSource)
            : base(dataSource)
        {
        }
    }

    /// <summary>
    /// Dependency node fed by the measurement rather than by a parameter: the measurement raises
    /// CaptureBufferDepInfoOnChangedEvent and this node's OnChanged runs, which lets
    /// CaptureIntervalDepInfo re-bound itself when new IQ data arrives.
    /// </summary>
    public class CaptureBufferDepInfo : global::Common.DR.DependencyInfo
    {
        public CaptureBufferDepInfo(CdpCdma2kMeasurement cdpMeas)
        {
            cdpMeas.CaptureBufferDepInfoOnChangedEvent += OnChanged;
        }
    }

    /// <summary>
    /// ADC dither state node built from the data dictionary; it hands the dither flag, IF
    /// bandwidth, the "IFGain" flag and the input port to the shared base, with IF gain state and
    /// signal input port as superiors.
    /// </summary>
    public class CdpAdcDitherStateDepInfo : AdcDitherStateDepInfoBase
    {
        public CdpAdcDitherStateDepInfo(BriroDor.InstInterfaces.IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState), data,
            false,
            null,
            data.SafeGet<IFrequencyParameter>(NameStrings.IfBw),
            data.SafeGet<IBooleanParameter>("IFGain"),
            BriroDor.Utils.IoUtils.InputPort, typeof(IfGainStateDepInfo), typeof(SignalInputPortDepInfo))
        {
        }
    }

    // CodeLength
    public class CodeLengthDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Code length, snapped to a power of two.
        /// </summary>
        IIntParameter _codeLength;

        public CodeLengthDepInfo(IIntParameter CodeLength)
            : base(CodeLength)
        {
            _codeLength = CodeLength;
        }

        /// <summary>
        /// When use preset button, use the method.
        /// According to the automation API, the value of parameter is the closet discrete value of setting.
        /// </summary>
        public override void FirstChange()
        {
            // Rounds up to the next power of two from 2 to 128: 1 becomes 2, 5 becomes 8, 64 stays
            // 64, and values above 128 are left unchanged.
            base.FirstChange();
            if (_codeLength.Value <= Math.Pow(2, 1))
            {
                _codeLength.Value = (int)Math.Pow(2, 1);
            }
            else if (_codeLength.Value <= Math.Pow(2, 2))
            {
                _codeLength.Value = (int)Math.Pow(2, 2);
            }
            else if (_codeLength.Value <= Math.Pow(2, 3))
            {
                _codeLength.Value = (int)Math.Pow(2, 3);
            }
            else if (_codeLength.Value <= Math.Pow(2, 4))
            {
                _codeLength.Value = (int)Math.Pow(2, 4);
            }
            else if (_codeLength.Value <= Math.Pow(2, 5))
            {
                _codeLength.Value = (int)Math.Pow(2, 5);
            }
            else if (_codeLength.Value <= Math.Pow(2, 6))
            {
                _codeLength.Value = (int)Math.Pow(2, 6);
            }
            else if (_codeLength.Value <= Math.Pow(2, 7))
            {
                _codeLength.Value = (int)Math.Pow(2, 7);
            }
        }
    }

    /// <summary>
    /// Keeps the code number inside the current code length, moving both the value and its upper
    /// limit.
    /// </summary>
    public class CodeNumberDepInfo : global::Common.DR.DataObjDepInfo
    {
        IIntParameter _codeNumber;
        IIntParameter _codeLength;

        public CodeNumberDepInfo(IIntParameter CodeNumber, IIntParameter CodeLength)
            : base(CodeNumber, typeof(CodeLengthDepInfo))
        {
            _codeNumber = CodeNumber;
            _codeLength = CodeLength;
        }

        /// <summary>
        /// When use preset button, use the method to synchronize parameters.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            // The valid code numbers run from 0 to length minus 1: with a code length of 16, a
            // code number of 20 becomes 15 and MaxValue becomes 15.
            if (_codeNumber.Value > _codeLength.Value - 1)
            {
                _codeNumber.Value = _codeLength.Value - 1;
            }
            _codeNumber.MaxValue = _codeLength.Value - 1;
        }

        public override void Adjust()
        {
            // Adjust repeats the clamp on every code length change; the value is lowered before
            // MaxValue is set, so a shorter code never leaves the number above its new limit.
            if (_codeNumber.Value > _codeLength.Value - 1)
            {
                _codeNumber.Value = _codeLength.Value - 1;
            }
            _codeNumber.MaxValue = _codeLength.Value - 1;
        }
    }
}
