/*
 * Specializes the multi-carrier occupied bandwidth measurement for LTE-Advanced, taking all
 * carrier data from LteAdvEntireCarrierInfo. When span is on auto, McObw.OnSetup asks NeedAutoSpan
 * and then DoAutoSpan for a center frequency and span. DoAutoSpan also counts the measured
 * carriers into _numberOfActiveCarriers, which the base publishes as ActiveCarriers and as a SCPI
 * result. SetMultiCarrierInfo passes the per-carrier list to the MAC. The state-factory, restart
 * and dependency overrides add LTE-Advanced parameters on top of what the base registers.
 */
using System.Collections.Generic;
using System.Diagnostics;
using BriroDor.MAC;
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;
using Keysight.NativeMemory.Arrays;
using BriroDor.Application;
using BriroDor.LteAdv;
using static BriroDor.MAC.ChannelPower;

namespace BriroDor.Measurements.OccupiedBW
{
    public class LteAdvObw : McObw
    {
		public LteAdvObw(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode) : base(parent, measConfig, measMode)
		{
		}

		protected override void CreateStateFactories(StateFactoryManager factoryManager)
		{
			base.CreateStateFactories(factoryManager);

			factoryManager.Add(new LteAdvSharedCarrierParamsStateFactory(this, false, false), true);

            // Registers the existing Center Frequency entry under a second key, so this depends on
            // the base call above having already created it. The Center Frequency value is then
            // excluded from save/recall.
            base.DataDictionary.Add("LteAdvRFBWCenterFrequency", base.DataDictionary["Center Frequency"]);
            (base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency") as ISetting).SaveRecallType = SaveRecallValueTypes.DoNotSaveRecall;

		}

		protected override void ModifyAbortAndRestartInstigators(List<string> abortAndRestartInstigators)
		{       
			base.ModifyAbortAndRestartInstigators(abortAndRestartInstigators);
            // Adds the mode-setup parameter names, so a change to any of them aborts and restarts
            // the measurement as well as the base instigators.
            LteAdvUtils.AddModeSetupParamRestartInstigators(abortAndRestartInstigators);
		}

		protected override bool NeedAutoSpan
		{
			get
			{
				// True as soon as one carrier has MeasureOn set; the loop stops at that carrier.
				// With zero carriers the result is false, and OnSetup then uses the adapter's
				// McRFBW span.
				bool autoSpan = false;
				for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; i++)
				{
					autoSpan |= LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn;
					if (autoSpan)
					{
						break;
					}
				}
				return autoSpan;
			}
		}

