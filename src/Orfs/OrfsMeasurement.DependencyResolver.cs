/*
 * Builds the measurement's parameter dependency graph. Each block creates nodes whose type ends in
 * DepInfo, ties them to measurement fields or to DataDictionary, and adds them to
 * _dependencyResolver. Most nodes name the nodes that trigger them, either by a string name or by
 * a Type. Restart nodes list the names whose changes abort and restart the measurement. The
 * resolver gets its state lock and has tracing turned off, then the SCPI custom-list nodes are
 * added, and Init is called last, after every Add in the method.
 */
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.Interfaces;
using BriroDor.Platform.Database;
using Agilent.TMFramework.InstrumentIO;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Common.DR;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using BriroDor.Common;
using BriroDor.Hooks;
using BriroDor.InstConfInterfaces;
using BriroDor.Instrument;
using BriroDor.Instrument.Shared;
using BriroDor.Physics;

namespace BriroDor.Measurements.Orfs
{
	/// <summary>
	/// OrfsMeasurement class to create ORFS measurement.
	/// </summary>
	public partial class OrfsMeasurement : MeasurementBase
	{
		/// <summary>
		/// Meant to run once, after the m_ fields, DataDictionary and m_messageService are in
		/// place, because most constructors below take those objects directly.
		/// </summary>
		private void InitializeDependencyResolver()
		{
			// Shared factories add the trigger and GSM-mode nodes first. Later trigger lists refer
			// to some of their nodes, such as TriggerRestartDepInfo and the GSM types used by
			// SweptSpanDepInfo.
			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
			GsmModeDepFactory.AddDeps(_dependencyResolver, DataDictionary);
			#region Trace
			// Y-axis
			#region spectrum
			var yRefValueTrigger = new string[]
			{
				"SpectrumYScaleperDivDepInfo",
				"SpectrumYRefValueDepInfo"
			};

			// Trigger lists hold the registered names of other nodes, so every string must match
			// exactly the name passed to that node's constructor.
			var autoScaleEventTrigger = new string[]
			{
				"SpectrumYAutoScalingDepInfo"
			};

			// The spectrum Y reference is recomputed when the reference position, auto-scaling or
			// the swept trace changes. It reads m_sweptPeakPower, which
			// SpectrumTraceUpdatedDepInfo also watches.
			var yRefTraceUpdateTrigger = new string[]
			{
				"SpectrumYRefPositionDepInfo",
				"SpectrumYAutoScalingDepInfo",
				"SpectrumTraceUpdatedDepInfo"
			};

			// Y reference value, scale per division and auto-scaling trigger one another. The
			// reference value lists auto-scaling, auto-scaling lists the reference value and
			// scale, and scale lists auto-scaling. m_yRefUpdate is the flag shared by the
			// reference-value and auto-scaling nodes.
			_dependencyResolver.Add(new YRefValueDepInfo("SpectrumYRefValueDepInfo",
				m_yRefUpdate, m_yRefValueSpectrum, m_yScalePerDivSpectrum, m_yRefPosSpectrum,
				m_yAutoScaleSpectrum, m_sweptPeakPower, yRefTraceUpdateTrigger, this));

			_dependencyResolver.Add(new YScalePerDivDepInfo("SpectrumYScaleperDivDepInfo",
				m_yAutoScaleSpectrum, m_yScalePerDivSpectrum, autoScaleEventTrigger));

			_dependencyResolver.Add(new YRefPositionDepInfo("SpectrumYRefPositionDepInfo",
				m_yRefPosSpectrum));

			// Auto-scaling is re-evaluated when the user changes scale per division or the
			// reference value.
			_dependencyResolver.Add(new YAutoScalingDepInfo("SpectrumYAutoScalingDepInfo",
				m_yRefUpdate, m_yAutoScaleSpectrum, yRefValueTrigger));

			_dependencyResolver.Add(new TraceUpdatedDepInfo("SpectrumTraceUpdatedDepInfo",
				m_sweptPeakPower));
			#endregion
			#region single offset trace
			// Same Y-axis wiring for the single-offset (RF envelope) view, using the m_...RfEnv
			// fields and m_singleOffsetReferencePower in place of the spectrum fields.
			var yRefValueTriggerSingle = new string[]
			{
				"SingleOffsetYScaleperDivDepInfo",
				"SingleOffsetYRefValueDepInfo"
			};

			var autoScaleEventTriggerSingle = new string[]
			{
				"SingleOffsetYAutoScalingDepInfo"
			};

			// Unlike the spectrum list, this one does not name the single-offset trace-updated
			// node. That node is named instead in the single-offset X auto-scale trigger list
			// further down.
			var yRefTraceUpdateTriggerSingle = new string[]
			{
				"SingleOffsetYRefPositionDepInfo",
				"SingleOffsetYAutoScalingDepInfo"
			};

			_dependencyResolver.Add(new YRefValueDepInfo("SingleOffsetYRefValueDepInfo",
				m_yRefUpdate, m_yRefValueRfEnv, m_yScalePerDivRfEnv, m_yRefPosRfEnv,
				m_yAutoScaleRfEnv, m_singleOffsetReferencePower, yRefTraceUpdateTriggerSingle, this));

			_dependencyResolver.Add(new YScalePerDivDepInfo("SingleOffsetYScaleperDivDepInfo",
				m_yAutoScaleRfEnv, m_yScalePerDivRfEnv, autoScaleEventTriggerSingle));

			_dependencyResolver.Add(new YRefPositionDepInfo("SingleOffsetYRefPositionDepInfo",
				m_yRefPosRfEnv));

			_dependencyResolver.Add(new YAutoScalingDepInfo("SingleOffsetYAutoScalingDepInfo",
				m_yRefUpdate, m_yAutoScaleRfEnv, yRefValueTriggerSingle));

			// Watches m_singleOffsetReferencePower and is named by the single-offset X reference
			// node's trigger list.
			_dependencyResolver.Add(new TraceUpdatedDepInfo("SingleOffsetTraceUpdatedDepInfo",
				m_singleOffsetReferencePower));
			#endregion
			#endregion
			#region XRefValueDepInfo
			// The X reference value and X auto-scaling trigger each other, and both share the
			// m_xRefUpdate flag.
			var xRefValueTrigger = new string[]
			{
				"SpectrumXRefValueDepInfo",
				"SpectrumXScaleperDivDepInfo",
				"SpectrumXRefPositionDepInfo"
			};

			// The spectrum X reference follows the frequency layout. Wideband noise, swept span,
			// center frequency and center-frequency offset all trigger it, along with
			// auto-scaling.
			var xRefAutoScaleTrigger = new string[]
			{
				"SweptWidebandNoiseDepInfo",
				"SpectrumXAutoScalingDepInfo",
				"SweptSpanDepInfo",
				"CenterFrequencyDepInfo",
				"CenterFreqOffsetDepInfo"
			};

			// This overload gets span, center frequency, offset and swept start frequency, so it
			// can derive the X axis from the frequency setup.
			_dependencyResolver.Add(new XRefValueDepInfo("SpectrumXRefValueDepInfo",
				m_xRefUpdate, m_xRefValueSpectrum, m_xScalePerDivSpectrum, m_xRefPosSpectrum,
				m_xAutoScaleSpectrum, m_measType, m_span, m_centerFreq, m_centerFrequencyOffset,
				m_sweptStartFrequency, xRefAutoScaleTrigger));

			_dependencyResolver.Add(new SweptXScalePerDivDepInfo("SpectrumXScaleperDivDepInfo",
				m_xScalePerDivSpectrum));

			_dependencyResolver.Add(new XRefPositionDepInfo("SpectrumXRefPositionDepInfo",
				m_xRefPosSpectrum));

			_dependencyResolver.Add(new XAutoScalingDepInfo("SpectrumXAutoScalingDepInfo",
				m_xRefUpdate, m_xAutoScaleSpectrum, xRefValueTrigger));

			// The wideband-noise node also holds m_xRefUpdate and m_xAutoScaleSpectrum, so
			// toggling m_widebandNoise acts on the spectrum X auto-scale state.
			_dependencyResolver.Add(new SweptWidebandNoiseDepInfo("SweptWidebandNoiseDepInfo",
				m_widebandNoise, m_xRefUpdate, m_xAutoScaleSpectrum));
			#endregion
			#region Single offset xref
			var xRefValueTriggerSingle = new string[]
			{
				"SingleOffsetXRefValueDepInfo",
				"SingleOffsetXScaleperDivDepInfo",
				"SingleOffsetXRefPositionDepInfo"
			};

			// The single-offset X axis depends on measurement type and the single-offset trace
			// instead of span and center frequency.
			var xRefAutoScaleTriggerSingle = new string[]
			{
				"SingleOffsetMeasTypeDepInfo",
				"SingleOffsetXAutoScalingDepInfo",
				"SingleOffsetTraceUpdatedDepInfo"
			};

			// This shorter overload gets only m_measType from the frequency setup, unlike the
			// spectrum overload above.
			_dependencyResolver.Add(new XRefValueDepInfo("SingleOffsetXRefValueDepInfo",
				m_xRefUpdate, m_xRefValueRfEnv, m_xScalePerDivRfEnv, 
				m_xRefPosRfEnv, m_xAutoScaleRfEnv, m_measType, xRefAutoScaleTriggerSingle));

			_dependencyResolver.Add(new SingleOffsetXScalePerDivDepInfo("SingleOffsetXScaleperDivDepInfo",
				m_xScalePerDivRfEnv));

			_dependencyResolver.Add(new XRefPositionDepInfo("SingleOffsetXRefPositionDepInfo",
				m_xRefPosRfEnv));

			_dependencyResolver.Add(new XAutoScalingDepInfo("SingleOffsetXAutoScalingDepInfo",
				m_xRefUpdate, m_xAutoScaleRfEnv, xRefValueTriggerSingle));

			// Shares m_xRefUpdate with the spectrum X nodes, so a measurement-type change goes
			// through the same update flag.
			_dependencyResolver.Add(new SingleOffsetScalingMeasTypeDepInfo("SingleOffsetMeasTypeDepInfo",
				m_measType, m_xRefUpdate, m_xAutoScaleRfEnv));
			#endregion
			
			#region ViewFreq
			// View center and span nodes work from m_data only and get no trigger list here.
			_dependencyResolver.Add(new ViewCenterFreqDepInfo(m_data));
			_dependencyResolver.Add(new ViewSpanFreqDepInfo(m_data));
			#endregion
			#region RbwDependents,VbwDependents
			// The swept RBW is recomputed when its auto flag, wideband noise, measurement type or
			// any modulation or transient close/far offset RBW changes.
			var sweptResBwTrigger = new string[]
				{
					"SweptResBwAutoDepInfo",
					"WideBandNoiseDepInfo",
					"MeasTypeDepInfo",
					"ModCloseOffsetRbwInfo",
					"ModFarOffsetRbwDepInfo",
					"TransCloseOffsetRbwDepInfo));",
					"TransFarOffsetRbwDepInfo"
				};

			// Gets every offset RBW field as well as m_resBw and m_resBwAuto, so it can choose the
			// RBW according to measurement type.
			_dependencyResolver.Add(new SweptRbwDepInfo("SweptResBwDepInfo",
				m_resBw, m_resBwAuto, m_widebandNoise, m_measType,
				m_modCloseOffsetRbw, m_modFarOffsetRbw, m_transCloseOffsetRbw, m_transFarOffsetRbw,
				sweptResBwTrigger));

			string[] rbwAutoTriggerSourceParameters = new string[]
				{
					"SweptResBwDepInfo"
				};

			// The auto node and the RBW node name each other. A change on either side re-evaluates
			// the other.
			_dependencyResolver.Add(new SweptRbwAutoDepInfo(m_resBwAuto,
				rbwAutoTriggerSourceParameters, "SweptResBwAutoDepInfo"));

			// VBW follows RBW, its own auto flag and the VBW/RBW ratio. A measurement-type change
			// therefore reaches VBW through the ratio node, which is triggered by MeasTypeDepInfo.
			var sweptVbwAutoTrigger = new string[]
				{
					"SweptResBwDepInfo",
					"SweptVideoBwAutoDepInfo",
					"SweptVbwRbwRatioDepInfo"
				};

			_dependencyResolver.Add(new SweptVbwDepInfo("SweptVideoBwDepInfo",
				m_resBw, m_videoBw, m_videoBwAuto, m_vbwRbwRatio, sweptVbwAutoTrigger));

			string[] vbwAutoTriggerSourceParameters = new string[]
				{
					"SweptVideoBwDepInfo"
				};

			_dependencyResolver.Add(new SweptVbwAutoDepInfo(m_videoBwAuto, vbwAutoTriggerSourceParameters,
				"SweptVideoBwAutoDepInfo"));

			// "MeasTypeDepInfo" is the name given to the OrfsMeasSetupParamDepInfo registered
			// further down.
			string[] vbwRbwRatioTriggerParameters = new string[]
				{
					"MeasTypeDepInfo"
				};

			_dependencyResolver.Add(new SweptVbwRbwRatioDepInfo("SweptVbwRbwRatioDepInfo",
				m_vbwRbwRatio, m_vbwRbwRatioAuto, m_measType, vbwRbwRatioTriggerParameters));

			string[] vbwRbwRatioAutoTriggerSourceParameter = new string[]
				{
					"SweptVbwRbwRatioDepInfo"
				};

			_dependencyResolver.Add(new SweptVbwRbwRatioAutoDepInfo(m_vbwRbwRatioAuto,
				vbwRbwRatioAutoTriggerSourceParameter, "SweptVbwRbwRatioAutoDepInfo"));
			#endregion
			#region SweptSpanDepInfo
			// Swept span is triggered by Type, not by name. Any of these node types changing the
			// carrier layout, measurement method or type, or the center frequency leads to a span
			// recalculation.
			Type[] sweptSpanTriggerTypes = new Type[]
				{
					typeof(SweptWidebandNoiseDepInfo),
					typeof(GsmNumOfCarriersDepInfo),
					typeof(GsmRefCarrierDepInfo),
					typeof(GsmCarrierIntervalArrayDepInfo),
					typeof(BmtFrequenciesDepInfo),
					typeof(MeasMethodDepInfo),
					typeof(MeasTypeDepInfo),
					typeof(PureSuperiorCenterFrequencyDepInfo),
					typeof(GsmCarrierFreqAllocationDepInfo),
					typeof(GsmCarrFreqAllocBreakPointDepInfo),
					typeof(GsmCarrFreqAllocSeparationDepInfo),
					typeof(NonContiguousRegionDepInfo),
					typeof(TxBandExtensionForMcDepInfo),
					typeof(GsmBtsClassDepInfo)
				};

			// Reads its inputs from DataDictionary, not from fields passed in.
			_dependencyResolver.Add(new SweptSpanDepInfo("SweptSpanDepInfo",
				DataDictionary, sweptSpanTriggerTypes));
			#endregion
			#region VirtualSpanDepInfo
			// The virtual span is derived from the swept span and the center-frequency offset.
			// m_virtualSpan is then passed to the attenuation factories and to IsBandZeroDepInfo
			// below, so this node must exist before those consumers recalculate.
			string[] virtualSpanTriggerParameter = new string[]
				{
					"SweptSpanDepInfo",
					"CenterFreqOffsetDepInfo"
				};
			_dependencyResolver.Add(new VirtualSpanDepInfo("VirtualSpanDepInfo",
				m_virtualSpan, m_span, m_centerFrequencyOffset, virtualSpanTriggerParameter));
			#endregion
			#region OrfsViewSelectionDepInfo
			_dependencyResolver.Add(new OrfsViewSelectionDepInfo(DataDictionary));

			_dependencyResolver.Add(new OrfsViewNumSelectionDepInfo(DataDictionary));

			// The WPF view-selection node is added only on the multi-touch UI. It also needs
			// MeasurementInfo, set through the initializer.
			if (IsMultiTouchUi())
			{
				_dependencyResolver.Add(new WpfOrfsViewSelectionDepInfo(DataDictionary) { Measinfo = MeasurementInfo });
			}
			#endregion
			#region MeasMethodDepInfo
			// One class, OrfsMeasSetupParamDepInfo, backs both the method and the type parameter.
			// The name argument separates them, and other lists refer to these names.
			_dependencyResolver.Add(new OrfsMeasSetupParamDepInfo(m_measMethod,
				DataDictionary, "MeasMethodDepInfo"));
			#endregion
			#region MeasTypeDepInfo
			_dependencyResolver.Add(new OrfsMeasSetupParamDepInfo(m_measType,
				DataDictionary, "MeasTypeDepInfo"));
			#endregion
			#region PowRefCarrTypeDepInfo
			_dependencyResolver.Add(new PowRefCarrTypeDepInfo(DataDictionary));
			#endregion
			#region RefCarrierFreqArrayDepInfo
			_dependencyResolver.Add(new RefCarrierFreqArrayDepInfo(DataDictionary));
			#endregion
			#region CustomExceptionBandListDepInfo
			// Nodes that take m_messageService can report messages to the user when they adjust or
			// reject list values.
			_dependencyResolver.Add(new CustomExceptionBandListDepInfo(DataDictionary, m_messageService));
			_dependencyResolver.Add(new LimitedCustomOffsetListDepInfo(DataDictionary, m_messageService));

			_dependencyResolver.Add(new ExceptionLowerFreqBandModeArrayDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExceptionUpperFreqBandModeArrayDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExceptionLowerFreqArrayDepInfo(DataDictionary, m_messageService));

			_dependencyResolver.Add(new ExceptionUpperFreqArrayDepInfo(DataDictionary, m_messageService));
			#endregion
			#region InterModeFreqDepInfo
			_dependencyResolver.Add(new InterModFreqListDepInfo(DataDictionary));

			_dependencyResolver.Add(new InterModFreqArrayDepInfo(DataDictionary));

			_dependencyResolver.Add(new InterMod5thOrderFreqArrayDepInfo(DataDictionary));

			_dependencyResolver.Add(new InterMod3rdOrderFreqArrayDepInfo(DataDictionary));

			_dependencyResolver.Add(new CenterFreqOffsetDepInfo(DataDictionary));

			_dependencyResolver.Add(new ModCarrierRbwDepInfo(DataDictionary));

			_dependencyResolver.Add(new RefPowerAverageStateDepInfo(DataDictionary));

			_dependencyResolver.Add(new RefPowerAverageDepInfo(DataDictionary));

			_dependencyResolver.Add(new OrderOfIntermodProductsDepInfo(DataDictionary));

			_dependencyResolver.Add(new NonContiguousRegionDepInfo(DataDictionary));

			_dependencyResolver.Add(new TxBandExtensionForMcDepInfo(DataDictionary));

			_dependencyResolver.Add(new OrfsPhNoiseOptDepInfo(DataDictionary));

			_dependencyResolver.Add(new MultiCarrierLimitExceptionDepInfo(DataDictionary));

			_dependencyResolver.Add(new TestLimitExceptionTypeDepInfo(DataDictionary));

			_dependencyResolver.Add(new MultiCarrierLimitExceptionCutOffDepInfo(DataDictionary));

			_dependencyResolver.Add(new ModRefPwrDepInfo(DataDictionary));

			_dependencyResolver.Add(new TransRefPwrDepInfo(DataDictionary));

			// Modulation method is reselected whenever measurement method or type changes. It
			// reads m_measType and m_measMethod and drives m_modMethod.
			string[] selectedModTriggerParameters = new string[]
				{
					"MeasMethodDepInfo",
					"MeasTypeDepInfo"
				};

			_dependencyResolver.Add(new SelectModulationMethodDepInfo("SelectModulationMethodDepInfo",
				m_measType, m_measMethod, m_modMethod, selectedModTriggerParameters));

			// Wraps m_centerFreq. Its Type is listed as a trigger by the span, preamp,
			// attenuation, band-zero and microwave-path nodes, and as a restart source.
			_dependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(m_centerFreq));
			#endregion
			#region FeGainState
			// Front-end gain nodes and their restart node exist only when the hardware reports the
			// feature. Otherwise nothing for FE gain is registered.
			if (BriroDor.Utils.IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(_dataDictionary, DependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(_dataDictionary, DependencyResolver, this);
			}
			#endregion
			#region InternalPreampOnOffDepInfo, PreampBandDepInfo, ExtGainBtsDepInfo
			// These type lists are passed to AttenParamFactory and name the node types whose
			// changes restart the preamp and 2D attenuation nodes it creates.
			Type[] preampToGetRestarted = new Type[]
				{
					typeof (PureSuperiorCenterFrequencyDepInfo),
					typeof(InternalPreampOnOffDepInfo),
				};

			Type[] atten2DToGetRestarted = new Type[]
				{
					typeof (PureSuperiorCenterFrequencyDepInfo),
					typeof(ElecAttenOnDepInfo)
				};

			_dependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));

