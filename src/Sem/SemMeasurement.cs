/*
 * Declares the constants and instance fields of SemMeasurement, a MeasurementBase subclass, and no
 * methods. Most fields are handles to framework parameter interfaces, grouped by channel, sweep,
 * input amplitude, front-end gain, gating, offsets and results. Offset settings mostly come as a
 * BTS array, an MS array and a matching list array, and the same set appears again as private
 * inner-offset fields. Plain arrays, doubles and flags sit beside the parameter handles and hold
 * values kept outside the parameter system. All of this is instance state shared by every member
 * of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Agilent.TMFramework;

using BriroDor.Common;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.MAC;
using BriroDor.PlatformDatabase;
using GpsaDsp = BriroDor.GPSA.dsp;
using BriroDor.Vsa.Assets;
using BriroDor.Vsa.Interfaces;
using BriroDor.Graph.DrawEngine;
using BriroDor.Vsa.HardwareExtensions.Interfaces;

using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using MeasurementOperation = BriroDor.Measurements.MeasurementOperation;
using BriroDor.BackusDsp;
using Agilent.SAPhysics;
using BriroDor.Types;
using Keysight.SA.InstConfiguration;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Sem
{
    using FilterType = BriroDor.MAC.Sem.FilterType;
	public partial class SemMeasurement : MeasurementBase
	{
		#region Constants

		/// <summary>
		/// post-processing markers use trace input as trace selector
		/// </summary>
		public const int MARKER_USE_TRACE_NUM = 1;

		/// <summary>
		/// Public const, so the compiler copies the value 4 into every assembly that reads it;
		/// changing it means rebuilding those assemblies, or they keep using the old count.
		/// </summary>
		public const int NUM_OF_TRACES = 4;

		/// <summary>
		/// Maximum number of points for acquistion trace
		/// </summary>
		public const int MAX_ACQUISITION_TRACE_POINTS = 8192;

		/// <summary>
		/// Minimum number of points for acquistion trace
		/// </summary>
		public const int MIN_ACQUISITION_TRACE_POINTS = 201;

        /// <summary>
        /// This assumes a maximum FFT size of 16k points.
        /// </summary>
        public const int SPAN_RBW_RATIO = 106;

		/// <summary>
		/// The difference between Start/Stop Frequency min and the Offset start/stop freq min
		/// </summary>
		public const double START_STOP_FREQ_MIN_OFFSET = 100;

		/// <summary>
		/// Number of per offset scpi traces. A user shouldn't change these values
		/// </summary>
		protected virtual int NUM_OF_SCPI_TRACES
		{
			// A virtual property rather than a const, so a derived measurement can override the
			// count of 15. Callers get whatever the most-derived override returns, not a fixed
			// compile-time number.
			get { return 15; }
		}

		/// <summary>
		/// Readonly instance field with no initializer, so it can be set only in a constructor of
		/// this class and is 0 until one does; after construction it cannot change.
		/// </summary>
		public readonly int NUM_OF_OFFSETS;

		#endregion

		/// <summary>
		/// Private MeasMode value, distinct from the protected IEnumParameter m_measMode below
		/// despite the near-identical name; mixing the two up compiles only where the types happen
		/// to fit, so check the type before use.
		/// </summary>
		private MeasMode _measMode;
		/// <summary>
		/// Parameter group for diagnostic acquisition data, visible to derived classes.
		/// </summary>
		protected ParamGroupDiagAcq m_DiagDataAcqParamGroup;
		/// <summary>
		/// Written out in full because inside the BriroDor.Measurements.Sem namespace a bare
		/// "Sem" resolves to that namespace, not to this MAC type. Shortening it would break name
		/// lookup.
		/// </summary>
		protected BriroDor.MAC.Sem m_MacMeas;
		/// <summary>
		/// A second MeasMode value kept apart from _measMode, so the two can hold different modes
		/// at the same time.
		/// </summary>
		protected MeasMode m_ampcorEnabledMeasMode;

		/// <summary>
		/// Two engine references of the same IMacSyncEngine type; because the types match,
		/// assigning one in place of the other compiles silently, so the field names are the only
		/// guard.
		/// </summary>
		protected IMacSyncEngine m_commonIQAcq;
		protected IMacSyncEngine m_commonSweepAcq;
		/// <summary>
		/// Private flag, so derived classes cannot read or reset it directly; a plain bool with no
		/// locking around it.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Enum parameter handle, not the private MeasMode value _measMode above.
		/// </summary>
		protected IEnumParameter m_measMode;
		/// <summary>
		/// Message service handle, kept so members of this class can reach it after construction.
		/// </summary>
		protected IMessageService m_messageService;

		/// <summary>
		/// Holding each handler delegate in a field keeps one reference per event for both
		/// subscribing and removing it; the four are private, so only this class can attach or
		/// detach them.
		/// </summary>
		private System.EventHandler m_macCompletedEventHandler;
		private System.EventHandler m_partialSpectrumUpdateEventHandler;
		private System.EventHandler m_preExecuteCompletedEventHandler;
		private System.EventHandler m_zeroSpanCompletedEventHandler;
		/// <summary>
		/// Two preset-profile enum parameters plus the radio-standard parameter; they are separate
		/// handles, and nothing in these declarations links their values.
		/// </summary>
		protected IEnumParameter m_presetProfileWimaxOfdmaIeee802_16e2005;
		protected IEnumParameter m_presetProfileWimaxOfdmaWibro;
		protected IEnumParameter m_radioStandard;
		/// <summary>
		/// Setup assistant and result serializer objects, protected so derived measurements can
		/// replace or reuse them.
		/// </summary>
		protected SetupAssistant m_setupAssistant;
		protected SemMeasResultSerializer m_xsb;

		/// <summary>
		/// Parameter-event helpers for preselector, trigger, local ESC settings and gating; the
		/// first three use the underscore style and the gate one uses the m_ prefix, so search by
		/// both when tracing event wiring.
		/// </summary>
		protected PreselectorParamEvents _preselectorEvents;
		protected TriggerParamEvents _triggerParamEvents;
		protected EscMeasLocalParamEvents _escMeasLocalParamEvents;
		protected GateParamEvents m_gateParamEvents;

		/// <summary>
		/// Sweep time rule object kept alongside the parameter handles.
		/// </summary>
		protected SweepTimeRule _sweepTimeRule;
		/// <summary>
		/// Readonly, so its value is fixed once a constructor has run and derived classes can read
		/// it but not change it.
		/// </summary>
		protected readonly bool _loCanSweep;

		/// <summary>
		/// Protected compile-time constant shared with derived classes; any code testing for it
		/// must compare against this name rather than a literal.
		/// </summary>
		protected const int NoValue = -999;

		/// <summary>
		/// Generic-type SAListParameterArray wrapper for the acquired
		/// data trace.
		/// </summary>
		protected SAListParameterArray<float> m_ResultTraceArray;

		/// <summary>
		/// Sync up trace data for swept time gating
		/// </summary>
		protected SAListParameter<float> m_zeroSpanSyncTrace;

		/// <summary>
		/// Trace data for zero span
		/// </summary>
		protected SAListParameter<float> m_zeroSpanTrace;

		/// <summary>
		/// Plain double array, separate from the IDoubleParameterArray m_OffsetIntegLevel further
		/// down; it is null until assigned, and its contents are not the parameter's contents
		/// unless code copies them across.
		/// </summary>
		protected double[] offsetIntegLevel;

		/// <summary>
		/// No access modifier, so C# makes it private: derived classes cannot see this trace
		/// collection.
		/// </summary>
		SemResultRegionTraceCollection _resultRegionTraceCollection;

		/// <summary>
		/// Three plain arrays that parallel the m_OffsetMinMargin, m_OffsetMinMarginFrequency and
		/// m_OffsetMinMarginLevel parameter arrays; each is null until assigned, and lengths are
		/// not tied together by the type.
		/// </summary>
		protected double[] offsetMinMargin;
		protected double[] offsetMinMarginFrequency;
		protected double[] offsetMinMarginLevel;

		/// <summary>
		/// Plain array paired by name with the m_OffsetPSD parameter array; null until assigned.
		/// </summary>
		protected double[] offsetPSD;

		#region Parameters

		#region Channel

		/// <summary>
		/// Generic enum parameter typed by RadioDevice, so reads give the enum value directly,
		/// unlike the untyped IEnumParameter fields around it.
		/// </summary>
		protected IEnumParameter<RadioDevice> m_Device;
		protected IDoubleParameter m_FilterAlpha;
		protected IEnumParameter m_MeasType;
		protected IEnumParameter m_OffsetSelection;
		protected IBooleanParameter m_RrcFilter;

		/// <summary>
		/// Averaging counter, target number, percentage and on/off state are four separate handles;
		/// a change to one is not reflected in the others by these declarations.
		/// </summary>
		protected IIntParameter m_semAverageCounter;
		protected IIntParameter m_semAverageNumber;
		protected IDoubleParameter m_semAveragePercentage;
		protected IBooleanParameter m_semAverageState;

		/// <summary>
		/// Separate average-type parameters for the reference and for the offsets, so each can hold
		/// its own setting.
		/// </summary>
		protected IEnumParameter _refAverageType;
		protected IEnumParameter _offsetAverageType;

		protected IIntParameter _radioDeviceIndex;
		protected IEnumParameter _SweepTypeRule;

		protected IBooleanParameter _copyMsToBts;

		/// <summary>
		/// Private, unlike the protected channel parameters next to it, so derived classes cannot
		/// reach it.
		/// </summary>
		private IEnumParameter m_PreDefinedOI;

		#endregion //Channel

		#region Commands

		/// <summary>
		/// Boolean parameter handle grouped under Commands.
		/// </summary>
		protected IBooleanParameter m_isDigitalVideoSemRestartNeeded;

		#endregion

		#region Display

		protected IBooleanParameter m_LimitLine;
		protected IIntParameter m_ViewNumSelection;
		protected IEnumParameter m_ViewSelection;

		#endregion

		#region Detectors

		protected IEnumParameter m_ChannelDetector;
		protected IBooleanParameter m_ChannelDetectorState;
		protected IEnumParameter m_OffsetDetector;
		protected IBooleanParameter m_OffsetDetectorState;
		protected IEnumParameter m_TraceType;
		protected IEnumParameter m_channelDetectorPresetValue;
		protected IEnumParameter m_offsetDetectorPresetValue;

		/// <summary>
		/// Plain bool, not a parameter, so it is not persisted or observed through the parameter
		/// system; false until set.
		/// </summary>
		protected bool m_IsOffsetAllOff;

		/// <summary>
		/// Plain doubles that start at 0 until assigned, so a read before any merge sees 0 Hz for
		/// both ends.
		/// </summary>
		protected double m_MergedTraceStartFreq;
		protected double m_MergedTraceStopFreq;

		#endregion

		#region Sweep

		/// <summary>
		/// Offset maximum span is a single frequency parameter, while the RBW filter type is split
		/// into BTS and MS arrays.
		/// </summary>
		protected IFrequencyParameter m_OffsetMaxSpan;
		protected IEnumParameterArray m_OffsetRbwFilterTypeBTS;
		protected IEnumParameterArray m_OffsetRbwFilterTypeMS;

		protected IFrequencyParameter m_Span;
		/// <summary>
		/// Ratio value and its Auto flag are separate parameters; the same value-plus-Auto pairing
		/// recurs throughout the offset and channel arrays below.
		/// </summary>
		protected IIntParameter m_SpanRbwRatio;
		protected IBooleanParameter m_SpanRbwRatioAuto;

		/// <summary>
		/// Single frequency parameter covering both start and stop offset frequency.
		/// </summary>
		protected IFrequencyParameter m_StartAndStopOffsetFreq;

		protected IFrequencyParameter m_centerFrequencyStep;
		protected IBooleanParameter m_centerFrequencyStepState;

		protected IEnumParameter m_filterType;

		/// <summary>
		/// Frequency parameter for the maximum active stop frequency on the lower side.
		/// </summary>
		protected IFrequencyParameter m_maxActiveStopFreqInLowerSide;

		/// <summary>
		/// Sweep points are int arrays split into BTS and MS, with a second pair for inner offsets;
		/// there is no list array for them, unlike most offset settings.
		/// </summary>
		protected IIntParameterArray m_sweepPointsBts;
		protected IIntParameterArray m_sweepPointsMs;

		protected IIntParameterArray m_sweepPointsInnerBts;
		protected IIntParameterArray m_sweepPointsInnerMs;

		#endregion

		#region Input Amplitude

		/// <summary>
		/// Auto-calculated electronic and mechanical attenuation are held as double parameters,
		/// apart from the relative-amplitude attenuation handles below.
		/// </summary>
		protected IDoubleParameter m_AutoCalcElecAtten;
		protected IDoubleParameter m_AutoCalcMechAtten;
		protected IBooleanParameter m_ElecAttBypass;
		protected IBooleanParameter m_ElecAttenAvailable;
		protected IBooleanParameter m_ElecAttenOn;
		protected IRelativeAmplitudeParameter m_ElecAttenuation;
		protected IBooleanParameter m_EnforceAutoAtten;

		/// <summary>
		/// Y reference value for the gate view, held apart from m_YRefValue for the main view.
		/// </summary>
		protected IAmplitudeParameter m_GateViewYRefValue;

		protected IBooleanParameter m_InternalPreamp;
		protected IEnumParameter m_InternalPreampBand;

		protected IBooleanParameter m_MechAttenAuto;
		protected IRelativeAmplitudeParameter m_MechAttenuation;
		protected IEnumParameter m_PreAdjustAtten;
		protected IBooleanParameter m_RFInputAutoRange;
		protected IRelativeAmplitudeParameter m_TotalAttenuation;
		protected IAmplitudeUnitParameter m_YAmplitudeUnit;
		protected IBooleanParameter m_YAutoScaling;
		protected IEnumParameter m_YRefPosition;
		protected IAmplitudeParameter m_YRefValue;
		protected IRelativeAmplitudeParameter m_YScalePerDiv;

		/// <summary>
		/// MeasurementOperation is the using alias for
		/// BriroDor.Measurements.MeasurementOperation. These nested types come from that class,
		/// not from a namespace of the same name.
		/// </summary>
		protected MeasurementOperation.AutoAttenuator m_autoAttenMop;
		/// <summary>
		/// Auto-attenuation enable flag, apart from the m_autoAttenMop operation object above.
		/// </summary>
		protected IBooleanParameter m_isAutoAttenEnabled;
		protected IEnumParameter m_optAttenMinClip;
		protected IRelativeAmplitudeParameter m_peakToMeanRatio;
		protected IFrequencyParameter m_preselectorAdjust;

		#endregion

		#region Front End Gain

		/// <summary>
		/// Auto front-end gain operation and its results; AutoRangeResults here is the type nested
		/// in AutoFeGain.
		/// </summary>
		protected MeasurementOperation.AutoFeGain m_AutoFeGainMop;
		protected IRelativeAmplitudeParameter m_FeGain;
		protected IEnumParameter m_FeGainMode;
		/// <summary>
		/// A different type from the AutoRangeResults at the auto power ranging field below: same
		/// simple name, nested in another class, so the two result fields cannot be assigned to
		/// each other.
		/// </summary>
		protected MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults;

		#endregion

		/// <summary>
		/// Auto power ranging operation and its own nested AutoRangeResults, kept apart from the
		/// front-end gain results.
		/// </summary>
		protected MeasurementOperation.AutoPowerRanging m_AutoPowerRangingMop;
		protected MeasurementOperation.AutoPowerRanging.AutoRangeResults m_AutoPowerRangingResults;

		/// <summary>
		/// Relative amplitude parameter for mixer level offset.
		/// </summary>
		protected IRelativeAmplitudeParameter m_mixerLevelOffset;

		/// <summary>
		/// Boolean parameter for the MP adapter preamp, separate from m_InternalPreamp.
		/// </summary>
		protected IBooleanParameter m_MPAdapterPreamp;

		#region Triggers

		/// <summary>
		/// Compensated gate delay and length are separate time parameters from m_GateDelay and
		/// m_GateLength, so code reading gate timing must pick the matching pair.
		/// </summary>
		protected ITimeParameter m_CompensatedGateDelay;
		protected ITimeParameter m_CompensatedGateLength;
		/// <summary>
		/// Gate control, source, polarity, method and filter type are each their own enum
		/// parameter.
		/// </summary>
		protected IEnumParameter m_GateControl;
		protected ITimeParameter m_GateDelay;
		protected IEnumParameter m_GateFilterType;
		protected ITimeParameter m_GateLength;
		protected ITimeParameter m_GateMinFast;
		protected IEnumParameter m_GatePolarity;
		protected ITimeParameter m_GateReference;
		protected IEnumParameter m_GateSource;
		protected IBooleanParameter m_GateState;
		protected IEnumParameter m_GateMethod;
		protected ITimeParameter m_GateSweepTime;
		/// <summary>
		/// Boolean parameter for gate view, separate from m_GateState.
		/// </summary>
		protected IBooleanParameter m_GateView;

		#endregion

		#region External Gain, Mixer Band Offset, Loss
		/// <summary>
		/// External gain is held per BTS, MS and preamp, with an enum choosing among value sets;
		/// the three gain handles are distinct parameters.
		/// </summary>
		protected IRelativeAmplitudeParameter m_extGainBTS;
		protected IRelativeAmplitudeParameter m_extGainMS;
		protected IRelativeAmplitudeParameter m_extGainPreamp;
		protected IEnumParameter m_extGainValueSelection;

		#endregion

		#region Signal Input Form
		/// <summary>
		/// Signal input form parameters: coupling, reference frequency, reference oscillator source
		/// and RF input.
		/// </summary>
		protected IEnumParameter m_inputCoupling;
		protected IFrequencyParameter m_refFreq;
		protected IEnumParameter m_refOscSrc;
		protected IEnumParameter m_rfSignalInput;
		#endregion

		#region Sem Results
		/// <summary>
		/// Channel result and setup arrays are not split into BTS and MS, unlike the offset arrays
		/// below.
		/// </summary>
		protected IFrequencyParameterArray m_ChanIntegBW;
		protected IAmplitudeParameter m_ChanPSDRef;
		protected IAmplitudeParameter m_ChanPeakRef;
		protected IAmplitudeParameter m_ChanPwrRef;
		protected IBooleanParameter m_ChanPwrRefAuto;
		/// <summary>
		/// FilterType resolves through the namespace-scoped alias to the MAC Sem filter type,
		/// giving typed array elements.
		/// </summary>
		protected IEnumParameterArray<FilterType> m_ChanRbwFilterType;
		protected IFrequencyParameterArray m_ChanResBW;
		protected IBooleanParameterArray m_ChanResBWAuto;
		protected IFrequencyParameterArray m_ChanSpan;
		protected ITimeParameterArray m_ChanSweepTime;
		protected IBooleanParameterArray m_ChanSweepTimeAuto;
		protected IDoubleParameterArray m_ChanVbwRbwRatio;
		protected IBooleanParameterArray m_ChanVbwRbwRatioAuto;
		protected IFrequencyParameterArray m_ChanVideoBW;
		protected IBooleanParameterArray m_ChanVideoBWAuto;
		protected IEnumParameterArray m_ChanSweepType;

		/// <summary>
		/// A single frequency-define array with no BTS/MS split, unlike its neighbours.
		/// </summary>
		protected IEnumParameterArray m_OffsetFreqDefineArray;

		/// <summary>
		/// Absolute start limit follows the offset pattern: a BTS array, an MS array and a list
		/// array that groups them.
		/// </summary>
		protected IAmplitudeParameterArray m_OffsetLimitAbsStartArrayBTS;
		protected IAmplitudeParameterArray m_OffsetLimitAbsStartArrayMS;
		protected IListParameterArray m_OffsetLimitAbsStartListArray;

		protected IAmplitudeParameterArray m_OffsetLimitAbsStopArrayBTS;
		protected IAmplitudeParameterArray m_OffsetLimitAbsStopArrayMS;
		protected IBooleanParameterArray m_OffsetLimitAbsStopAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetLimitAbsStopAutoArrayMS;
		protected IListParameterArray m_OffsetLimitAbsStopAutoListArray;
		protected IListParameterArray m_OffsetLimitAbsStopListArray;
		/// <summary>
		/// These three fail-mask fields are public while the surrounding offset fields are
		/// protected, so code outside the class can read or replace them.
		/// </summary>
		public IEnumParameterArray m_OffsetLimitFailMaskArrayBTS;
		public IEnumParameterArray m_OffsetLimitFailMaskArrayMS;
		public IListParameterArray m_OffsetLimitFailMaskListArray;

		protected IRelativeAmplitudeParameterArray m_OffsetLimitRelStartArrayBTS;
		protected IRelativeAmplitudeParameterArray m_OffsetLimitRelStartArrayMS;
		protected IListParameterArray m_OffsetLimitRelStartListArray;

		protected IRelativeAmplitudeParameterArray m_OffsetLimitRelStopArrayBTS;
		protected IRelativeAmplitudeParameterArray m_OffsetLimitRelStopArrayMS;
		protected IBooleanParameterArray m_OffsetLimitRelStopAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetLimitRelStopAutoArrayMS;
		protected IListParameterArray m_OffsetLimitRelStopAutoListArray;
		protected IListParameterArray m_OffsetLimitRelStopListArray;

		/// <summary>
		/// Measurement bandwidth is an int array, not a frequency array.
		/// </summary>
		protected IIntParameterArray m_OffsetMeasBWArrayBTS;
		protected IIntParameterArray m_OffsetMeasBWArrayMS;
		protected IListParameterArray m_OffsetMeasBWListArray;
		protected IRelativeAmplitudeParameterArray m_OffsetRelativeAttenuationArrayBTS;
		protected IRelativeAmplitudeParameterArray m_OffsetRelativeAttenuationArrayMS;
		protected IListParameterArray m_OffsetRelativeAttenuationListArray;

		protected IFrequencyParameterArray m_OffsetResolutionBWArrayBTS;
		protected IFrequencyParameterArray m_OffsetResolutionBWArrayMS;
		protected IBooleanParameterArray m_OffsetResolutionBWAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetResolutionBWAutoArrayMS;
		protected IListParameterArray m_OffsetResolutionBWAutoListArray;
		protected IListParameterArray m_OffsetResolutionBWListArray;

		protected IEnumParameterArray m_OffsetSideArrayBTS;
		protected IEnumParameterArray m_OffsetSideArrayMS;
		protected IListParameterArray m_OffsetSideListArray;
		protected IFrequencyParameterArray m_OffsetStartFrequencyArrayBTS;
		protected IFrequencyParameterArray m_OffsetStartFrequencyArrayMS;
		protected IListParameterArray m_OffsetStartFrequencyListArray;
		protected IBooleanParameterArray m_OffsetStateArrayBTS;
		protected IBooleanParameterArray m_OffsetStateArrayMS;
		protected IListParameterArray m_OffsetStateListArray;
		protected IFrequencyParameterArray m_OffsetStopFrequencyArrayBTS;
		protected IFrequencyParameterArray m_OffsetStopFrequencyArrayMS;
		protected IListParameterArray m_OffsetStopFrequencyListArray;

		protected ITimeParameterArray m_OffsetSweepTimeArrayBTS;
		protected ITimeParameterArray m_OffsetSweepTimeArrayMS;
		protected IBooleanParameterArray m_OffsetSweepTimeAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetSweepTimeAutoArrayMS;
		protected IListParameterArray m_OffsetSweepTimeAutoListArray;
		protected IListParameterArray m_OffsetSweepTimeListArray;
		protected IDoubleParameterArray m_OffsetVbwRbwRatioArrayBTS;
		protected IDoubleParameterArray m_OffsetVbwRbwRatioArrayMS;
		protected IBooleanParameterArray m_OffsetVbwRbwRatioAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetVbwRbwRatioAutoArrayMS;
		protected IListParameterArray m_OffsetVbwRbwRatioAutoListArray;
		protected IListParameterArray m_OffsetVbwRbwRatioListArray;
		protected IFrequencyParameterArray m_OffsetVideoBWArrayBTS;
		protected IFrequencyParameterArray m_OffsetVideoBWArrayMS;
		protected IBooleanParameterArray m_OffsetVideoBWAutoArrayBTS;
		protected IBooleanParameterArray m_OffsetVideoBWAutoArrayMS;
		protected IListParameterArray m_OffsetVideoBWAutoListArray;
		protected IListParameterArray m_OffsetVideoBWListArray;

		/// <summary>
		/// Uncal flags and sweep types come in BTS and MS arrays with no list array.
		/// </summary>
		protected IBooleanParameterArray m_OffsetMeasUncalArrayBTS;
		protected IBooleanParameterArray m_OffsetMeasUncalArrayMS;
		protected IEnumParameterArray m_OffsetSweepTypeBTS;
		protected IEnumParameterArray m_OffsetSweepTypeMS;

		#endregion

		#region Peak List Data
		/// <summary>
		/// Public const, copied into each assembly that uses it, so changing 12 requires rebuilding
		/// those assemblies.
		/// </summary>
		public const int TOTAL_MARKER_NUM = 12;
		/// <summary>
		/// Action object for marker all off, with the spectrum marker data handler beside it.
		/// </summary>
		protected ImmediateAction m_MarkerAllOff;
		protected MarkerDataHandlerSpectrum m_markerDataHandler;
		#endregion

		#region Integrated BW
		/// <summary>
		/// Integrated bandwidth is split into BTS and MS, but the level, margin and PSD result
		/// arrays below are single arrays.
		/// </summary>
		protected IFrequencyParameterArray m_OffsetIntegBWBTS;
		protected IFrequencyParameterArray m_OffsetIntegBWMS;
		protected IDoubleParameterArray m_OffsetIntegLevel;
		/// <summary>
		/// Result values and their Ratio variants are separate double arrays; one does not update
		/// the other through these declarations.
		/// </summary>
		protected IDoubleParameterArray m_OffsetIntegRatio;

		protected IDoubleParameterArray m_OffsetMinMargin;
		protected IFrequencyParameterArray m_OffsetMinMarginFrequency;
		protected IDoubleParameterArray m_OffsetMinMarginLevel;
		protected IDoubleParameterArray m_OffsetMinMarginLevelRatio;
		protected IDoubleParameterArray m_OffsetPSD;
		protected IDoubleParameterArray m_OffsetPSDRatio;
		protected IDoubleParameterArray m_OffsetPeakRatio;

		#endregion

		#region Others

		/// <summary>
		/// Pass/fail per offset is held twice, as doubles and as booleans, plus a total boolean;
		/// they are separate parameters.
		/// </summary>
		protected IDoubleParameterArray m_PassFailSCPI;
		protected IBooleanParameterArray m_PassFailStatus;
		protected IBooleanParameter m_PassFailTotal;
		/// <summary>
		/// Data-ready and partial-update flags are boolean parameters.
		/// </summary>
		protected IBooleanParameter m_isDataReady;
		protected IBooleanParameter m_partialUpdate;

		// Default is true.  This causes turnaround to be calculated and set when I and Q are returned. 
		// Setting yRefUpdate to false bypasses this, which is necessary when AutoAttenuate is turned on. 
		// Without this, I and Q get returned, the yref value is updated, and then I and Q are
		// re-returned with the new Yref, which results in auto-atten not converging because the turnaround
		// is volatile.
		protected IBooleanParameter m_yRefUpdate;
		/// <summary>
		/// Boolean parameter for uncal state, separate from the per-offset uncal arrays.
		/// </summary>
		protected IBooleanParameter m_MeasUncalState;

		/// <summary>
		/// All inner-offset fields are private, unlike the protected outer-offset fields, so
		/// derived classes cannot reach them. They repeat the BTS, MS and list layout of the outer
		/// offsets.
		/// </summary>
		private IEnumParameter m_InnerOffsetSelection;
		private IBooleanParameterArray m_InnerOffsetStateArrayBTS;
		private IBooleanParameterArray m_InnerOffsetStateArrayMS;
		private IListParameterArray m_InnerOffsetStateListArray;
		private IFrequencyParameterArray m_InnerOffsetStartFrequencyArrayBTS;
		private IFrequencyParameterArray m_InnerOffsetStartFrequencyArrayMS;
		private IListParameterArray m_InnerOffsetStartFrequencyListArray;
		private IFrequencyParameterArray m_InnerOffsetStopFrequencyArrayBTS;
		private IFrequencyParameterArray m_InnerOffsetStopFrequencyArrayMS;
		private IListParameterArray m_InnerOffsetStopFrequencyListArray;
		private IEnumParameterArray m_InnerOffsetSideArrayBTS;
		private IEnumParameterArray m_InnerOffsetSideArrayMS;
		private IListParameterArray m_InnerOffsetSideListArray;
		private ITimeParameterArray m_InnerOffsetSweepTimeArrayBTS;
		private ITimeParameterArray m_InnerOffsetSweepTimeArrayMS;
		private IListParameterArray m_InnerOffsetSweepTimeListArray;
		private IBooleanParameterArray m_InnerOffsetSweepTimeAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetSweepTimeAutoArrayMS;
		private IListParameterArray m_InnerOffsetSweepTimeAutoListArray;
		private IFrequencyParameterArray m_InnerOffsetResolutionBWArrayBTS;
		private IFrequencyParameterArray m_InnerOffsetResolutionBWArrayMS;
		private IListParameterArray m_InnerOffsetResolutionBWListArray;
		private IBooleanParameterArray m_InnerOffsetResolutionBWAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetResolutionBWAutoArrayMS;
		private IListParameterArray m_InnerOffsetResolutionBWAutoListArray;
		private IIntParameterArray m_InnerOffsetMeasBWArrayBTS;
		private IIntParameterArray m_InnerOffsetMeasBWArrayMS;
		private IListParameterArray m_InnerOffsetMeasBWListArray;
		private IFrequencyParameterArray m_InnerOffsetVideoBWArrayBTS;
		private IFrequencyParameterArray m_InnerOffsetVideoBWArrayMS;
		private IListParameterArray m_InnerOffsetVideoBWListArray;
		private IBooleanParameterArray m_InnerOffsetVideoBWAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetVideoBWAutoArrayMS;
		private IListParameterArray m_InnerOffsetVideoBWAutoListArray;
		private IDoubleParameterArray m_InnerOffsetVbwRbwRatioArrayBTS;
		private IDoubleParameterArray m_InnerOffsetVbwRbwRatioArrayMS;
		private IListParameterArray m_InnerOffsetVbwRbwRatioListArray;
		private IBooleanParameterArray m_InnerOffsetVbwRbwRatioAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetVbwRbwRatioAutoArrayMS;
		private IListParameterArray m_InnerOffsetVbwRbwRatioAutoListArray;
		private IAmplitudeParameterArray m_InnerOffsetLimitAbsStartArrayBTS;
		private IAmplitudeParameterArray m_InnerOffsetLimitAbsStartArrayMS;
		private IListParameterArray m_InnerOffsetLimitAbsStartListArray;
		private IAmplitudeParameterArray m_InnerOffsetLimitAbsStopArrayBTS;
		private IAmplitudeParameterArray m_InnerOffsetLimitAbsStopArrayMS;
		private IListParameterArray m_InnerOffsetLimitAbsStopListArray;
		private IBooleanParameterArray m_InnerOffsetLimitAbsStopAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetLimitAbsStopAutoArrayMS;
		private IListParameterArray m_InnerOffsetLimitAbsStopAutoListArray;
		private IRelativeAmplitudeParameterArray m_InnerOffsetLimitRelStartArrayBTS;
		private IRelativeAmplitudeParameterArray m_InnerOffsetLimitRelStartArrayMS;
		private IListParameterArray m_InnerOffsetLimitRelStartListArray;
		private IRelativeAmplitudeParameterArray m_InnerOffsetLimitRelStopArrayBTS;
		private IRelativeAmplitudeParameterArray m_InnerOffsetLimitRelStopArrayMS;
		private IListParameterArray m_InnerOffsetLimitRelStopListArray;
		private IBooleanParameterArray m_InnerOffsetLimitRelStopAutoArrayBTS;
		private IBooleanParameterArray m_InnerOffsetLimitRelStopAutoArrayMS;
		private IListParameterArray m_InnerOffsetLimitRelStopAutoListArray;
		private IEnumParameterArray m_InnerOffsetLimitFailMaskArrayBTS;
		private IEnumParameterArray m_InnerOffsetLimitFailMaskArrayMS;
		private IListParameterArray m_InnerOffsetLimitFailMaskListArray;
		/// <summary>
		/// Inner frequency-define array has no BTS/MS split, matching the outer one.
		/// </summary>
		private IEnumParameterArray m_InnerOffsetFreqDefineArray;
		/// <summary>
		/// Inner uncal flags and sweep types, like the outer ones, have no list array.
		/// </summary>
		private IBooleanParameterArray m_InnerOffsetMeasUncalArrayBTS;
		private IBooleanParameterArray m_InnerOffsetMeasUncalArrayMS;
		private IEnumParameterArray m_InnerOffsetSweepTypeBTS;
		private IEnumParameterArray m_InnerOffsetSweepTypeMS;
		#endregion

		#endregion

	}
}
