/*
 * Specializes the ACPR measurement for the Vma measurement mode. After the base class builds its
 * data objects, it resets the "Phase Noise Opt" parameter to 3 and looks up the radio standard
 * parameter. While resources are prepared, a handler on that parameter's ValueChanged event runs
 * once when it is subscribed, again after every preset, and on each change. The handler triggers a
 * dependency resolve only in Vma mode. Trigger dependencies are registered with video triggering
 * on, and with the holdoff type and the Ext3 and Ext4 inputs off. A private routine writes a full
 * set of carrier, offset, limit and span values as both defaults and current values.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements;
using Xsa.Measurement.Core;

namespace BriroDor.Measurements.Acpr
{
	/// <summary>
	/// This is a derived class of AcprMeasurement class for VMA
	/// </summary>
	public class VmaAcprMeas : AcprMeasurement
	{
		/// <summary>
		/// Radio standard parameter, looked up in CreateDataObjects; PrepareResources,
		/// ReleaseResources and the handler each check it for null before using it.
		/// </summary>
		private IEnumParameter _radioStd;

		/// <summary>
		/// Create a Vma ACPR Measurement object.
		/// </summary>
		/// <param name="parent">The parent application.</param>
		/// <param name="measConfig">Configuration file of acpr measurement.</param>
		/// <param name="measMode">Mode of measurement.</param>
		/// <param name="numberOfCarriers">Number of carriers.</param>
		public VmaAcprMeas(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12)
			: base(parent, measConfig, measMode, numberOfCarriers)
		{
		}

		/// <summary>
		/// Create all data objects for this measurement, and register them with the data dictionary.
		/// Note: Does not create resources that depend on "external" objects, like numeric views;
		/// CreateResources() does that. Includes calls to CreateSpecializedDataObjects(),
		/// CreateDataCap3Methods(), CreateTraceDataObjects(), and CreateGraphicalComponents(),
		/// </summary>
		/// <param name="factoryManager">A object to help create the data objects.</param>
		protected override void CreateDataObjects(StateFactoryManager factoryManager)
		{
			// Runs before the lookups below, which read entries from DataDictionary.
			base.CreateDataObjects(factoryManager);

			// The entry must exist and be an IIntParameter; otherwise the as cast yields null and
			// the next line throws a NullReferenceException.
			var phaseNoiseOpt = DataDictionary["Phase Noise Opt"] as IIntParameter;
			phaseNoiseOpt.DefaultValue = 3;
			// Copying from DefaultValue makes the current setting start equal to the new default
			// of 3 instead of keeping a previous value.
			phaseNoiseOpt.Value = phaseNoiseOpt.DefaultValue;

			// Kept for event wiring; the null checks in the other methods cover the case where no
			// parameter is found here.
			_radioStd = DataDictionary.SafeGet<IEnumParameter>(Names.RadioStandard);
		}

		/// <summary>
		/// Add trigger dependency info.
		/// </summary>
		protected override void AddTriggerDependencyInfo()
		{
			// Adds video trigger to the dependency set, marks trigger holdoff type as unsupported,
			// and leaves out the Ext3 and Ext4 trigger inputs for this measurement.
			TriggerDepFactory.AddDeps(this.DependencyResolver, this.DataDictionary, useVideoTrig: true, supportTriggerHoldoffType: false, useExt3: false, useExt4: false);
		}

		/// <summary>
		/// Prepare resources, including subscribe to hardware events.
		/// </summary>
		public override void PrepareResources()
		{
			// Base preparation runs before the subscription below, so the immediate handler call
			// sees prepared resources.
			base.PrepareResources();

			if (_radioStd != null)
			{
				_radioStd.ValueChanged += new System.EventHandler(RadioStandard_ValueChanged);
				// Calling the handler once right after subscribing brings dependent settings in
				// line with the radio standard value already present, without waiting for the next
				// ValueChanged event.
				RadioStandard_ValueChanged(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Release resources, including unsubscribe to hardware events.
		/// </summary>
		public override void ReleaseResources()
		{
			base.ReleaseResources();
			if (_radioStd != null)
			{
				// A newly built delegate removes the earlier one because .NET delegate equality
				// compares target and method, so this detaches the handler added in
				// PrepareResources.
				_radioStd.ValueChanged -= new System.EventHandler(RadioStandard_ValueChanged);
			}
		}

		/// <summary>
		/// Handle Preset event.
		/// </summary>
		/// <param name="sender">The sender object.</param>
		/// <param name="e">Event args.</param>
		protected override void OnPresetted(object sender, System.EventArgs e)
		{
			base.OnPresetted(sender, e);
			// Re-runs the handler after the base preset so dependencies are resolved against the
			// preset values.
			RadioStandard_ValueChanged(this, System.EventArgs.Empty);
		}

		/// <summary>
		/// The event handler for RadioStandard value changed.
		/// </summary>
		/// <param name="sender">This class</param>
		/// <param name="e">Event args.</param>
		private void RadioStandard_ValueChanged(object sender, System.EventArgs e)
		{
			// For any MeasurementMode other than Vma the handler returns at once, even while it is
			// subscribed.
			if (MeasurementMode != MeasMode.Vma)
				return;

			if (null == _radioStd)
				return;

			bool immRespond;
			// If no deferral is active, this call opens one and resolves right away; if a deferral
			// is already active, the handler does nothing further and leaves resolution to that
			// pending deferral.
			if (_dependencyResolver.IsDeferResolve == false)
			{
				_dependencyResolver.DeferResolve();
				immRespond = true;
			}
			else
			{
				immRespond = false;
			}

			if (immRespond)
			{
				// Paired with the DeferResolve call on the same branch, so a resolve happens only
				// when this handler opened the deferral itself.
				_dependencyResolver.Resolve();
			}
		}

		/// <summary>
		/// Set measurement parameters for none profile case.
		/// </summary>
		private void SetMeasParametersForNoneProfile()
		{
			// The loop bound is fixed at 12, the constructor's default carrier count, so the
			// carrier arrays must hold at least 12 entries or indexing throws. Each setting is
			// written to DefaultValue and Value so that a later return to defaults gives these
			// same values.
			for (int i = 0; i < 12; i++)
			{
				// Every carrier in both the BS and MS sets is spaced 5e6 apart, with a 2e6 noise
				// bandwidth, and is measured by the IBW method.
				CarrierSpacingBS[i].DefaultValue = 5e6;
				CarrierSpacingBS[i].Value = 5e6;
				CarrierSpacingMS[i].DefaultValue = 5e6;
				CarrierSpacingMS[i].Value = 5e6;

				CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 2e6;
				CarrierMeasurementNoiseBandwidthBS[i].Value = 2e6;
				CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 2e6;
				CarrierMeasurementNoiseBandwidthMS[i].Value = 2e6;

				CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
				CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;

				CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
				CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
			}

			// Of the six offsets per set, only offset 0 is switched on. Offsets 1 to 5 are
			// switched off but still get limits and fail conditions below.
			OffsetFrequencyStateBS[0].DefaultValue = true;
			OffsetFrequencyStateBS[0].Value = true;

			OffsetFrequencyStateBS[1].DefaultValue = false;
			OffsetFrequencyStateBS[1].Value = false;

			OffsetFrequencyStateBS[2].DefaultValue = false;
			OffsetFrequencyStateBS[2].Value = false;

			OffsetFrequencyStateBS[3].DefaultValue = false;
			OffsetFrequencyStateBS[3].Value = false;

			OffsetFrequencyStateBS[4].DefaultValue = false;
			OffsetFrequencyStateBS[4].Value = false;

			OffsetFrequencyStateBS[5].DefaultValue = false;
			OffsetFrequencyStateBS[5].Value = false;

			OffsetFrequencyStateMS[0].DefaultValue = true;
			OffsetFrequencyStateMS[0].Value = true;

			OffsetFrequencyStateMS[1].DefaultValue = false;
			OffsetFrequencyStateMS[1].Value = false;

			OffsetFrequencyStateMS[2].DefaultValue = false;
			OffsetFrequencyStateMS[2].Value = false;

			OffsetFrequencyStateMS[3].DefaultValue = false;
			OffsetFrequencyStateMS[3].Value = false;

			OffsetFrequencyStateMS[4].DefaultValue = false;
			OffsetFrequencyStateMS[4].Value = false;

			OffsetFrequencyStateMS[5].DefaultValue = false;
			OffsetFrequencyStateMS[5].Value = false;

			// Only offset 0 gets a frequency and an integration bandwidth. It sits 5e6 away, equal
			// to the carrier spacing, and uses the same 2e6 width as the carrier noise bandwidth.
			OffsetFrequencyBS[0].DefaultValue = 5e6;
			OffsetFrequencyBS[0].Value = 5e6;

			OffsetFrequencyMS[0].DefaultValue = 5e6;
			OffsetFrequencyMS[0].Value = 5e6;

			OffsetIntegrationBandWidthBS[0].DefaultValue = 2e6;
			OffsetIntegrationBandWidthBS[0].Value = 2e6;
			OffsetIntegrationBandWidthMS[0].DefaultValue = 2e6;
			OffsetIntegrationBandWidthMS[0].Value = 2e6;

			OffsetFreqDefineBS.DefaultValue = Types.OffsetFreqDefineType.CarrierBandModulationSpectrumBandwidth;
			OffsetFreqDefineBS.Value = Types.OffsetFreqDefineType.CarrierBandModulationSpectrumBandwidth;
			OffsetFreqDefineMS.DefaultValue = Types.OffsetFreqDefineType.CarrierBandModulationSpectrumBandwidth;
			OffsetFreqDefineMS.Value = Types.OffsetFreqDefineType.CarrierBandModulationSpectrumBandwidth;

			// The absolute limits are 50 for all six offsets in both sets, including the offsets
			// switched off above.
			OffsetAbsLimitBS[0].DefaultValue = 50;
			OffsetAbsLimitBS[0].Value = 50;
			OffsetAbsLimitBS[1].DefaultValue = 50;
			OffsetAbsLimitBS[1].Value = 50;
			OffsetAbsLimitBS[2].DefaultValue = 50;
			OffsetAbsLimitBS[2].Value = 50;
			OffsetAbsLimitBS[3].DefaultValue = 50;
			OffsetAbsLimitBS[3].Value = 50;
			OffsetAbsLimitBS[4].DefaultValue = 50;
			OffsetAbsLimitBS[4].Value = 50;
			OffsetAbsLimitBS[5].DefaultValue = 50;
			OffsetAbsLimitBS[5].Value = 50;

			OffsetAbsLimitMS[0].DefaultValue = 50;
			OffsetAbsLimitMS[0].Value = 50;
			OffsetAbsLimitMS[1].DefaultValue = 50;
			OffsetAbsLimitMS[1].Value = 50;
			OffsetAbsLimitMS[2].DefaultValue = 50;
			OffsetAbsLimitMS[2].Value = 50;
			OffsetAbsLimitMS[3].DefaultValue = 50;
			OffsetAbsLimitMS[3].Value = 50;
			OffsetAbsLimitMS[4].DefaultValue = 50;
			OffsetAbsLimitMS[4].Value = 50;
			OffsetAbsLimitMS[5].DefaultValue = 50;
			OffsetAbsLimitMS[5].Value = 50;

			// The relative limits are also 50 for every offset. These are the limits named by the
			// Relative fail condition that follows.
			CarRelativeLimitBS[0].DefaultValue = 50;
			CarRelativeLimitBS[0].Value = 50;
			CarRelativeLimitBS[1].DefaultValue = 50;
			CarRelativeLimitBS[1].Value = 50;
			CarRelativeLimitBS[2].DefaultValue = 50;
			CarRelativeLimitBS[2].Value = 50;
			CarRelativeLimitBS[3].DefaultValue = 50;
			CarRelativeLimitBS[3].Value = 50;
			CarRelativeLimitBS[4].DefaultValue = 50;
			CarRelativeLimitBS[4].Value = 50;
			CarRelativeLimitBS[5].DefaultValue = 50;
			CarRelativeLimitBS[5].Value = 50;

			CarRelativeLimitMS[0].DefaultValue = 50;
			CarRelativeLimitMS[0].Value = 50;
			CarRelativeLimitMS[1].DefaultValue = 50;
			CarRelativeLimitMS[1].Value = 50;
			CarRelativeLimitMS[2].DefaultValue = 50;
			CarRelativeLimitMS[2].Value = 50;
			CarRelativeLimitMS[3].DefaultValue = 50;
			CarRelativeLimitMS[3].Value = 50;
			CarRelativeLimitMS[4].DefaultValue = 50;
			CarRelativeLimitMS[4].Value = 50;
			CarRelativeLimitMS[5].DefaultValue = 50;
			CarRelativeLimitMS[5].Value = 50;

			// Every offset in both sets uses the Relative fail condition, so the CarRelativeLimit
			// values of 50 above apply.
			OffsetFailConditionBS[0].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[0].Value = FailCondition.Relative;
			OffsetFailConditionBS[1].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[1].Value = FailCondition.Relative;
			OffsetFailConditionBS[2].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[2].Value = FailCondition.Relative;
			OffsetFailConditionBS[3].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[3].Value = FailCondition.Relative;
			OffsetFailConditionBS[4].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[4].Value = FailCondition.Relative;
			OffsetFailConditionBS[5].DefaultValue = FailCondition.Relative;
			OffsetFailConditionBS[5].Value = FailCondition.Relative;

			OffsetFailConditionMS[0].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[0].Value = FailCondition.Relative;
			OffsetFailConditionMS[1].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[1].Value = FailCondition.Relative;
			OffsetFailConditionMS[2].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[2].Value = FailCondition.Relative;
			OffsetFailConditionMS[3].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[3].Value = FailCondition.Relative;
			OffsetFailConditionMS[4].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[4].Value = FailCondition.Relative;
			OffsetFailConditionMS[5].DefaultValue = FailCondition.Relative;
			OffsetFailConditionMS[5].Value = FailCondition.Relative;

			// A span of 1.5e7 is three times the 5e6 carrier and offset spacing. It is written
			// last, after all carrier and offset values are in place.
			Span.DefaultValue = 1.5e7;
			Span.Value = 1.5e7;
		}
	}
}
