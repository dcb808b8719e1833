/*
 * Measures occupied bandwidth across several multi-carrier (MSR) carriers on top of
 * ObwMeasurement. When span is auto, OnSetup first runs a second channel-power MAC (_chpMac)
 * synchronously to get power per carrier. DoAutoSpan then keeps carriers within 10 dB of the
 * strongest one and builds center and span from the outermost of them; these go to the OBW MAC
 * before its Setup. _chpMac is created in ConstructRelationWithMac, and PrepareResources enables
 * it and hooks OnChpCompleted. That handler sets the ManualResetEvent that
 * CalculatePowerPerCarrier waits on with a timeout. The active-carrier count is kept in a field
 * and reported as an extra SCPI result.
 */
#region Using directives

using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.ChannelPower;
using SweepTimeRule = BriroDor.Measurements.ChannelPower.SweepTimeRule;
using BriroDor.Measurements.Msr;
using BriroDor.Msr;
using BriroDor.Types;
using BriroDor.Utility;
using Common;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Data.FileIO;
using Keysight.SA.InstInterfaces;
using System.ComponentModel.Design;
using FileFormat = Keysight.SA.Data.FileIO.FileFormat;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

#endregion

namespace BriroDor.Measurements.OccupiedBW
{
	public class MsrObw : ObwMeasurement
	{
		/// <summary>
		/// Carriers at or more than this many dB below the strongest measured carrier are left out
		/// of the auto-span edges and the active-carrier count.
		/// </summary>
		private const float THRESHOLD_IN_DB = 10;

		/// <summary>
		/// Created signalled; CalculatePowerPerCarrier resets it before each Execute and only
		/// OnChpCompleted sets it, so a wait ends on completion or on timeout.
		/// </summary>
		private readonly System.Threading.ManualResetEvent _chpMacAutoResetEvent = new System.Threading.ManualResetEvent(true);
		/// <summary>
		/// Secondary channel-power MAC used only to get power per carrier for auto span; created in
		/// CreateChpMacForAutoSpan, enabled in PrepareResources, disabled in ReleaseResources,
		/// disposed in Dispose.
		/// </summary>
		private BriroDor.MAC.ChannelPower _chpMac;
		/// <summary>
		/// Written only by DoAutoSpan; read by OnSetup for the ActiveCarriers parameter and by
		/// CreateScpiResults.
		/// </summary>
		private int _numberOfActiveCarriers;
		/// <summary>
		/// Applies the assign operations that copy measurement parameters into _chpMac; built once
		/// in CreateChpMacForAutoSpan and run from SetChpMacParameter.
		/// </summary>
		private SetupAssistant _setupAssistant;