			_dependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExtGainBtsDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExtGainMsDepInfo(DataDictionary));

			// An external-gain change for either BTS or MS aborts and restarts the measurement.
			// The flag is passed as it stands.
			_dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true,
				new Type[]
				{
					typeof (ExtGainBtsDepInfo),
					typeof (ExtGainMsDepInfo)
				}));

			// Attenuation nodes get m_virtualSpan, so they see the span as adjusted by the
			// center-frequency offset.
			AttenParamFactory.AddAttenDepInfos(
				DataDictionary, _dependencyResolver, m_virtualSpan, preampToGetRestarted, atten2DToGetRestarted);

			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, m_virtualSpan);

			AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);
			#endregion
			#region RefOscDepInfo,ExtRfRefDepInfo
			_dependencyResolver.Add(new RefOscDepInfo(DataDictionary));

			_dependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));

			// Decides band zero from the virtual span and is re-run when the center frequency
			// changes.
			_dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary,
				m_virtualSpan, new Type[] { typeof(PureSuperiorCenterFrequencyDepInfo) }));

			// The low-band bypass node is re-evaluated on preamp on/off, preamp band or
			// center-frequency changes.
			Type[] MicrowavepathParamsTriggerdBy = { typeof(InternalPreampOnOffDepInfo), 
													   typeof(InternalPreampBandDepInfo), 
													   typeof(PureSuperiorCenterFrequencyDepInfo)
												   };


			// The bypass node is built here and handed to the utility with the other arguments as
			// written.
			MicrowavePathStateUtility.AddMACSpecificDepInfos( DependencyResolver, this, 
				null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, MicrowavepathParamsTriggerdBy) );
			#endregion
			#region IfGainDepInfo
			_dependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAuto));

			// IF gain state depends on its auto flag, total attenuation, internal preamp, center
			// frequency and span.
			_dependencyResolver.Add(new IfGainStateDepInfo(m_ifGainState,
				m_ifGainAuto, m_totalAtten, m_internalPreamp, m_centerFreq, m_span));
			#endregion

			#region InstigationDepInfos
			// Instigation nodes give a plain field a name in the graph. That lets trigger lists
			// and the restart list below refer to it, and each string here appears verbatim in
			// that list.
			_dependencyResolver.Add(new InstigationDepInfo(m_radioDevice, "RadioDeviceDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_centerFreq, "CenterFrequencyDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_resBw, "ResBwDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_resBwAuto, "ResBwAutoDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_videoBw, "VideoBwsDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_videoBwAuto, "VideoBwAutoDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_orfsAverageBursts, "AverageBurstsDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_orfsAverageState, "AverageStateDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_multiOffsetFreqList, "MultiOffsetFreqListDepInfo));"));
			_dependencyResolver.Add(new InstigationDepInfo(m_singleOffsetFreq, "SingleOffsetFreqDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_widebandNoise, "WideBandNoiseDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_fastAverage, "FastAverageDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_fastPeakDet, "FastPeakDetDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modCarrierRbwAuto, "ModCarrierRbwAutoDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modCloseOffsetRbw, "ModCloseOffsetRbwInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modFarOffsetRbw, "ModFarOffsetRbwDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modFar2OffsetRbw, "ModFar2OffsetRbwDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transCarrierRbw, "TransCarrierRbwDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transCloseOffsetRbw, "TransCloseOffsetRbwDepInfo));"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transFarOffsetRbw, "TransFarOffsetRbwDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modAverageMethod, "ModAverageMethodDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transAverageMethod, "TransAverageMethodDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_minFreqUsingDtd, "MinFreqUsingDtdDepInfo;"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transCaptureTime, "TransCaptureTimeDepInfo;"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modRefPowerAuto, "ModRefPowerAutoDepInfo;"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transRefPowerAuto, "TransRefPowerAutoDepInfo;"));
			_dependencyResolver.Add(new InstigationDepInfo(m_transRefPowerType, "TransRefPowerTypeDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_vbwAvgType, "VbwAvgTypeDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_vbwAvgTypeAuto, "VbwAvgTypeAutoDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modAvgMethodTypeLogBts, "ModAvgMethodTypeLogBtsDepInfo"));
			_dependencyResolver.Add(new InstigationDepInfo(m_modAvgMethodTypeLogMs, "ModAvgMethodTypeLogMsDepInfo"));
			
			// Names whose changes abort and restart the measurement. typeof(...).Name gives the
			// bare class name, for example "InternalPreampOnOffDepInfo", so those entries follow
			// class renames. The literal strings must match the names registered above exactly.
			var restartTriggerDepInfoNames = new[]
			{
				typeof(PureSuperiorCenterFrequencyDepInfo).Name,
				typeof(TriggerRestartDepInfo).Name,
				typeof(InternalPreampOnOffDepInfo).Name,
				typeof(InternalPreampBandDepInfo).Name,
				typeof(MicrowavePathControlDepInfo).Name,
				"RadioDeviceDepInfo",
				"CenterFrequencyDepInfo",
				"IfGainAutoDepInfo",
				"IfGainStateDepInfo",
				"AverageBurstsDepInfo",
				"AverageStateDepInfo",
				"MeasTypeDepInfo",
				"MeasMethodDepInfo",
				"MultiOffsetFreqListDepInfo));",
				"SingleOffsetFreqDepInfo",
				"WideBandNoiseDepInfo",
				"FastAverageDepInfo",
				"FastPeakDetDepInfo",								
				"PowRefCarrTypeDepInfo",
				"ModCarrierRbwDepInfo",
				"ModCarrierRbwAutoDepInfo",
				"ModCloseOffsetRbwInfo",
				"ModFarOffsetRbwDepInfo",
				"ModFar2OffsetRbwDepInfo",				
				"TransCarrierRbwDepInfo",
				"TransCloseOffsetRbwDepInfo));",
				"TransFarOffsetRbwDepInfo",
				"CustomModFreqListDepInfo",
				"CustomModStateListDepInfo",
				"CustomModResBwListDepInfo",
				"CustomModRelLimListDepInfo",
				"CustomModAbsLimListDepInfo",
				"CustomModApplyListDepInfo",
				"CustomTransFreqListDepInfo",
				"CustomTransStateListDepInfo",
				"CustomTransResBwListDepInfo",
				"CustomTransRelLimListDepInfo",
				"CustomTransAbsLimListDepInfo",
				"CustomTransApplyListDepInfo",
				"RefPowerAverageDepInfo",
				"RefPowerAverageStateDepInfo",
				"ModAverageMethodDepInfo",
				"TransAverageMethodDepInfo",
				"MinFreqUsingDtdDepInfo;",
				"TransCaptureTimeDepInfo;",
				"ModRefPowerAutoDepInfo;",
				"TransRefPowerAutoDepInfo;",
				"TransRefPowerTypeDepInfo",
			 	typeof(MultiCarrierLimitExceptionDepInfo).Name,
				typeof(TestLimitExceptionTypeDepInfo).Name,
				typeof(MultiCarrierLimitExceptionCutOffDepInfo).Name,
				typeof(OrderOfIntermodProductsDepInfo).Name,
				typeof(NonContiguousRegionDepInfo).Name,
				typeof(TxBandExtensionForMcDepInfo).Name,
				typeof(OrfsPhNoiseOptDepInfo).Name,
				"VbwAvgTypeDepInfo",
				"VbwAvgTypeAutoDepInfo"
			};

			// ArrayList is used so the shared GSM restart names and the optional noise-correction
			// name can be appended before the array is built.
			ArrayList depNames = new ArrayList(restartTriggerDepInfoNames);

			depNames.AddRange(GsmModeParamFactory.GsmRestartDepInfoNameList);

			// Noise correction is registered and made a restart source only when a noise-floor
			// extension exists. If m_noiseFloorExtension is null, neither happens.
			if (null != m_noiseFloorExtension)
			{
				DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
				depNames.Add(typeof(NoiseCorrectionDepInfo).Name);
			}

			// ToArray(typeof(string)) returns a string array typed as Array, and the cast recovers
			// string[] for the constructor.
			_dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, depNames.ToArray(typeof(string)) as string[]));
			#endregion

			// The resolver locks on the same SyncRoot as DataObject, so graph updates and
			// data-object access share one lock.
			_dependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;
			_dependencyResolver.TracingOff();

			#region SCPI_Dependencies

			// Each SCPI list node gets its list parameter, capacity NUM_OF_SCPI_TRACES, the min
			// and max of the matching single-value parameter, the array looked up by name in
			// DataDictionary, and sibling list names. Frequency and RBW lists name each other and
			// the state list, so the three are handled together.
			var customModFreqArray = DataDictionary.SafeGet<IFrequencyParameterArray>("CustomModFreqArray");
			_dependencyResolver.Add(new CustomOffsetFreqListDepInfo(m_customModFreqList, NUM_OF_SCPI_TRACES,
				m_customModOffsetFreq.MinValue, m_customModOffsetFreq.MaxValue, DataDictionary,
				"CustomModFreqListDepInfo", customModFreqArray, m_messageService,
				new[] { "CustomModStateListDepInfo", "CustomModResBwListDepInfo" }));

			var customModStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("CustomModStateArray");
			_dependencyResolver.Add(new CustomStateListDepInfo(m_customModStateList,
				NUM_OF_SCPI_TRACES, DataDictionary, "CustomModStateListDepInfo", customModStateArray, m_messageService));

			var customModResBwArray = DataDictionary.SafeGet<IFrequencyParameterArray>("CustomModResBWArray");
			_dependencyResolver.Add(new CustomResBwListDepInfo(m_customModResBwList, NUM_OF_SCPI_TRACES,
				m_customModResBw.MinValue, m_customModResBw.MaxValue,
				DataDictionary, "CustomModResBwListDepInfo", customModResBwArray, m_messageService,
				new[] { "CustomModStateListDepInfo", "CustomModFreqListDepInfo" }));

			// Limit list nodes pass null for the sibling names, so they are not tied to the other
			// custom lists.
			var customModRelLimArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("CustomModRelLimArray");
			_dependencyResolver.Add(new CustomLimitListDepInfo(m_customModRelLimList, NUM_OF_SCPI_TRACES,
				m_customModRelLimit.MinValue, m_customModRelLimit.MaxValue,
				DataDictionary, "CustomModRelLimListDepInfo", customModRelLimArray, m_messageService, null));

			var customModAbsLimArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("CustomModAbsLimArray");
			_dependencyResolver.Add(new CustomLimitListDepInfo(m_customModAbsLimList, NUM_OF_SCPI_TRACES,
				m_customModAbsLimit.MinValue, m_customModAbsLimit.MaxValue,
				DataDictionary, "CustomModAbsLimListDepInfo", customModAbsLimArray, m_messageService, null));

			var customModApplyArray = DataDictionary.SafeGet<IEnumParameterArray>("CustomModApplyArray");
			_dependencyResolver.Add(new CustomApplyListDepInfo(m_customModApplyLimList, NUM_OF_SCPI_TRACES,
				DataDictionary, "CustomModApplyListDepInfo", customModApplyArray, m_messageService));

			// Transient custom lists mirror the modulation ones, with their own fields and array
			// names.
			var customTransFreqArray = DataDictionary.SafeGet<IFrequencyParameterArray>("CustomTransFreqArray");
			_dependencyResolver.Add(new CustomOffsetFreqListDepInfo(m_customTransFreqList, NUM_OF_SCPI_TRACES,
				m_customTransOffsetFreq.MinValue, m_customTransOffsetFreq.MaxValue, DataDictionary,
				"CustomTransFreqListDepInfo", customTransFreqArray, m_messageService,
				new[] { "CustomTransStateListDepInfo", "CustomTransResBwListDepInfo" }));

			var customTransStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("CustomTransStateArray");
			_dependencyResolver.Add(new CustomStateListDepInfo(m_customTransStateList,
				NUM_OF_SCPI_TRACES, DataDictionary, "CustomTransStateListDepInfo", customTransStateArray, m_messageService));

			var customTransResBwArray = DataDictionary.SafeGet<IFrequencyParameterArray>("CustomTransResBWArray");
			_dependencyResolver.Add(new CustomResBwListDepInfo(m_customTransResBwList, NUM_OF_SCPI_TRACES,
				m_customTransResBw.MinValue, m_customTransResBw.MaxValue,
				DataDictionary, "CustomTransResBwListDepInfo", customTransResBwArray, m_messageService,
				new[] { "CustomTransStateListDepInfo", "CustomTransFreqListDepInfo" }));
			
			var customTransRelLimArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("CustomTransRelLimArray");
			_dependencyResolver.Add(new CustomLimitListDepInfo(m_customTransRelLimList, NUM_OF_SCPI_TRACES,
				m_customTransRelLimit.MinValue, m_customTransRelLimit.MaxValue,
				DataDictionary, "CustomTransRelLimListDepInfo", customTransRelLimArray, m_messageService, null));

			var customTransAbsLimArray = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>("CustomTransAbsLimArray");
			_dependencyResolver.Add(new CustomLimitListDepInfo(m_customTransAbsLimList, NUM_OF_SCPI_TRACES,
				m_customTransAbsLimit.MinValue, m_customTransAbsLimit.MaxValue,
				DataDictionary, "CustomTransAbsLimListDepInfo", customTransAbsLimArray, m_messageService, null));

			var customTransApplyArray = DataDictionary.SafeGet<IEnumParameterArray>("CustomTransApplyArray");
			_dependencyResolver.Add(new CustomApplyListDepInfo(m_customTransApplyLimList, NUM_OF_SCPI_TRACES,
				DataDictionary, "CustomTransApplyListDepInfo", customTransApplyArray, m_messageService));

			// These nodes are built from DataDictionary alone and cover the same array names used
			// by the list nodes above.
			_dependencyResolver.Add(new CustomModStateArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransStateArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomModFreqArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransFreqArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomModResBWArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransResBWArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomModRelLimArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransRelLimArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomModAbsLimArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransAbsLimArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomModApplyArrayDepInfo(DataDictionary));
			_dependencyResolver.Add(new CustomTransApplyArrayDepInfo(DataDictionary));

			// Marker nodes tie the marker X, time-frequency X and trace arrays to DataDictionary.
			_dependencyResolver.Add(new OrfsMarkerRelXArrayDepInfo(m_markerXArray, DataDictionary));
			_dependencyResolver.Add(new OrfsMarkerRelXArrayTimeFreqDepInfo(m_markerXArrayTimeFreq, DataDictionary));
			_dependencyResolver.Add(new OrfsMarkerTraceArrayDepInfo(m_markerTraceArray, DataDictionary));

			// Called once all nodes, including the SCPI list and marker nodes, have been added.
			_dependencyResolver.Init();
            #endregion
        }
    }
}
