/*
 * Creates and configures the SEM measurement's local parameter objects, in one fixed order. Each
 * object gets a key, a default and current value, and often limits, formatting and a persistence
 * option; many are also bound to one or more SCPI command and query paths. Some objects are not
 * created here but fetched from the shared `_dataDictionary`, so this measurement points at
 * attenuation, gain and preamp parameters owned elsewhere. Several steps depend on earlier ones:
 * the average counter, the preset detector values and the two Y reference parameters all read
 * objects built before them. The per-offset result arrays are all sized from `NUM_OF_OFFSETS`.
 */
using System;
using System.ComponentModel;
using System.Linq;

using BriroDor.Application;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.Licensing;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using static BriroDor.MAC.Sem;
using BriroDor.Physics;
using BriroDor.Plugin;
using BriroDor.Utils;
using Keysight.SA.Data;

using Mac = BriroDor.MAC;
using Physics = BriroDor.Physics;
using Presentation = BriroDor.Types.Presentation;
using Environment = BriroDor.Licensing.Environment;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
public partial class SemMeasurement : MeasurementBase
{

/// <summary>
/// Builds every field from scratch each time it runs, so calling it again replaces the objects (and
/// any listeners on them) rather than resetting their values. Being virtual, a derived measurement
/// can replace or extend the set, but anything that reads these fields must run after it.
/// </summary>
protected virtual void CreateMeasLocalDataObjects()
		{
			// Limit is 0 to 500000000 in the same Hz units that `m_Span` formats with "Hz", i.e. 0
			// to 500 MHz. It has no SCPI binding and is only reachable from code.
			m_maxActiveStopFreqInLowerSide = new FrequencyParameter();
			m_maxActiveStopFreqInLowerSide.Key = "MaxActiveStopFreqInLowerSide";
			m_maxActiveStopFreqInLowerSide.DefaultValue = 0 ;
			m_maxActiveStopFreqInLowerSide.Value = 0;
			m_maxActiveStopFreqInLowerSide.MinValue= 0 ;
			m_maxActiveStopFreqInLowerSide.MaxValue= 500000000 ;
			m_maxActiveStopFreqInLowerSide.SaveRecallType = PersistOption.OnlyReset;
			 

			// `WrapAround` lets stepping past the last filter shape cycle back to the first. The
			// default `AutoSense` is written to both `DefaultValue` and `Value`, so the object
			// starts in its preset state.
			m_filterType = new EnumParameter<SemFilterType>(true);
			m_filterType.DefaultValue = SemFilterType.AutoSense;
			m_filterType.Value = SemFilterType.AutoSense;
			m_filterType.Key = "SemRbwShape";
			m_filterType.SaveRecallType = PersistOption.OnlyReset;
			m_filterType.WrapAround = true;

            // Square brackets in the SCPI path follow the usual SCPI rule that the node is
            // optional. Upper-case letters mark the short form, so both `SEM:BAND:SHAP` and the
            // full spelling resolve to the same parameter.
            SetScpiCommandAndQuery(m_filterType, "[:SENSe]:SEMask:BANDwidth<>:SHAPe");
            
            m_semAverageState = new Keysight.SA.Data.BooleanParameter();
			m_semAverageState.DefaultValue = false;
			m_semAverageState.Key = "SemAverageState";
			m_semAverageState.Value = false;
			m_semAverageState.SaveRecallType = PersistOption.OnlyReset;
           
            SetScpiCommandAndQuery(m_semAverageState, "[:SENSe]:SEMask:AVERage[:STATe]");
            
            // The average count is limited to 1 through 10000 with default 10. `Value` is copied
            // from `DefaultValue` only after the limits are in place, so the starting value is
            // checked against the final range.
            m_semAverageNumber = new Keysight.SA.Data.IntParameter();
            m_semAverageNumber.DisplayName = "Avg/Hold Number";
            m_semAverageNumber.DefaultValue = 10;
			m_semAverageNumber.FormatString = "{0:G}";
            m_semAverageNumber.Key = "SemAverageNumber"; 	                          
            m_semAverageNumber.MaxValue = 10000;
            m_semAverageNumber.MinValue = 1;
			m_semAverageNumber.Value = m_semAverageNumber.DefaultValue;
			m_semAverageNumber.SaveRecallType = PersistOption.OnlyReset;
            
                       
            SetScpiCommandAndQuery(m_semAverageNumber, "[:SENSe]:SEMask:AVERage:COUNt");

			// The counter's maximum is copied from `m_semAverageNumber.MaxValue`, so it must be
			// created after that object. Changing the count's maximum later does not move this
			// limit. No `MinValue` or `Value` is assigned here, only the default of 0.
			m_semAverageCounter = new Keysight.SA.Data.IntParameter();
            m_semAverageCounter.MaxValue = m_semAverageNumber.MaxValue;
			m_semAverageCounter.DefaultValue = 0;
			m_semAverageCounter.Key = "SemAverageCounter";
			m_semAverageCounter.SaveRecallType = PersistOption.OnlyReset;
          			
			// The percentage shows two decimals, and `FormattedValue` is seeded with "0.00" so the
			// displayed text matches the default 0 before any update formats it.
			m_semAveragePercentage = new Keysight.SA.Data.DoubleParameter();
			m_semAveragePercentage.Key = "SemAveragePercentage";
			m_semAveragePercentage.DefaultValue = 0;
			m_semAveragePercentage.Value = m_semAveragePercentage.DefaultValue;
			m_semAveragePercentage.FormatString = "{0:F2}";
			m_semAveragePercentage.FormattedValue = "0.00";
			m_semAveragePercentage.SaveRecallType = PersistOption.OnlyReset;
			// The reference (carrier) and offset average types are separate objects with the same
			// Rms default. Each has its own SCPI node, CARRier:TYPE and OFFSet:TYPE, so they can
			// differ.
			_refAverageType = new EnumParameter<SemAverageType>(true);
			_refAverageType.Key = "RefAverageType";
			_refAverageType.DefaultValue = SemAverageType.Rms;
			_refAverageType.Value = _refAverageType.DefaultValue;
			_refAverageType.SaveRecallType = PersistOption.OnlyReset;

            SetScpiCommandAndQuery(_refAverageType, "[:SENSe]:SEMask:AVERage:CARRier:TYPE");
            
            _offsetAverageType = new EnumParameter<SemAverageType>(true);
			_offsetAverageType.Key = "OffsetAverageType";
			_offsetAverageType.DefaultValue = SemAverageType.Rms;
			_offsetAverageType.Value = _offsetAverageType.DefaultValue;
			_offsetAverageType.SaveRecallType = PersistOption.OnlyReset;
            
            SetScpiCommandAndQuery(_offsetAverageType, "[:SENSe]:SEMask:AVERage:OFFSet:TYPE");
            // `_averageMode` is not constructed in this method. Only its default becomes `Repeat`
            // and its `Value` is not touched here, so the object must already exist when this
            // method runs or the line throws a `NullReferenceException`.
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            
            // The SCPI binding is made before the enum members are added. The three members then
            // supply the accepted tokens TPRef, PSDRef and SPRef with indexes 0, 1 and 2.
            m_MeasType = new EnumParameter<BriroDor.MAC.Sem.RefType>(false);
			m_MeasType.DefaultValue = BriroDor.MAC.Sem.RefType.TPRef;
			m_MeasType.DisabledErrorMessage = "";
			m_MeasType.FormatProvider = null;
			m_MeasType.Key = "MeasType";
			m_MeasType.Value = m_MeasType.DefaultValue;
			m_MeasType.WrapAround = true;
			m_MeasType.SaveRecallType = PersistOption.OnlyReset;
            
            SetScpiCommandAndQuery(m_MeasType, "[:SENSe]:SEMask:TYPE");
            
            // No localized display-name getter is given for these members (the third argument is
            // null), unlike the detector members below, which read their names from the resource
            // catalog.
            m_MeasType.Members.Add(new EnumMemberInfo(BriroDor.MAC.Sem.RefType.TPRef, "Total Power Ref", null, "TPRef", 0, true, true));
			m_MeasType.Members.Add(new EnumMemberInfo(BriroDor.MAC.Sem.RefType.PSDRef, "PSD Ref", null, "PSDRef", 1, true, true));
			m_MeasType.Members.Add(new EnumMemberInfo(BriroDor.MAC.Sem.RefType.SpectrumPkRef, "Spectrum Pk Ref", null, "SPRef", 2, true, true));
			// RRC filter state defaults to off. `m_FilterAlpha` below holds the filter's alpha
			// separately and is not switched off with it in this method.
			m_RrcFilter = new Keysight.SA.Data.BooleanParameter();
			m_RrcFilter.DefaultValue = false;
			m_RrcFilter.DisabledErrorMessage = "";
			m_RrcFilter.FormatProvider = null;
			m_RrcFilter.Key = "RrcFilter";
			m_RrcFilter.Value = m_RrcFilter.DefaultValue;
			m_RrcFilter.WrapAround = true;
			m_RrcFilter.SaveRecallType = PersistOption.OnlyReset;          
            
            SetScpiCommandAndQuery(m_RrcFilter, "[:SENSe]:SEMask:FILTer[:RRC][:STATe]");
            
            // Alpha ranges 0.01 to 1 with default 0.22. Both the step key and the knob move by
            // 0.01, which matches the two-decimal format and fixed accuracy. `NanAllowed` is
            // false, so NaN is not taken as a value.
            m_FilterAlpha = new Keysight.SA.Data.DoubleParameter();
			m_FilterAlpha.Accuracy = AccuracyFactory.Fixed(2);
			m_FilterAlpha.AllowReentrantCalls = false;
			m_FilterAlpha.DefaultValue = 0.22;
			m_FilterAlpha.DisabledErrorMessage = "";
			m_FilterAlpha.DisplayName = "RRC Filter Alpha";
			m_FilterAlpha.DynamicMax = null;
			m_FilterAlpha.DynamicMin = null;
			m_FilterAlpha.EntryQuantizer = null;
			m_FilterAlpha.FormatString = "{0:F2}";
			m_FilterAlpha.FormattedValue = "0.00";
			m_FilterAlpha.MaxValue = 1;
			m_FilterAlpha.MinValue = 0.01;
			m_FilterAlpha.Key = "FilterAlpha";
			m_FilterAlpha.NanAllowed = false;
			m_FilterAlpha.StepProvider = new ConstantStepProvider(0.01);
			m_FilterAlpha.RpgProvider = new ConstantStepProvider(0.01);
			m_FilterAlpha.Value = m_FilterAlpha.DefaultValue;
			m_FilterAlpha.SaveRecallType = PersistOption.OnlyReset;

            SetScpiCommandAndQuery(m_FilterAlpha, "[:SENSe]:SEMask:FILTer[:RRC]:ALPHa");

			// The enabled state is read from `_loCanSweep` once, at creation, and becomes both
			// `DefaultEnableState` and `Enabled`. If `_loCanSweep` changes afterwards, this
			// parameter does not follow it unless other code updates it.
			_SweepTypeRule = new EnumParameter<SemSweepTypeRule>(true);
			_SweepTypeRule.Key = "SweepTypeRule";
			_SweepTypeRule.DefaultValue = SemSweepTypeRule.DynamicRange;
			_SweepTypeRule.Value = _SweepTypeRule.DefaultValue;
			_SweepTypeRule.DefaultEnableState = _loCanSweep;
			_SweepTypeRule.Enabled = _SweepTypeRule.DefaultEnableState;
			_SweepTypeRule.WrapAround = true;
			_SweepTypeRule.SaveRecallType = PersistOption.OnlyReset;

            SetScpiCommandAndQuery(_SweepTypeRule, "[:SENSe]:SEMask:SWEep<>:TYPE:AUTO:RULes");
            

			// A plain internal flag with no SCPI binding or limits. It starts false and is stored
			// under the key "IsDigitalVideoSemMeasRestart".
			m_isDigitalVideoSemRestartNeeded = new Keysight.SA.Data.BooleanParameter();
			m_isDigitalVideoSemRestartNeeded.DefaultValue  = false;
			m_isDigitalVideoSemRestartNeeded.Key = "IsDigitalVideoSemMeasRestart";
			m_isDigitalVideoSemRestartNeeded.Value = m_isDigitalVideoSemRestartNeeded.DefaultValue;
			m_isDigitalVideoSemRestartNeeded.SaveRecallType = PersistOption.OnlyReset;

			// Carrier detector, default Average. Its command and query are bound through two
			// separate `ScpiExtender` calls to the same path rather than through
			// `SetScpiCommandAndQuery`.
			m_ChannelDetector = new EnumParameter<DetectorMode>(false, null);
			m_ChannelDetector.DefaultValue  = Mac.PhysicsEnums.DetectorMode.Average;
			m_ChannelDetector.DisabledErrorMessage = "";
			m_ChannelDetector.FormatProvider = null;
			m_ChannelDetector.Key = "ChannelDetector";
			m_ChannelDetector.Value = m_ChannelDetector.DefaultValue;
			m_ChannelDetector.WrapAround = true;
			m_ChannelDetector.SaveRecallType = PersistOption.OnlyReset;
            
            ScpiExtender.SetScpiCommand(m_ChannelDetector, "[:SENSe]:SEMask:DETector:CARRier<>[:FUNCtion]");
            ScpiExtender.SetScpiQuery(m_ChannelDetector, "[:SENSe]:SEMask:DETector:CARRier<>[:FUNCtion]");
            
            // Each of the five members gets a lambda that ignores its argument and reads the name
            // from `ResourceCatalog` on every call, so the shown name follows the current
            // resources. The SCPI tokens are AVERage, NEGative, NORMal, POSitive (for Peak) and
            // SAMPle, with indexes 0 to 4.
            m_ChannelDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Average, "Average", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorAverage;}, "AVERage", 0, true, true));
			m_ChannelDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.NegativePeak, "Negative Peak", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorNegPeak;}, "NEGative", 1, true, true));
			m_ChannelDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Normal, "Normal", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.CommonNormal;}, "NORMal", 2, true, true));
			m_ChannelDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Peak, "Peak", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorPeak;}, "POSitive", 3, true, true));
			m_ChannelDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Sample, "Sample", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorSample;}, "SAMPle", 4, true, true));
			// Offset detector, same five members and tokens as the carrier detector but defaulting
			// to Peak instead of Average.
			m_OffsetDetector = new EnumParameter<DetectorMode>(false, null);
			m_OffsetDetector.DefaultValue = Mac.PhysicsEnums.DetectorMode.Peak;
			m_OffsetDetector.DisabledErrorMessage = "";
			m_OffsetDetector.FormatProvider = null;
			m_OffsetDetector.Key = "OffsetDetector";
			m_OffsetDetector.Value = m_OffsetDetector.DefaultValue;
			m_OffsetDetector.WrapAround = true;
			m_OffsetDetector.SaveRecallType = PersistOption.OnlyReset;

            ScpiExtender.SetScpiCommand(m_OffsetDetector, "[:SENSe]:SEMask:DETector:OFFSet[:FUNCtion]");
            ScpiExtender.SetScpiQuery(m_OffsetDetector, "[:SENSe]:SEMask:DETector:OFFSet[:FUNCtion]");
            
            m_OffsetDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Average, "Average", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorAverage;}, "AVERage", 0, true, true));
			m_OffsetDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.NegativePeak, "Negative Peak", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorNegPeak;}, "NEGative", 1, true, true));
			m_OffsetDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Normal, "Normal", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.CommonNormal;}, "NORMal", 2, true, true));
			m_OffsetDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Peak, "Peak", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorPeak;}, "POSitive", 3, true, true));
			m_OffsetDetector.Members.Add(new EnumMemberInfo(Mac.PhysicsEnums.DetectorMode.Sample, "Sample", (value) => {return BriroDor.Application.ResourceCatalog.EnumDisplayNames.DetectorSample;}, "SAMPle", 4, true, true));
			// Detector auto states for carrier and offset both start on, and `FormattedValue` "On"
			// matches that default.
			m_ChannelDetectorState = new Keysight.SA.Data.BooleanParameter() { AllowReentrantCalls = false, CustomerVisible = true, DefaultValue = true, Value = true, DisabledErrorMessage = "", FormatProvider = null, FormattedValue = "On", Key = "ChannelDetectorState", SaveRecallType = PersistOption.OnlyReset, WrapAround = true };

            SetScpiCommandAndQuery(m_ChannelDetectorState, "[:SENSe]:SEMask:DETector:CARRier<>:AUTO");
            
            m_OffsetDetectorState = new Keysight.SA.Data.BooleanParameter() { AllowReentrantCalls = false, CustomerVisible = true, DefaultValue = true, Value = true, DisabledErrorMessage = "", FormatProvider = null, FormattedValue = "On", Key = "OffsetDetectorState", SaveRecallType = PersistOption.OnlyReset, WrapAround = true };

            SetScpiCommandAndQuery(m_OffsetDetectorState, "[:SENSe]:SEMask:DETector:OFFSet:AUTO");
            
            // The preset copies take their defaults from the carrier and offset detectors, so they
            // must be built after those two objects. They are saved with `SaveAll`, whereas the
            // detectors themselves use `OnlyReset`.
            m_channelDetectorPresetValue = new EnumParameter<DetectorMode>(false, null);
			m_channelDetectorPresetValue.DefaultValue = m_ChannelDetector.DefaultValue;
			m_channelDetectorPresetValue.DisabledErrorMessage = "";
			m_channelDetectorPresetValue.FormatProvider = null;
			m_channelDetectorPresetValue.Key = "ChannelDetectorPresetValue";
			m_channelDetectorPresetValue.Value = m_channelDetectorPresetValue.DefaultValue;
			m_channelDetectorPresetValue.WrapAround = true;
			m_channelDetectorPresetValue.SaveRecallType = PersistOption.SaveAll;
			m_offsetDetectorPresetValue = new EnumParameter<DetectorMode>(false, null);
			m_offsetDetectorPresetValue.DefaultValue = m_OffsetDetector.DefaultValue;
			m_offsetDetectorPresetValue.DisabledErrorMessage = "";
			m_offsetDetectorPresetValue.FormatProvider = null;
			m_offsetDetectorPresetValue.Key = "OffsetDetectorPresetValue";
			m_offsetDetectorPresetValue.Value = m_offsetDetectorPresetValue.DefaultValue;
			m_offsetDetectorPresetValue.WrapAround = true;
			m_offsetDetectorPresetValue.SaveRecallType = PersistOption.SaveAll;

			// Default span is 25 * 1000000 = 25,000,000 Hz (25 MHz). The display name is fetched
			// from resources through a delegate each time it is asked for.
			m_Span = new FrequencyParameter();
			m_Span.DefaultValue = (25 * 1000000);
			m_Span.DisplayNameGetMethod = delegate { return BriroDor.Application.ResourceCatalog.SoftpanelResources.Span; };
			m_Span.FormatString = "{0:A5}Hz";
			m_Span.Key = "Span";
			m_Span.Value = (double)m_Span.DefaultValue;
            m_Span.SaveRecallType = PersistOption.OnlyReset;
            // The span/RBW ratio starts at the class constant `SPAN_RBW_RATIO`, and its auto flag
            // starts true. Both are saved with `SaveAll`.
            m_SpanRbwRatio = new IntParameter();
            m_SpanRbwRatio.Key = "m_SpanRbwRatio";
            m_SpanRbwRatio.DefaultValue = SPAN_RBW_RATIO;
            m_SpanRbwRatio.Value = SPAN_RBW_RATIO;
            m_SpanRbwRatio.SaveRecallType = PersistOption.SaveAll;

            m_SpanRbwRatioAuto = new Keysight.SA.Data.BooleanParameter();
            m_SpanRbwRatioAuto.Key = "m_SpanRbwRatioAuto";
            m_SpanRbwRatioAuto.DefaultValue = true;
            m_SpanRbwRatioAuto.Value = true;
            m_SpanRbwRatioAuto.SaveRecallType = PersistOption.SaveAll;

			// This unit object is shared by `m_YRefValue` and `m_GateViewYRefValue`, so the two
			// reference levels use one unit. It must be created before them.
			m_YAmplitudeUnit = new AmplitudeUnitParameter(null);
			m_YAmplitudeUnit.Key = "YAmplitudeUnit";
			m_YAmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.Dbm;
			// Reference level ranges -250 to 250. The step key moves by 10, the knob by 1, and
			// accuracy is fixed at two decimals.
			m_YRefValue = new AmplitudeParameter() {
                 AllowReentrantCalls = true,
                 AmplitudeUnit = m_YAmplitudeUnit,
                 DefaultValue = 10.0,
                 DisplayName = "Y Reference Value",
                 DisabledErrorMessage = "",
                 Key = "YRefValue",
                 EntryQuantizer = null,
                 FormatString = "{0:A3}dBm",
                 FormattedValue = "10.0 dBm",
                 MaxValue = 250.0,
                 MinValue = -250.0,
                 Value = 10.0,
                 SaveRecallType = PersistOption.OnlyReset,
                StepProvider = new ConstantStepProvider(10),
                 RpgProvider = new ConstantStepProvider(1),
                 Accuracy = AccuracyFactory.Fixed(2)
                 };

            // The same parameter is bound to two SCPI paths, the VIEW1:WINDow1 form and the
            // shorter WINDow form, so either spelling sets and reads it.
            SetScpiCommandAndQuery(m_YRefValue, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:Y[:SCALe]:RLEVel");
            SetScpiCommandAndQuery(m_YRefValue, ":DISPlay:SEMask:WINDow:TRACe:Y[:SCALe]:RLEVel");
            
            // The gate view reference level repeats the main Y reference settings and shares its
            // unit, but it gets no SCPI binding here.
            m_GateViewYRefValue = new AmplitudeParameter()
            { 
                AllowReentrantCalls = true, 
                AmplitudeUnit = m_YAmplitudeUnit, 
                DefaultValue = 10.0, 
                DisplayName = "Gate View Y Ref Value", 
                DisabledErrorMessage = "",
                Key = "GateViewYRefValue",
                EntryQuantizer = null,
                FormatString = "{0:A3}dBm",
                FormattedValue = "10.0 dBm",
                MaxValue = 250.0,
                MinValue = -250.0,
                Value = 10.0,
                SaveRecallType = PersistOption.OnlyReset,
                StepProvider = new ConstantStepProvider(10),
                RpgProvider = new ConstantStepProvider(1),
                Accuracy = AccuracyFactory.Fixed(2)
            };
            
            // Scale per division ranges 0.1 to 20 dB. The step key uses `ThreePPDStepProvider`
            // instead of a constant step, while the knob moves by 1.
            m_YScalePerDiv = new RelativeAmplitudeParameter()
            { 
                DefaultValue = 10.0, 
                DisabledErrorMessage = "", 
                DisplayName = "Y Scale/Div",
                EntryQuantizer = null, 
                FormatString = "{0:A2}dB", 
                MaxValue = 20.0, 
                MinValue = 0.1, 
                Key = "YScalePerDiv", 
                Value = 10.0, 
                SaveRecallType = PersistOption.OnlyReset, 
                StepProvider = new ThreePPDStepProvider(),
                RpgProvider = new ConstantStepProvider(1)
            };

            // Bound to both path spellings, like the reference level and reference position.
            SetScpiCommandAndQuery(m_YScalePerDiv, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:Y[:SCALe]:PDIVision");
            SetScpiCommandAndQuery(m_YScalePerDiv, ":DISPlay:SEMask:WINDow:TRACe:Y[:SCALe]:PDIVision");
            
            // The disabled-state message is loaded from the common resources when the object is
            // created. SCPI binding below happens only if `IoUtils.InternalPreampAvailable` is
            // true; otherwise the parameter exists but has no command.
            m_InternalPreamp = new Keysight.SA.Data.BooleanParameter() { AllowReentrantCalls = false, CustomerVisible = true, DefaultValue = false, DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.GENERAL_DISABLED_STATE_ERROR), FormatProvider = null, FormattedValue = "On", Key = "Internal Preamp", Value = false, WrapAround = true, SaveRecallType = PersistOption.OnlyReset };

            if (BriroDor.Utils.IoUtils.InternalPreampAvailable)
                SetScpiCommandAndQuery(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);

            // Preamp band defaults to Low, and no SCPI binding is made for it here. Its members
            // use indexes 1 and 2 rather than starting at 0.
            m_InternalPreampBand = new EnumParameter<BriroDor.Types.PreampBand>(false, null) { AllowReentrantCalls = true, CustomerVisible = true, DefaultValue = BriroDor.Types.PreampBand.Low, DisabledErrorMessage = "", FormatProvider = null, FormattedValue = "Full", Key = "Internal Preamp Band", Value = BriroDor.Types.PreampBand.Low, WrapAround = true, SaveRecallType = PersistOption.OnlyReset};
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(BriroDor.Types.PreampBand.Low, "Low", (value) => { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.PreampLowBand; }, "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(BriroDor.Types.PreampBand.Full, "Full", (value) => { return BriroDor.Application.ResourceCatalog.EnumDisplayNames.PreampFullRange; }, "FULL", 2, true, true));
            
            // Reference position is bound to both path spellings first. The three members Top,
            // Center and Bottom (indexes 0 to 2) are then made through `EnumUtils`.
            m_YRefPosition = new EnumParameter<BriroDor.Types.YRefPosition>(false, null) { DefaultValue = YRefPosition.Top, DisabledErrorMessage = "", FormatProvider = null, Key = "YRefPosition", Value = YRefPosition.Top, WrapAround = true, SaveRecallType = PersistOption.OnlyReset };
            SetScpiCommandAndQuery(m_YRefPosition, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:Y[:SCALe]:RPOSition");
            SetScpiCommandAndQuery(m_YRefPosition, ":DISPlay:SEMask:WINDow:TRACe:Y[:SCALe]:RPOSition");
            m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Top,    0, true));
            m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Center, 1, true));
            m_YRefPosition.Members.Add(EnumUtils.CreateEnumMemberInfo(YRefPosition.Bottom, 2, true));
            
            // Y auto scaling starts on and, like the other display settings, answers to both SCPI
            // path spellings.
            m_YAutoScaling = new Keysight.SA.Data.BooleanParameter() { AllowReentrantCalls = false, CustomerVisible = true, DefaultValue = true, DisabledErrorMessage = "", FormatProvider = null, FormattedValue = "On", Key = "YAutoScaling", Value = true, WrapAround = true, SaveRecallType = PersistOption.OnlyReset  };
            SetScpiCommandAndQuery(m_YAutoScaling, ":DISPlay:SEMask:VIEW1:WINDow1:TRACe:Y[:SCALe]:COUPle");
            SetScpiCommandAndQuery(m_YAutoScaling, ":DISPlay:SEMask:WINDow:TRACe:Y[:SCALe]:COUPle");
            
            // These objects are fetched, not created, so this measurement shares them with their
            // owner in the data dictionary. What `SafeGet` returns for a missing key depends on
            // that helper.
            m_MechAttenuation = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = _dataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_MechAttenAuto = _dataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            m_ElecAttenOn = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttenuation = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = _dataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttBypass = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_TotalAttenuation = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            // If the preset attenuation is not available, create one
            m_PreAdjustAtten = _dataDictionary["Pre-Adjust Atten"] as IEnumParameter;
            if (m_PreAdjustAtten == null)
            {
                // The fallback has no key, default or members set here, so it is only a local
                // placeholder that keeps `m_PreAdjustAtten` non-null.
                m_PreAdjustAtten = new EnumParameter<BriroDor.Types.PreAdjustAttenMethod>(true);
            }
            // `as` turns an entry of another type into null. These fields get no fallback, so code
            // using them must handle null.
            m_RFInputAutoRange = _dataDictionary["RF Input Range"] as IBooleanParameter;  // Attenuation auto range parameter
            m_EnforceAutoAtten = _dataDictionary["_EnforceAutoAtten"] as IBooleanParameter;
            m_FeGain = _dataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = _dataDictionary["FrontEnd Gain Mode"] as IEnumParameter;
            m_MPAdapterPreamp = _dataDictionary["Multiport Adapter Preamp"] as IBooleanParameter;
            // This lookup goes through the `DataDictionary` member instead of the
            // `_dataDictionary` field used above.
            m_mixerLevelOffset = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mixer Level Offset");
        
            // Auto attenuation defaults on when any one of front-end gain, RF input power ranging
            // or attenuation is available; for example, with only attenuation available it is
            // still true. With none of them it is false. Default and value are set together in
            // each branch.
            m_isAutoAttenEnabled = new Keysight.SA.Data.BooleanParameter();
            m_isAutoAttenEnabled.Key = "SEMask_IsAutoAttenEnabled";
            if (BriroDor.Utils.IoUtils.FeGainAvailable() || BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable || BriroDor.Utils.IoUtils.AttenIsAvailable)
            {
                m_isAutoAttenEnabled.DefaultValue = true;
                m_isAutoAttenEnabled.Value = true;
            }
            else
            {
                m_isAutoAttenEnabled.DefaultValue = false;
                m_isAutoAttenEnabled.Value = false;
            }

			// `Size` must be set to 2 before the loop, because the loop indexes elements 0 and 1.
			// Each element then gets Gaussian as both default and value, not just the array-level
			// default.
			m_ChanRbwFilterType = Keysight.SA.Data.EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian,true);
            m_ChanRbwFilterType.DefaultValue = FilterType.Gaussian;
	        m_ChanRbwFilterType.DisabledErrorMessage = "";
	        m_ChanRbwFilterType.Key = "ChanFilterType";
	        m_ChanRbwFilterType.Size = 2;
	        m_ChanRbwFilterType.SaveRecallType =  PersistOption.SaveAll;
	        for (int i = 0 ; i < 2; i++)
	        {
	            m_ChanRbwFilterType[i].DefaultValue = FilterType.Gaussian;
	            m_ChanRbwFilterType[i].Value = FilterType.Gaussian;
	        }

            // Margin arrays hold `NUM_OF_OFFSETS * 2 + 2` entries, two per offset plus two more;
            // with 5 offsets that is 12. Every element starts at -250 and allows NaN, so an entry
            // can hold NaN.
            m_OffsetMinMargin = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetMinMargin.DefaultValue = -250;
            m_OffsetMinMargin.Key = "OffsetMinMargin";
            m_OffsetMinMargin.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetMinMargin[i].Value = m_OffsetMinMargin.DefaultValue;
                m_OffsetMinMargin[i].NanAllowed = true;
            }
            // The margin level array adds a two-decimal format to each element. Size, default and
            // NaN rule are the same as the margin array above.
            m_OffsetMinMarginLevel = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetMinMarginLevel.DefaultValue = -250;
            m_OffsetMinMarginLevel.Key = "OffsetMinMarginLevel";
            m_OffsetMinMarginLevel.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetMinMarginLevel[i].Value = m_OffsetMinMarginLevel.DefaultValue;
                m_OffsetMinMarginLevel[i].FormatString = "{0:F2}";
                m_OffsetMinMarginLevel[i].NanAllowed = true;
            }
            // The margin level ratio array uses the same size, -250 default and NaN allowance as
            // the other margin arrays.
            m_OffsetMinMarginLevelRatio = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetMinMarginLevelRatio.DefaultValue = -250;
            m_OffsetMinMarginLevelRatio.Key = "OffsetMinMarginLevelRatio";
            m_OffsetMinMarginLevelRatio.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetMinMarginLevelRatio[i].Value = m_OffsetMinMarginLevelRatio.DefaultValue;
                m_OffsetMinMarginLevelRatio[i].NanAllowed = true;
            }
            // Margin frequencies use the same doubled size, but their default is 0 instead of
            // -250.
            m_OffsetMinMarginFrequency = new Keysight.SA.Data.FrequencyParameterArray();
            m_OffsetMinMarginFrequency.DefaultValue = 0;
            m_OffsetMinMarginFrequency.Key = "OffsetMinMarginFrequency";
            m_OffsetMinMarginFrequency.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetMinMarginFrequency[i].Value = m_OffsetMinMarginFrequency.DefaultValue;
                m_OffsetMinMarginFrequency[i].NanAllowed = true;
            }
            // The BTS and MS integration bandwidth arrays have only `NUM_OF_OFFSETS` entries, one
            // per offset, not the doubled size. Elements default to 0.
            m_OffsetIntegBWBTS = new Keysight.SA.Data.FrequencyParameterArray();
            m_OffsetIntegBWBTS.DefaultValue = 0;
            m_OffsetIntegBWBTS.Key = "OffsetIntegBWBTS";
            m_OffsetIntegBWBTS.Size = NUM_OF_OFFSETS;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetIntegBWBTS[i].Value = m_OffsetIntegBWBTS.DefaultValue;
            }
            m_OffsetIntegBWMS = new Keysight.SA.Data.FrequencyParameterArray();
            m_OffsetIntegBWMS.DefaultValue = 0;
            m_OffsetIntegBWMS.Key = "OffsetIntegBWMS";
            m_OffsetIntegBWMS.Size = NUM_OF_OFFSETS;
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                m_OffsetIntegBWMS[i].Value = m_OffsetIntegBWMS.DefaultValue;
            }
            // Integration levels are limited at array level to -1000 through 250, with default
            // -250 and a two-decimal format. They are saved with `SaveAll`.
            m_OffsetIntegLevel = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetIntegLevel.DefaultValue = -250;
            m_OffsetIntegLevel.MaximumValue = 250;
            m_OffsetIntegLevel.MinimumValue = -1000;
            m_OffsetIntegLevel.Key = "OffsetIntegLevel";
            m_OffsetIntegLevel.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetIntegLevel[i].Value = m_OffsetIntegLevel.DefaultValue;
                m_OffsetIntegLevel[i].FormatString = "{0:F2}";
                m_OffsetIntegLevel[i].NanAllowed = true;
            }
            m_OffsetIntegLevel.SaveRecallType = PersistOption.SaveAll;

            // PSD results use the same size, limits, default and format as the integration levels.
            m_OffsetPSD = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetPSD.DefaultValue = -250;
            m_OffsetPSD.MaximumValue = 250;
            m_OffsetPSD.MinimumValue = -1000;
            m_OffsetPSD.Key = "OffsetPSD";
            m_OffsetPSD.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetPSD[i].Value = m_OffsetPSD.DefaultValue;
                m_OffsetPSD[i].FormatString = "{0:F2}";
                m_OffsetPSD[i].NanAllowed = true;
            }
            m_OffsetPSD.SaveRecallType = PersistOption.SaveAll;
            // The peak ratio array sets only the value of each element; no element format or NaN
            // setting is applied in its loop.
            m_OffsetPeakRatio = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetPeakRatio.DefaultValue = -250;
            m_OffsetPeakRatio.MaximumValue = 250;
            m_OffsetPeakRatio.MinimumValue = -1000;
            m_OffsetPeakRatio.Key = "OffsetPeakRatio";
            m_OffsetPeakRatio.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetPeakRatio[i].Value = m_OffsetPeakRatio.DefaultValue;
            }
            m_OffsetPeakRatio.SaveRecallType = PersistOption.SaveAll;

            // Integration ratio and PSD ratio arrays allow NaN per element, with the same -1000 to
            // 250 limits and -250 default.
            m_OffsetIntegRatio = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetIntegRatio.DefaultValue = -250;
            m_OffsetIntegRatio.MaximumValue = 250;
            m_OffsetIntegRatio.MinimumValue = -1000;
            m_OffsetIntegRatio.Key = "OffsetIntegRatio";
            m_OffsetIntegRatio.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetIntegRatio[i].Value = m_OffsetIntegRatio.DefaultValue;
                m_OffsetIntegRatio[i].NanAllowed = true;
            }
            m_OffsetIntegRatio.SaveRecallType = PersistOption.SaveAll;

            m_OffsetPSDRatio = new Keysight.SA.Data.DoubleParameterArray();
            m_OffsetPSDRatio.DefaultValue = -250;
            m_OffsetPSDRatio.MaximumValue = 250;
            m_OffsetPSDRatio.MinimumValue = -1000;
            m_OffsetPSDRatio.Key = "OffsetPSDRatio";
            m_OffsetPSDRatio.Size = NUM_OF_OFFSETS * 2 + 2;
            for (int i = 0; i < NUM_OF_OFFSETS * 2 + 2; i++)
            {
                m_OffsetPSDRatio[i].Value = m_OffsetPSDRatio.DefaultValue;
                m_OffsetPSDRatio[i].NanAllowed = true;
            }
            m_OffsetPSDRatio.SaveRecallType = PersistOption.SaveAll;

            // The result trace array has four list slots and a null default, so each slot can
            // start without data until results are written.
            m_ResultTraceArray = new SAListParameterArray<float>() { 
                CustomerVisible = true,
                DefaultValue = null,
                Key = "ResultTraceArray",
                Size = 4,SaveRecallType = PersistOption.SaveAll };

            
            // The zero-span trace and the zero-span sync trace are separate float lists with no
            // default value set here.
            m_zeroSpanTrace = new SAListParameter<float>()
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                Key = "ZeroSpanTrace",
                SaveRecallType = PersistOption.SaveAll
            };
            m_zeroSpanSyncTrace = new SAListParameter<float>()
            {
                CustomerVisible = true,
                DisabledErrorMessage = "",
                Key = "ZeroSpanSyncTrace",
                SaveRecallType = PersistOption.SaveAll
            };

            // The pass/fail arrays share the margin arrays' doubled size. Unlike the margin
            // arrays, they get no per-element loop, so their elements rely on the array default
            // alone.
            m_PassFailStatus = new Keysight.SA.Data.BooleanParameterArray();
            m_PassFailStatus.Key = "PassFailStatus";
            m_PassFailStatus.DefaultValue = false;
            m_PassFailStatus.Size = NUM_OF_OFFSETS * 2 + 2;
            m_PassFailSCPI = new Keysight.SA.Data.DoubleParameterArray();
            m_PassFailSCPI.Key = "PassFailSCPI";
            m_PassFailSCPI.DefaultValue = 0;
            m_PassFailSCPI.Size = NUM_OF_OFFSETS * 2 + 2;
            // The overall pass/fail flag starts false, and no persistence option is set for it
            // here.
            m_PassFailTotal = new Keysight.SA.Data.BooleanParameter();
            m_PassFailTotal.Key = "PassFailTotal";
            m_PassFailTotal.DefaultValue = false;

            // Data ready, partial update, Y reference update and uncalibrated flags all start
            // false and are saved with `SaveAll`.
            m_isDataReady = new Keysight.SA.Data.BooleanParameter();
            m_isDataReady.Key = "ResultDataReady";
            m_isDataReady.SaveRecallType = PersistOption.SaveAll;
            m_isDataReady.DefaultValue = false;
            m_isDataReady.Value = m_isDataReady.DefaultValue;


            m_partialUpdate = new Keysight.SA.Data.BooleanParameter();
            m_partialUpdate.Key = "PartialUpdateNeeded";
            m_partialUpdate.SaveRecallType = PersistOption.SaveAll;
            m_partialUpdate.DefaultValue = false;
            m_partialUpdate.Value = m_partialUpdate.DefaultValue;
            m_yRefUpdate = new Keysight.SA.Data.BooleanParameter();
            m_yRefUpdate.Key = "YRefUpdateNeeded";
            m_yRefUpdate.SaveRecallType = PersistOption.SaveAll;
            m_yRefUpdate.DefaultValue = false;
            m_yRefUpdate.Value = m_yRefUpdate.DefaultValue;

            m_MeasUncalState = new Keysight.SA.Data.BooleanParameter();
            m_MeasUncalState.Key = "MeasUncalState";
            m_MeasUncalState.SaveRecallType = PersistOption.SaveAll;
            m_MeasUncalState.DefaultValue = false;
            m_MeasUncalState.Value = m_MeasUncalState.DefaultValue;

            // The radio device index starts at 0 but is given no `DefaultValue` or limits here.
            _radioDeviceIndex = new Keysight.SA.Data.IntParameter();
            _radioDeviceIndex.Value = 0;
            _radioDeviceIndex.Key = "RadioDeviceIndex";
            _radioDeviceIndex.SaveRecallType = PersistOption.SaveAll;

            // Copy-to-BTS starts true only when `IsRadioDeviceBtsOnly` is true, and false
            // otherwise.
            _copyMsToBts = new Keysight.SA.Data.BooleanParameter();
            var defaultByRadioDeviceType = false;
            if (IsRadioDeviceBtsOnly)
                defaultByRadioDeviceType = true;
            _copyMsToBts.DefaultValue = defaultByRadioDeviceType;
            _copyMsToBts.Value = defaultByRadioDeviceType;
            _copyMsToBts.Key = "CoptMsToBts";
            _copyMsToBts.SaveRecallType = PersistOption.SaveAll;

            // The diagnostic SCPI command is bound only in the BTS-only case, so in other cases
            // the flag exists but has no SCPI path.
            if (IsRadioDeviceBtsOnly)
            {
                SetScpiCommandAndQuery(_copyMsToBts, ":DIAGnostic:SEMask:BTSOnly");
            }
        }
}
}