		public MsrObw(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
			: base(parent, measConfig, measMode)
		{
			// Turns on the base class's multi-carrier handling from construction onward.
			MultiCarrierEnabled = true;
		}

		protected override IFrequencyParameter CenterFrequency
		{
			// "MsrRFBWCenterFrequency" is registered in CreateStateFactories as a second key for
			// the same parameter object as "Center Frequency".
			get { return DataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency"); }
		}

		protected override int NumScpiResults
		{
			get
			{
				// The first 4 values are OBW, Occupied Bandwidth %, Lower Frequency, Upper Frequency
				// and the 5th is Active Carriers
				return 5;
			}
		}

		/// <summary>
		/// Adds the MSR OBW and shared-carrier state factories after the base ones, then makes 2001
		/// sweep points both the default and current value.
		/// </summary>
		protected override void CreateStateFactories(StateFactoryManager factoryManager)
		{
			base.CreateStateFactories(factoryManager);
			factoryManager.Add(new MsrObwStateFactory(), true);
			factoryManager.Add(new MsrSharedCarrierParamsStateFactory(this), true);
			m_SweepPoints.DefaultValue = 2001;
			m_SweepPoints.Value = m_SweepPoints.DefaultValue;

			// Both keys now resolve to one parameter object; the original key is then marked
			// ScpiOnly for save/recall.
			DataDictionary.Add("MsrRFBWCenterFrequency", DataDictionary["Center Frequency"]);
			DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").SaveRecallType = SaveRecallType.ScpiOnly;
		}

		protected override void CreateMarkerDataHandler()
		{
			m_markerHandler = new MsrObwMarkerDataHandler(12, DataDictionary);
		}

		protected override void CreateTriggerParams(StateFactoryManager factoryManager)
		{
			// Registers trigger parameters under this measurement's SCPI name, passing BBIQ
			// support from MeasConfig; TriggerParamEvents then ties those parameters to
			// EventsManager.
			var triggerParamFactory = new TriggerParamFactory(true, DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
			                                                  new TriggerSource[1], default(PeriodTrigSyncSource), false, true, false);
			factoryManager.Add(triggerParamFactory, true);

			_triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
		}

		protected override void Initialize()
		{
			base.Initialize();
			// Span defaults to 20 MHz and pass/fail to off, applied to both default and current
			// value after base initialization.
			Span.DefaultValue = 20e6;
			Span.Value = Span.DefaultValue;
			m_activatePassFail.DefaultValue = false;
			m_activatePassFail.Value = m_activatePassFail.DefaultValue;
		}

		protected override void ConnectWithScpiAndSaveRecallMeasSetup()
		{
			base.ConnectWithScpiAndSaveRecallMeasSetup();

			// Sets Span back to 20 MHz after the base SCPI and save/recall setup, overriding
			// whatever that step left.
			Span.Value = 20e6;
		}

		protected override void InitializeSweptCommonParams()
		{
			base.InitializeSweptCommonParams();
			// RBW coupling defaults to manual, so the fixed RBW below is used rather than an
			// auto-coupled value.
			m_ResBWAutoMan.DefaultValue = false;
			m_ResBWAutoMan.Value = m_ResBWAutoMan.DefaultValue;
			//for the Obw measurement, the default value for res bw value is 30 kHz
			m_ResBW.DefaultValue = 30000;
			m_ResBW.Value = m_ResBW.DefaultValue;
		}

		protected override void ModifyAbortAndRestartInstigators(List<Type> abortAndRestartInstigators)
		{
			base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
			// Changes to carrier radio format/preset or to the number of carriers abort and
			// restart a running measurement.
			abortAndRestartInstigators.AddRange(new[] {typeof (CarrierRadioFormatAndPSetDepInfo), typeof (NumberOfCarriersDepInfo)});
		}

		protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
		{
			//If any parameter has DepInfo, should wait for DepInfo to be finished.
			base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
			// Adds LTE bandwidth and mode-setup parameter names to the list the base class uses to
			// abort and restart.
			MsrUtils.AddLteBwParamDepinfoToDR(_dependencyResolver, DataDictionary, abortAndRestartInstigators);
			MsrUtils.AddModeSetupParamRestartInstigators(abortAndRestartInstigators);
		}

		public override void ConstructRelationWithMac(string appName)
		{
			base.ConstructRelationWithMac(appName);
			// The channel-power MAC is created after the base has built m_MacMeas; the OBW MAC is
			// then put in multi-carrier mode.
			CreateChpMacForAutoSpan(appName);
			m_MacMeas.Variables["EnabledMultiCarrier"].Value = true;
		}

		protected override void AddPreselectorDepInfo()
		{
			IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			// The preselector band dependency uses the MSR center-frequency key and Span, listing
			// the center-frequency and span dependency types as related.
			DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, centerFreq, Span, new[] {typeof (PureSuperiorCenterFrequencyDepInfo), typeof (SpanDepInfo)}));
		}

		protected override void AddMicrowaePathControlDepInfos()
		{
			IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			var relatedTypes = new[] {typeof (InternalPreampOnOffDepInfo), typeof (InternalPreampBandDepInfo), typeof (PureSuperiorCenterFrequencyDepInfo), typeof (SpanDepInfo)};
			// Low-band switch bypass is tied to the MSR center frequency, listing preamp,
			// center-frequency and span dependency types as related.
			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
			                                                 new LowBandSwitchBypassDepInfo(DataDictionary, centerFreq, relatedTypes));
		}

		protected override void AddTriggerDependencyInfo()
		{
			TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
		}