		protected override IDictionary<string, double> DoAutoSpan()
		{
			Dictionary<string, double> autoSpanInformation = new Dictionary<string, double>();
			// The count is rebuilt on every call, so it reflects only the current MeasureOn flags.
			_numberOfActiveCarriers = 0;

			int lowerIndex = LteAdvEntireCarrierInfo.LowerActiveCarrierIndex;
			int upperIndex = LteAdvEntireCarrierInfo.UpperActiveCarrierIndex;

			double lowerCenterFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerIndex].CarrierFrequency;
			double upperCenterFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperIndex].CarrierFrequency;
			for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; ++i)
			{
				if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn)
				{
					++_numberOfActiveCarriers;
				}
			}

			double startFreq = 0.0;
			double stopFreq = 0.0;
			double middleFreq = 0.0;
			if (lowerIndex == upperIndex)
			{
				// For a single active carrier the span is centred on it and extends Foffset_OBW on
				// each side. Example: carrier at 1000 MHz with Foffset_OBW 10 MHz gives 990 to
				// 1010 MHz, so center 1000 MHz and span 20 MHz.
				startFreq = lowerCenterFreq - LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerIndex].Foffset_OBW;
				stopFreq = upperCenterFreq + LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperIndex].Foffset_OBW;
			}
			else
			{
				// middleFreq is the full width from the lower carrier's spacing start to the upper
				// carrier's spacing stop, and half of it is added on each side. Example: 990 to
				// 1030 MHz gives a width of 40, limits 970 and 1050, center 1010 MHz and span 80
				// MHz.
				middleFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperIndex].ChSpacingStopFrequency - LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerIndex].ChSpacingStartFrequency;
				startFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[lowerIndex].ChSpacingStartFrequency - middleFreq / 2;
				stopFreq = LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[upperIndex].ChSpacingStopFrequency + middleFreq / 2;
			}
			// OnSetup reads these two exact keys back, so both must always be added.
			autoSpanInformation.Add("Center Frequency", (startFreq + stopFreq) / 2);
			autoSpanInformation.Add("Span", stopFreq - startFreq);
			return autoSpanInformation;
		}

		protected override int GetMaxPowerCarrier(IList<float> psdPerCarrier)
		{
			// Only carriers with MeasureOn are candidates, and the strict > keeps the first index
			// on ties. If no measured carrier is above -999, index 0 is returned.
			// LteAdvCarrierInfoList must have at least as many entries as psdPerCarrier.
			int maxPowerIndex = 0;
			float maxPower = -999f;

			for (int i = 0; i < psdPerCarrier.Count; i++)
			{
				if (LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn && psdPerCarrier[i] > maxPower)
				{
					maxPower = psdPerCarrier[i];
					maxPowerIndex = i;
				}
			}

			return maxPowerIndex;
		}

		protected override void SetChpMacParameter()
		{
			// The setup assistant runs before the sweep type and gain values are worked out from
			// the data dictionary.
			_setupAssistant.Run();

			AcquisitionTech swpTypeSelected;
			IBooleanParameter theParam = DataDictionary.SafeGet<IBooleanParameter>("GateState");
			// With gating on, FFT is used. Otherwise the sweep type rule chooses, based on the
			// channel-power span instead of the OBW span.
			if (theParam.Value)
			{		//if gated true
				swpTypeSelected = AcquisitionTech.FFT;
			}
			else
			{
				//DoGatedSwpRule
				swpTypeSelected = GPSA.Rules.SweepTypeRule.OptimalSweepType(LteAdvEntireCarrierInfo.ChpSpan,
					m_SweepTime.Value,
					m_ResBW.Value,
					m_IFFilterType.Value,
					m_DetectorType.Value,
					GPSA.SwpTypeAutoRule.NoImpulse, false);
			}

			double extGainValue = InputOutputUtility.GetExtGainValue(DataDictionary);

			IRelativeAmplitudeParameter refLevelOffsetDD = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");

			// Physics wants the ReferenceLevel to be scalloped by the amount in ReferenceLevelOffset.
			// The best way to think about ReferenceLevelOffset is that positive offsets improve dynamic 
			// range, but negative offsets work instead of external gain 
			// The reference levelOffset is included in the ExtGainValue in InputOutputUtility, 
			// so we have to subtract it out here

			if (refLevelOffsetDD != null)
			{
				// Example: 5 dB of external gain plus a 2 dB offset in the combined value leaves 3
				// dB after this subtraction.
				extGainValue -= refLevelOffsetDD.Value;
			}
			
            // The IQ acquisition exists only in some configurations. When it does, the diagnostic
            // source settings are copied onto its variables.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = m_DiagAcqParamGroup.SimulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = m_DiagAcqParamGroup.PhysicsSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = m_DiagAcqParamGroup.PhysicsSourceLocationType;
            }
		}

		protected override void SetMultiCarrierInfo()
		{
			// Every carrier is sent, including ones not being measured. Each carrier's MeasureOn
			// flag travels inside its entry, so the MAC gets the full list in carrier index order.
			m_MacMeas.Variables["NumberOfCarriers"].Value = LteAdvEntireCarrierInfo.NumberOfCarriers;

			IList<InfoPerCarrier> infoPerCarrierCollection = new List<InfoPerCarrier>(LteAdvEntireCarrierInfo.NumberOfCarriers);

			for (int i = 0; i < LteAdvEntireCarrierInfo.NumberOfCarriers; i++)
			{
				//Chp and Obw related physics items only valid for specific carrier, but for Obw, if user select specific carrier, don't think is useful
				InfoPerCarrier infoPerCarrier = new InfoPerCarrier(LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].MeasureOn, LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].CarrierFrequency, LteAdvEntireCarrierInfo.LteAdvCarrierInfoList[i].ChannelSpacing, 0);
				infoPerCarrierCollection.Add(infoPerCarrier);
			}
			m_MacMeas.Variables["InfoPerCarrierCollection"].Value = infoPerCarrierCollection;
		}
		//SCR454878 BGN
		public override void RadioStandard_ValueChanged(object sender, System.EventArgs e)
		{
			// The base handler runs first. The limit-bandwidth switch is then forced back to auto
			// on a live standard change.
			base.RadioStandard_ValueChanged(sender, e);
			//state recall, no need to disable because Auto/Manual is also recalled;
			if (!ParentApplication.IsStateRecalling)
				(DataDictionary.SafeGet("ObwLimitBWAutoMan") as IBooleanParameter).Value = true;
		}
		//SCR454878 END
		#region Mode Dependent Set Defaults
		protected override void SetModeDependentDefaultValue()
		{
			// LTE defaults are loaded first. The limit-bandwidth auto switch then gets true as
			// both its default and its current value.
			m_radioStdDefaultSettings = new RadioStandardOnObw();
			ModePresetValuesOnObw.SetLTEDefaultValues(DataDictionary);
			//SCR454878 BGN
			(DataDictionary.SafeGet("ObwLimitBWAutoMan") as IBooleanParameter).DefaultValue = true;
			(DataDictionary.SafeGet("ObwLimitBWAutoMan") as IBooleanParameter).Value = true;
			//SCR454878 END
		}
	    #endregion Mode Dependent Set Defaults

		#region Mode Switch DR

		protected override void AddRadioDeviceRestrictDepInfos()
		{
			base.AddRadioDeviceRestrictDepInfos();
			// Registers restriction dependencies for DemodLTELinkType with Downlink and Uplink as
			// the two values passed.
			RadioDeviceRestrictDepFactory.AddDeps(this, _dependencyResolver,
				"DemodLTELinkType", LteLinkType.Downlink, LteLinkType.Uplink);
		}

		protected override void SetRadioDevicePresetValue()
		{
			base.SetRadioDevicePresetValue();
			// After the base presets, DemodLTELinkType is preset using the same two link types
			// that AddRadioDeviceRestrictDepInfos registers.
			RadioDeviceRestrictDepFactory.SetPresetValue(this, "DemodLTELinkType",
				LteLinkType.Downlink, LteLinkType.Uplink);
		}

		#endregion Mode Switch DR
		protected override void AddDependencyInfos()
		{
			base.AddDependencyInfos();

			// The span, limit-bandwidth and span dependency infos also receive the measurement
			// itself, while the others work only on the data dictionary.
			_dependencyResolver.Add(new LteAdvObwSpanDepInfo(this, this.DataDictionary));
			_dependencyResolver.Add(new LteAdvObwActualSpanDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new LteAdvObwCurrentRefFreqMinMaxDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new ComponentCarrierFreqOffsetDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new NumberOfComponentCarriersDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new CarrierRefFrequencyDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new DemodLteBWDepInfo(this.DataDictionary));
			_dependencyResolver.Add(new LteAdvObwLimitBWModeDepInfo(this.DataDictionary));
            _dependencyResolver.Add(new LteAdvObwLimitBWDepInfo(this, this.DataDictionary));
            // The mode-setup parameter dependencies pair with the restart instigators added in
            // ModifyAbortAndRestartInstigators.
            LteAdvUtils.AddModeSetupParamRestartDepInfos(this.DataDictionary, _dependencyResolver);
		}
	}
}