		protected override void AddDependencyInfos()
		{
			// Adds carrier, span and reference-frequency dependency infos; the center-frequency
			// dependency is then replaced by one bound to the MSR key.
			base.AddDependencyInfos();
			DependencyResolver.Add(new CarrierRadioFormatAndPSetDepInfo(DataDictionary));
			DependencyResolver.Add(new CarrierFreqOffsetDepInfo(DataDictionary));
			DependencyResolver.Add(new CarrierRefFrequencyDepInfo(DataDictionary));
			DependencyResolver.Add(new NumberOfCarriersDepInfo(DataDictionary));
			DependencyResolver.Add(new MsrObwSpanDepInfo(this, DataDictionary));
			DependencyResolver.Add(new MsrObwActualSpanDepInfo(DataDictionary));
			DependencyResolver.Add(new MsrObwSpanAutoManDepInfo(this, DataDictionary));
			DependencyResolver.Add(new MsrObwCurrentRefFreqMinMaxDepInfo(DataDictionary));
			DependencyResolver.Add(new RefFreqDepInfo(DataDictionary));
			MsrUtils.AddModeSetupParamRestartDepInfos(DataDictionary, DependencyResolver);
			IFrequencyParameter centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("MsrRFBWCenterFrequency");
			DependencyResolver.Add(new PureSuperiorCenterFrequencyDepInfo(centerFreq));
			// Removal is by type name and happens after the replacement is added, so only the base
			// CenterFreqDepInfo is dropped.
			DependencyResolver.Remove(typeof (CenterFreqDepInfo).Name);
		}

		public override void PrepareResources()
		{
			base.PrepareResources();
			// Without this subscription the event in CalculatePowerPerCarrier is never set and
			// every auto-span wait runs to its timeout; ReleaseResources undoes both steps.
			_chpMac.Enabled = true;
			_chpMac.Completed += OnChpCompleted;
		}

		public override void ReleaseResources()
		{
			base.ReleaseResources();

			_chpMac.Enabled = false;
			_chpMac.Completed -= OnChpCompleted;
		}

		protected override void Dispose(bool disposing)
		{
			// Owned objects are disposed only when disposing; _chpMac is cleared in either case
			// before base disposal.
			if (disposing)
			{
				if (_chpMac != null)
				{
					_chpMac.Dispose();
				}
				if (_chpMacAutoResetEvent != null)
				{
					_chpMacAutoResetEvent.Dispose();
				}
			}

			_chpMac = null;
			base.Dispose(disposing);
		}

		protected override void OnSetup()
		{
			base.OnSetup();

			// Auto span: OBW MAC center and span come from the carrier setup. Manual span only
			// sets center frequency and leaves span as set elsewhere.
			if (DataDictionary.SafeGet<IBooleanParameter>("ObwSpanAutoMan").Value)
			{
				// execute mac only if it has valid carrier configurations
				bool hasValidCarrierConfig = false;
				double centerFreq;
				double span;
				// Stops at the first carrier with MeasureOn; with zero carriers the flag stays
				// false and the fallback branch is used.
				for (var i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
				{
					hasValidCarrierConfig |= MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn;
					if (hasValidCarrierConfig)
					{
						break;
					}
				}

				if (hasValidCarrierConfig)
				{
					// DoAutoSpan runs a full channel-power acquisition, so OnSetup blocks for up
					// to the sweep time plus 2 s.
					IDictionary<string, double> deltaSpan = DoAutoSpan();
					centerFreq = deltaSpan["Center Frequency"];
					span = deltaSpan["Span"];
					m_MacMeas.CenterFrequency = centerFreq;
					m_MacMeas.Span = span;
					DataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value = _numberOfActiveCarriers;
				}
				else
				{
					// No carrier measured: fall back to the RF bandwidth center and MsrRFBW as
					// span, and report zero active carriers.
					m_MacMeas.CenterFrequency = CenterFrequency.Value;
					m_MacMeas.Span = DataDictionary.SafeGet<IFrequencyParameter>("MsrRFBW").Value;
					DataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value = 0;
				}

				IEnumParameter inputPortSelection = DataDictionary.SafeGet<IEnumParameter>("Input Port");
				IBooleanParameter sigId = DataDictionary.SafeGet<IBooleanParameter>("SigID");
				IBooleanParameter gateState = DataDictionary.SafeGet<IBooleanParameter>("GateState");
				// && binds tighter than ||, so FFT is forced when gating is on, or when input is
				// DiagnosticCapture with SigID on.
				if (gateState.Value || ((SignalInput)inputPortSelection.Value).Equals(SignalInput.DiagnosticCapture) && sigId.Value)
				{
					m_SweepTypeUI.Value = AcquisitionTech.Fft;
				}
				else
				{
					// Otherwise the sweep type is chosen by the accuracy rule from span, sweep
					// time, RBW, filter shape and detector.
					m_SweepTypeUI.Value = SweepTypeRule.OptimalSweepType(Span.Value, m_SweepTime.Value,
					                                                     m_ResBW.Value, (RbwShape) m_IFFilterType.Value,
					                                                     (Detector) m_DetectorType.Value, SwpTypeAutoRule.Accuracy);
				}
			}
			else
			{
				// mostly for user defined
				m_MacMeas.CenterFrequency = CenterFrequency.Value;
				// Manual span always reports zero active carriers.
				DataDictionary.SafeGet<IIntParameter>("ActiveCarriers").Value = 0;
			}

			//Apply changes to MAC
			m_MacMeas.Setup();
			// Values are read back from the MAC after Setup and published as the actual center
			// frequency and span.
			DataDictionary.SafeGet<IFrequencyParameter>("ObwActualCenterFrequency").Value = m_MacMeas.CenterFrequency;
			DataDictionary.SafeGet<IFrequencyParameter>("ObwActualSpan").Value = m_MacMeas.Span;
		}

		/// <summary>
		/// Returns a dictionary with keys "Center Frequency" and "Span" for the OBW MAC, taken from
		/// the lowest and highest qualifying carriers.
		/// </summary>
		private IDictionary<string, double> DoAutoSpan()
		{
			var retDictionary = new Dictionary<string, double>();
			int lowBandCarrierIndex;
			int upperBandCarrierIndex;
			double lowBandFreq;
			double upperBandFreq;

			IList<float> psdPerCarrier = CalculatePowerPerCarrier();
			double lowFreqBoundary;
			double upperFreqBoundary;
			if (psdPerCarrier != null)
			{
				// Both edges start at the strongest measured carrier and widen only for carriers
				// passing the threshold, so that carrier is always inside the span.
				int maxPowerBandIndex = GetMaxPowerCarrier(psdPerCarrier);
				lowBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[maxPowerBandIndex].CarrierFrequency;
				lowBandCarrierIndex = maxPowerBandIndex;
				upperBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[maxPowerBandIndex].CarrierFrequency;
				upperBandCarrierIndex = maxPowerBandIndex;
				float maxValue = psdPerCarrier[maxPowerBandIndex];
				// Example: strongest carrier at -20 gives a threshold of -30; a carrier at exactly
				// -30 is excluded because the test is strict.
				float thresholdInDb = maxValue - THRESHOLD_IN_DB;
				//Get the number of active carriers
				_numberOfActiveCarriers = 0;
				// Loops over psdPerCarrier.Count and indexes MsrCarrierInfoList with the same i,
				// relying on the list having at least that many entries.
				for (var i = 0; i < psdPerCarrier.Count; i++)
				{
					if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn && psdPerCarrier[i] > thresholdInDb)
					{
						if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency < lowBandFreq)
						{
							lowBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency;
							lowBandCarrierIndex = i;
						}
						// The upper edge is tested against the carrier frequency, the same
						// quantity that gets stored in upperBandFreq.
						if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency > upperBandFreq)
						{
							upperBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency;
							upperBandCarrierIndex = i;
						}
						// The strongest carrier is counted too, since its value always exceeds max
						// minus 10.
						_numberOfActiveCarriers += 1;
					}
				}
			}
			else
			{
				// Error occurred in CHP, so this uses old method
				lowBandCarrierIndex = MsrEntireCarrierInfo.LowerActiveCarrierIndex;
				// Uses the lower and upper active carrier indices already held by
				// MsrEntireCarrierInfo, and counts every carrier with MeasureOn, with no power
				// threshold.
				upperBandCarrierIndex = MsrEntireCarrierInfo.UpperActiveCarrierIndex;
				lowBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[lowBandCarrierIndex].CarrierFrequency;
				upperBandFreq = MsrEntireCarrierInfo.MsrCarrierInfoList[upperBandCarrierIndex].CarrierFrequency;

				_numberOfActiveCarriers = 0;
				for (var i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
				{
					if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn)
					{
						_numberOfActiveCarriers++;
					}
				}
			}

			// Each edge is widened by its own carrier's Foffset_OBW. Example: carriers at 1000 and
			// 1020 MHz, offset 2.5 MHz each, give 997.5 and 1022.5, so center 1010 MHz and span 25
			// MHz; one carrier gives span twice its offset.
			lowFreqBoundary = lowBandFreq - MsrEntireCarrierInfo.MsrCarrierInfoList[lowBandCarrierIndex].Foffset_OBW;
			upperFreqBoundary = upperBandFreq + MsrEntireCarrierInfo.MsrCarrierInfoList[upperBandCarrierIndex].Foffset_OBW;
			retDictionary.Add("Center Frequency", (lowFreqBoundary + upperFreqBoundary)/2);
			retDictionary.Add("Span", upperFreqBoundary - lowFreqBoundary);
			return retDictionary;
		}

		/// <summary>
		/// Runs _chpMac once, synchronously. Reset before Execute keeps an earlier Set from ending
		/// the wait early. Timeout is sweep time in ms plus 2000, e.g. 0.5 s gives 2500 ms. On
		/// timeout it aborts and returns null, and DoAutoSpan then uses its fallback. A
		/// "PsdPerCarrier" value that is not IList&lt;float&gt; also yields null.
		/// </summary>
		private IList<float> CalculatePowerPerCarrier()
		{
			_chpMac.Variables["MultiCarrierMeasEnabled"].Value = true;
			SetChpMacParameter();
			//default is multiCarrier for now
			_chpMac.Setup();

			_chpMacAutoResetEvent.Reset();
			_chpMac.Execute();
			bool completed = _chpMacAutoResetEvent.WaitOne((int) (m_SweepTime.Value*1000) + 2000);
			if (!completed)
			{
				_chpMac.Abort();
				return null;
			}

			var psdPerCarrier = _chpMac.Variables["PsdPerCarrier"].Value as IList<float>;
			return psdPerCarrier;
		}

		/// <summary>
		/// Picks the index of the highest value among MeasureOn carriers; ties keep the earlier
		/// index. Starting at -999 means that if nothing measured is above -999, index 0 is
		/// returned.
		/// </summary>
		private int GetMaxPowerCarrier(IList<float> psdPerCarrier)
		{
			int index = 0;
			float powerValue = -999;
			for (var i = 0; i < psdPerCarrier.Count; i++)
			{
				if (MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn && psdPerCarrier[i] > powerValue)
				{
					powerValue = psdPerCarrier[i];
					index = i;
				}
			}

			return index;
		}

		private void CreateChpMacForAutoSpan(string appName)
		{
			var macMetaFactory = MacMetaFactory.Create();
			// The MAC is named appName plus "Obw", and shares the parent's array-manager observer
			// and platform database.
			_chpMac = (BriroDor.MAC.ChannelPower) macMetaFactory.CreateMeasurement("BriroDor.MAC.ChannelPower", appName + "Obw", "MeasScience");
			_chpMac.AddParentArrayManagerObserver(ArrayManagerObserver);
			_chpMac.PlatformDatabase = m_platformDB;

			IPhysicsRequestFactories factoryProvider = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			// Points the MAC at the physics server host from the instrument service before
			// Initialize.
			_chpMac.PhysicsServerLocation = factoryProvider.HostName;
			_chpMac.Initialize(null);

			// The assign operations are added in this order; Run in SetChpMacParameter applies
			// them to _chpMac.
			_setupAssistant = new SetupAssistant(this, _chpMac);
			_setupAssistant.AddOperation(new SystemParameterAssignOperation());
			_setupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagAcqParamGroup));
			_setupAssistant.AddOperation(new GateParameterAssignOperation());
			_setupAssistant.AddOperation(new SweepParameterAssignOperation());
			_setupAssistant.AddOperation(new ChpAssignOperation());
			_setupAssistant.AddOperation(new AmpcorAssignOperation(_setupAssistant, _chpMac.AmpcorHandler));
			_setupAssistant.AddOperation(new PathControlParameterAssignOperation());
			_setupAssistant.AddOperation(new NfeParameterAssignOperation());
		}

		private void OnChpCompleted(object sender, EventArgs e)
		{
			// Releases the wait in CalculatePowerPerCarrier.
			_chpMacAutoResetEvent.Set();
		}

		/// <summary>
		/// Runs the setup assistant first, then sets specific MAC values directly: amplitude
		/// adjustment, center and span from ChpCenterFrequency and ChpSpan, trigger timing, carrier
		/// list and noise-bandwidth ratio.
		/// </summary>
		private void SetChpMacParameter()
		{
			_setupAssistant.Run();

			//Set filter, detector rule
			AcquisitionTech swpType;
			// This sweep type is used only for the noise-bandwidth ratio: FFT when gating is on,
			// else the accuracy rule over ChpSpan.
			var GateStateParam = DataDictionary.SafeGetIfExists<IBooleanParameter>("GateState");
			if (GateStateParam.Value)
			{
				swpType = AcquisitionTech.Fft;
			}
			else
			{
				swpType = SweepTypeRule.OptimalSweepType(MsrEntireCarrierInfo.ChpSpan, m_SweepTime.Value, m_ResBW.Value,
				                                         (RbwShape) m_IFFilterType.Value, (Detector) m_DetectorType.Value, SwpTypeAutoRule.Accuracy);
			}

			// Amplitude adjustment is external gain minus reference level offset, e.g. gain 10 and
			// offset 3 give 7.
			double value = InputOutputUtility.GetExtGainValue(DataDictionary);
			//Assigne the ref-level
			var referenceLevelOffset = DataDictionary.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
			if (referenceLevelOffset != null)
			{
				value -= referenceLevelOffset.Value;
			}

			_chpMac.AmplitudeAdjustment = value;

			// Pipelined acquisition is off for this one-shot run.
			_chpMac.PipelinedAcqEnabled = false;
			_chpMac.Variables["MultiCarrierMeasEnabled"].Value = true;
			_chpMac.CenterFrequency = MsrEntireCarrierInfo.ChpCenterFrequency;
			_chpMac.Span = MsrEntireCarrierInfo.ChpSpan;

			// Automatic trigger state and time are copied only when present in DataDictionary.
			var triggerState = DataDictionary.SafeGetIfExists<IBooleanParameter>("Automatic Trigger Time State");
			if (triggerState != null)
			{
				_chpMac.TriggerAutoState = triggerState.Value;
			}

			var triggerTime = DataDictionary.SafeGetIfExists<ITimeParameter>("Automatic Trigger Time");
			if (triggerTime != null)
			{
				_chpMac.TriggerAutoTime = triggerTime.Value;
			}

			SetMultiCarrierInfoForAutoSpan();

			//Set noisebw ratio
			_chpMac.NoiseBwRatio = GetNoiseBwRatio((FilterType) m_IFFilterType.Value, m_ResBW.Value, swpType);
			//	Define RawData source, if diagnosis simulation mode used.
			if (m_commonIQAcq != null)
			{
				m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_DiagAcqParamGroup.SimulationType;
				m_commonIQAcq.Variables["DataSourceLocation"].Value = m_DiagAcqParamGroup.PhysicsSourceLocation;
				m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_DiagAcqParamGroup.PhysicsSourceLocationType;
			}
		}

		/// <summary>
		/// Builds one InfoPerCarrier per configured carrier in list order, passing index i, so
		/// PsdPerCarrier is read back by the same index in DoAutoSpan. NumberOfFormats is the count
		/// of MsrRadioFormat enum values.
		/// </summary>
		private void SetMultiCarrierInfoForAutoSpan()
		{
			_chpMac.Variables["NumberOfCarriers"].Value = MsrEntireCarrierInfo.NumberOfCarriers;
			_chpMac.Variables["NumberOfFormats"].Value = Enum.GetValues(typeof (MsrRadioFormat)).Length;

			IList<BriroDor.MAC.ChannelPower.InfoPerCarrier> InfoPerCarrierCollection =
				new List<BriroDor.MAC.ChannelPower.InfoPerCarrier>(MsrEntireCarrierInfo.NumberOfCarriers);
			for (var i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
			{
				var infoPerCarrier = new BriroDor.MAC.ChannelPower.InfoPerCarrier(MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn,
				                                                     MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency,
				                                                     MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw,
				                                                     1.0,
				                                                     false,
				                                                     MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChpIntegBw,
				                                                     0.22,
				                                                     Convert.ToInt32(MsrEntireCarrierInfo.MsrCarrierInfoList[i].RadioFormat),
				                                                     // RadioFormat
				                                                     i);
				InfoPerCarrierCollection.Add(infoPerCarrier);
			}
			_chpMac.Variables["InfoPerCarrierCollection"].Value = InfoPerCarrierCollection;
		}

		/// <summary>
		/// Counterpart for the OBW MAC: each carrier passes MeasureOn, frequency, channel spacing
		/// and radio format as an int.
		/// </summary>
		protected override void SetMultiCarrierInfo()
		{
			m_MacMeas.Variables["NumberOfCarriers"].Value = MsrEntireCarrierInfo.NumberOfCarriers;

			IList<Obw.InfoPerCarrier> InfoPerCarrierCollection =
				new List<Obw.InfoPerCarrier>(MsrEntireCarrierInfo.NumberOfCarriers);
			for (var i = 0; i < MsrEntireCarrierInfo.NumberOfCarriers; i++)
			{
				var infoPerCarrier = new Obw.InfoPerCarrier(MsrEntireCarrierInfo.MsrCarrierInfoList[i].MeasureOn,
				                                            MsrEntireCarrierInfo.MsrCarrierInfoList[i].CarrierFrequency,
				                                            MsrEntireCarrierInfo.MsrCarrierInfoList[i].ChannelSpacing,
				                                            Convert.ToInt32(MsrEntireCarrierInfo.MsrCarrierInfoList[i].RadioFormat)
					);
				InfoPerCarrierCollection.Add(infoPerCarrier);
			}
			m_MacMeas.Variables["InfoPerCarrierCollection"].Value = InfoPerCarrierCollection;
		}

		protected override void CreateScpiResults()
		{
			// With more than one active carrier, frequency error is reported as NaN before the
			// base builds the result list.
			if (_numberOfActiveCarriers > 1)
			{
				m_freqErrorResult.Value = double.NaN;
			}
			base.CreateScpiResults();
			//For the 5th result, Active Carriers
			DataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results")[3].Value = new SAListValue<double>(
				new[] {(double) _numberOfActiveCarriers});
		}

		protected override void ConnectWithScpiAndSaveRecallFreqAndSpan()
		{
			base.ConnectWithScpiAndSaveRecallFreqAndSpan();
			//Remove the related scpi commands 
			ScpiExtender.ScpiTable.Remove(m_FullSpan);
		}

		#region nested classes

		/// <summary>
		/// Setup operation for _chpMac: table-mapped RBW, VBW and IF gain keys, plus enum
		/// translation for RBW shape and the sweep-time rule.
		/// </summary>
		private class ChpAssignOperation : AssignOperationBase
		{
			/// <summary>
			/// Each row pairs two key names added to the setup assistant's table.
			/// </summary>
			private static readonly string[,] ChpKeyStringPair =
			{
				{"ResolutionBW", "Resolution Band Width"},
				{"VideoBW", "Video Bandwidth"},
				{"IfGainAuto", "IFGainAuto"},
				{"IfHighGain", "IFGain"}
			};

			public override void SetupKeyPairTable(SetupAssistant setupAssistant)
			{
				base.SetupKeyPairTable(setupAssistant);
				setupAssistant.AddTableEntries(ChpKeyStringPair);
			}

			public override void Execute(SetupAssistant setupAssistant)
			{
				base.Execute(setupAssistant);
				AssignResolutionBwType(setupAssistant);
				AssignSweepTimeRule(setupAssistant);
			}

			/// <summary>
			/// Translates only Gaussian and Flattop; other shapes, a missing parameter, or a MAC
			/// without "ResolutionBWType" leave the MAC value unchanged.
			/// </summary>
			private static void AssignResolutionBwType(SetupAssistant setupAssistant)
			{
				var param = setupAssistant.DataDictionary.SafeGet("Resolution Bandwidth Shape") as IEnumParameter;
				if (param == null)
				{
					return;
				}

				if (setupAssistant.MacVariables.Contains("ResolutionBWType"))
				{
					switch ((FilterType) param.Value)
					{
						case FilterType.Gaussian:
							setupAssistant.MacVariables["ResolutionBWType"].Value = "Gaussian";
							break;
						case FilterType.Flattop:
							setupAssistant.MacVariables["ResolutionBWType"].Value = "Flattop";
							break;
					}
				}
			}

			/// <summary>
			/// Translates only Normal and Accuracy to the MAC enum; skipped when the parameter or
			/// the "SweepTimeAutoRule" variable is absent.
			/// </summary>
			private static void AssignSweepTimeRule(SetupAssistant setupAssistant)
			{
				var param = setupAssistant.DataDictionary.SafeGet("Auto Sweep Time Rules") as IEnumParameter;
				if (param == null)
				{
					return;
				}

				if (setupAssistant.MacVariables.Contains("SweepTimeAutoRule"))
				{
					switch ((SweepTimeRule) param.Value)
					{
						case SweepTimeRule.Normal:
							setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Normal;
							break;
						case SweepTimeRule.Accuracy:
							setupAssistant.MacVariables["SweepTimeAutoRule"].Value = PhysicsEnums.SweepTimeAutoRule.Accuracy;
							break;
					}
				}
			}
		}

		#endregion
	}
}
