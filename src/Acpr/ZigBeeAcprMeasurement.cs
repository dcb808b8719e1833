/*
 * Sets up a ZigBee version of the AcprMeasurement it extends by driving the base class's carrier,
 * offset, limit and span parameters from two enum parameters held in the shared DataDictionary: a
 * radio standard and a preset. CreateDataObjects looks both parameters up. PrepareResources
 * attaches handlers to their ValueChanged events and applies the current preset at once, and
 * ReleaseResources detaches the handlers again, so the two calls must come in pairs. A radio
 * standard change picks a preset. A preset change or a preset event selects one of six profile
 * methods, which overwrite both the default and the current value of every parameter they touch
 * inside one deferred dependency resolution. Both handlers do nothing unless the measurement mode
 * is ZigBee.
 */
using BriroDor.Dsp;
using BriroDor.Measurements.VSA;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Xsa.Measurement.Core;
using System;
using System.Linq;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Holds references to the two enum parameters in its fields and reacts to their changes. Every
    /// parameter it writes (CarrierSpacingBS, OffsetAbsLimitMS, Span and the rest) comes from the
    /// base class. Each profile writes a BS array and its MS twin with identical numbers, so the
    /// two sets never differ after a profile is applied.
    /// </summary>
    public class ZigBeeAcprMeasurement : AcprMeasurement
    {
        /// <summary>
        /// Radio standard parameter, read from DataDictionary in CreateDataObjects. Its value is
        /// cast to DigitalDemodRadioStandard in RadioStandard_ValueChanged. Both handlers return
        /// early while this field is null, so without it neither handler changes anything.
        /// </summary>
        private IEnumParameter _radioStd;
        /// <summary>
        /// Preset parameter, whose value is cast to DigitalDemodMeasConfig to choose a profile. It
        /// is first assigned in CreateDataObjects and then reassigned by an indexer lookup in
        /// PrepareResources and again in ReleaseResources. The handler is therefore attached to and
        /// detached from whatever object the dictionary holds at those two moments.
        /// </summary>
        private IEnumParameter _presetTo;

        /// <summary>
        /// Passes everything to the base unchanged, and numberOfCarriers defaults to 12. The
        /// profile methods write carrier indices 0 to 11 whatever count is passed here, so the base
        /// carrier arrays must hold at least twelve entries.
        /// </summary>
        public ZigBeeAcprMeasurement(Application.IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12) :
            base(parent, measConfig, measMode, numberOfCarriers)
        {
        }

        #region State_Factory_Methods

        /// <summary>
        /// Runs the base first and only then reads entries from DataDictionary. The "Phase Noise
        /// Opt" lookup is cast with as and then used without a null check, so an entry that is
        /// missing or is not an IIntParameter throws NullReferenceException at the next line.
        /// </summary>
        protected override void CreateDataObjects(Application.StateFactoryManager factoryManager)
        {
            // Call parent CreateDataObjects()
            base.CreateDataObjects(factoryManager);

            // Default Phase noise opt to 3
            var po = DataDictionary["Phase Noise Opt"] as IIntParameter;
            // DefaultValue is written first and Value is then copied from it, so the parameter
            // starts at 3 and its default is also 3.
            po.DefaultValue = 3;
            po.Value = po.DefaultValue;

            // Radio Std enum parameter data obj
            _radioStd = DataDictionary.SafeGet<IEnumParameter>(SA.Names.RadioStandard);

            // Radio Std Preset To
            _presetTo = DataDictionary.SafeGet<IEnumParameter>(SA.Names.DigitalDemodPresetTo);
        }

        /// <summary>
        /// Registers trigger dependencies through TriggerDepFactory against the resolver and the
        /// data dictionary, with only the first of the four flags set to true.
        /// base.AddTriggerDependencyInfo is not called, so only the registration made here happens
        /// for this measurement.
        /// </summary>
        protected override void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, false, false);
        }

        /// <summary>
        /// Resources should be claimed from the framework here.
        /// </summary>
        public override void PrepareResources()
        {
            // Call parent PrepareResources()
            base.PrepareResources();

            // Observe changes to the Radio Std input and notify a change to the state machine
            if (_radioStd != null)
            {
                // If the lookup in CreateDataObjects gave no object, nothing is attached. The
                // preset handler also returns while _radioStd is null, so in that case neither
                // radio standard changes nor preset changes reach the profile methods.
                _radioStd.ValueChanged += RadioStandard_ValueChanged;
            }

            // Observe changes to the Radio Std Preset To input and notify a change to the state machine
            _presetTo = DataDictionary[SA.Names.DigitalDemodPresetTo] as IEnumParameter;
            // The field is looked up again with the indexer and as. An entry that is not an
            // IEnumParameter gives null, and then the whole block, including the initial profile
            // application, is skipped.
            if (_presetTo != null)
            {
                // The handler is attached before the manual call that follows. That call applies
                // the profile for the preset value already present when resources are prepared,
                // because no change event brings that value in. Calling PrepareResources twice
                // without ReleaseResources in between adds the handler a second time, and each
                // preset change would then apply its profile twice.
                _presetTo.ValueChanged += RadioStandardPresetTo_ValueChanged;

                // Manually set configs on startup
                RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mirrors PrepareResources: it calls the base first and then detaches both handlers, so
        /// later changes to the radio standard or preset no longer rewrite this measurement's
        /// parameters. If ValueChanged is an ordinary C# event, removing a handler that was never
        /// attached leaves the event as it was.
        /// </summary>
        public override void ReleaseResources()
        {
            // Call parent ReleaseResources()
            base.ReleaseResources();

            // Stop observing changes to the Radio Std input
            if (_radioStd != null)
            {
                _radioStd.ValueChanged -= RadioStandard_ValueChanged;
            }

            // The entry is read again before detaching. The -= operator removes the handler only
            // from the object it was added to, so detaching works as long as the dictionary still
            // holds the same parameter object it held when PrepareResources ran.
            _presetTo = DataDictionary[SA.Names.DigitalDemodPresetTo] as IEnumParameter;
            if (_presetTo != null)
            {
                _presetTo.ValueChanged -= RadioStandardPresetTo_ValueChanged;
            }
        }
        #endregion

        /// <summary>
        /// After the base preset, this derives the preset from the radio standard and then applies
        /// the matching profile. The order matters because the first call may rewrite _presetTo and
        /// the second call reads that new value. The second call also applies a profile when the
        /// first left the preset unchanged, for example when the radio standard matched neither
        /// case in its switch.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            RadioStandard_ValueChanged(this, EventArgs.Empty);
            RadioStandardPresetTo_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Radio Std data object value changed event handler.
        /// </summary>
        private void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Outside ZigBee mode a radio standard change leaves the preset untouched, even though
            // the handler stays attached.
            if (MeasurementMode != MeasMode.ZigBee) return;
            // The value is read from _radioStd and written to _presetTo, so both fields are
            // required.
            if (_radioStd == null || _presetTo == null) return;
            // Only two radio standard values are mapped, and any other value falls through the
            // switch without changing _presetTo. If assigning _presetTo.Value raises its
            // ValueChanged event, the preset handler runs next and writes the matching profile.
            switch ((DigitalDemodRadioStandard)_radioStd.Value)
            {
                // Example: radio standard ZigBee_OQPSK_BandF_New sets preset Zigbee24_New. The
                // preset handler maps that preset to SetMeasParametersForProfile1, which gives a
                // 5e6 carrier spacing and a 1.5e7 span.
                case DigitalDemodRadioStandard.ZigBee_OQPSK_BandF_New:
                    _presetTo.Value = DigitalDemodMeasConfig.Zigbee24_New;
                    break;
                // The legacy standard sets Zigbee24_ISMBand_Lgcy, which the preset handler sends
                // to SetMeasParametersForProfile4, giving a 300e3 spacing and a 1.0e6 span.
                case DigitalDemodRadioStandard.ZigBee_OQPSK_Band_Legacy:
                    _presetTo.Value = DigitalDemodMeasConfig.Zigbee24_ISMBand_Lgcy;
                    break;
            }
        }

        /// <summary>
        /// Radio Standard Preset To data object value changed event handler.
        /// </summary>
        private void RadioStandardPresetTo_ValueChanged(object sender, EventArgs e)
        {
            // Uses the same ZigBee-only guard as the radio standard handler. In other modes a
            // preset change, the manual call from PrepareResources and the call from OnPresetted
            // all write no parameters.
            if (MeasurementMode != MeasMode.ZigBee) return;

            // _radioStd is not read in the rest of this method, but if it is null the method still
            // returns here and no profile is applied.
            if (_radioStd == null || _presetTo == null) return;

            // Records whether resolution was active before this call. If a caller has already
            // deferred it, this handler neither defers nor resolves and leaves the single Resolve
            // to that caller. Otherwise it defers here, so the writes in a profile method are
            // resolved together at the end. The carrier loop alone makes 12 × 12 = 144
            // assignments.
            bool wasResolved = !_dependencyResolver.IsDeferResolve;
            if (wasResolved)
                _dependencyResolver.DeferResolve();

            // Six preset values each select exactly one profile. Any other value writes nothing,
            // but a deferral started above is still ended by the Resolve after the switch.
            switch ((DigitalDemodMeasConfig)_presetTo.Value)
            {
                case DigitalDemodMeasConfig.Zigbee24_New:
                    SetMeasParametersForProfile1();
                    break;
                // Zigbee868_New selects profile 2, with 2e6 spacing, 1.2e6 noise bandwidth and a
                // 6.0e6 span.
                case DigitalDemodMeasConfig.Zigbee868_New:
                    SetMeasParametersForProfile2();
                    break;
                // Zigbee915_New selects profile 3, with 800e3 spacing, 600e3 noise bandwidth and a
                // 2.4e6 span.
                case DigitalDemodMeasConfig.Zigbee915_New:
                    SetMeasParametersForProfile3();
                    break;
                case DigitalDemodMeasConfig.Zigbee24_ISMBand_Lgcy:
                    SetMeasParametersForProfile4();
                    break;
                // Zigbee868_Lgcy selects profile 5, which writes the same numbers as profile 4, so
                // moving between these two legacy presets leaves every written parameter as it
                // was.
                case DigitalDemodMeasConfig.Zigbee868_Lgcy:
                    SetMeasParametersForProfile5();
                    break;
                // Zigbee915_Lgcy selects profile 6, with 400e3 spacing and noise bandwidth and a
                // 1.2e6 span.
                case DigitalDemodMeasConfig.Zigbee915_Lgcy:
                    SetMeasParametersForProfile6();
                    break;
            }
            // Resolves only when this call started the deferral, so a call made while an outer
            // deferral is open never resolves before the outer caller has finished its own writes.
            if (wasResolved)
                _dependencyResolver.Resolve();
        }

        /// <summary>
        /// Radio Standard: Profile 1 === BandF_New: 2.4GHz
        /// </summary>
        private void SetMeasParametersForProfile1()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Carrier slots 0 to 11 all get the same values in both sets: spacing 5e6 and
                // noise bandwidth 2e6, a ratio of 0.4. Writing DefaultValue as well as Value makes
                // the profile's numbers the parameters' defaults too, so each profile fully
                // replaces what an earlier one wrote to these entries.
                CarrierSpacingBS[i].DefaultValue = 5e6;
                CarrierSpacingBS[i].Value = 5e6;
                CarrierSpacingMS[i].DefaultValue = 5e6;
                CarrierSpacingMS[i].Value = 5e6;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 2e6;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 2e6;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 2e6;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 2e6;
                // CarrierMethod.IBW is set for every carrier in all six profiles, so the carrier
                // method never separates one profile from another.
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
            // Only offset 0 is switched on, and offsets 1 to 5 are switched off. The offset arrays
            // therefore need at least six entries each.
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
            // The MS enable states follow the BS pattern exactly, with offset 0 on and offsets 1
            // to 5 off.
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
            // Offset 0 sits at 5e6, the same as the carrier spacing. The frequencies and
            // integration bandwidths of offsets 1 to 5 are not written in any profile, so they
            // keep whatever value was there before.
            OffsetFrequencyBS[0].DefaultValue = 5e6;
            OffsetFrequencyBS[0].Value = 5e6;
            OffsetFrequencyMS[0].DefaultValue = 5e6;
            OffsetFrequencyMS[0].Value = 5e6;
            // Offset 0 integrates over 2e6, the same width as the carrier noise bandwidth. Centred
            // on 5e6, that band runs from 5e6 − 1e6 = 4e6 to 5e6 + 1e6 = 6e6.
            OffsetIntegrationBandWidthBS[0].DefaultValue = 2e6;
            OffsetIntegrationBandWidthBS[0].Value = 2e6;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 2e6;
            OffsetIntegrationBandWidthMS[0].Value = 2e6;
            // The offset definition type is Absolute for both sets, and all six profiles write
            // this same choice.
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            // All six absolute limits in each set are 50.0, including those of disabled offsets.
            // An offset that is enabled later therefore finds the value this profile wrote, not
            // one left from elsewhere.
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            // The carrier-relative limits are also 50.0 for all six offsets in both sets. These
            // limits repeat in every profile, so profiles differ only in spacing, noise bandwidth,
            // offset 0 frequency, integration bandwidth and span.
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
            // The fail condition is Relative for all twelve entries, six per set, and it is
            // identical in every profile.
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

            // Span is 1.5e7, three times the 5e6 carrier spacing. Half of it, 7.5e6, goes 1.5e6
            // beyond the 6e6 upper edge of offset 0 worked out above. The span is written last,
            // after all carrier and offset values.
            Span.DefaultValue = 1.5e7;
            Span.Value = 1.5e7;
        }

        /// <summary>
        /// Radio Standard: Profile 2 === Profile868_New: 868MHz
        /// </summary>
        private void SetMeasParametersForProfile2()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Same loop as profile 1, but with spacing 2e6 and noise bandwidth 1.2e6 for all
                // twelve carriers, a ratio of 0.6.
                CarrierSpacingBS[i].DefaultValue = 2e6;
                CarrierSpacingBS[i].Value = 2e6;
                CarrierSpacingMS[i].DefaultValue = 2e6;
                CarrierSpacingMS[i].Value = 2e6;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 1.2e6;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 1.2e6;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 1.2e6;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 1.2e6;
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
            // The enable pattern is unchanged from profile 1, with only offset 0 on in both sets.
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
            // Offset 0 again equals the carrier spacing, here 2e6.
            OffsetFrequencyBS[0].DefaultValue = 2e6;
            OffsetFrequencyBS[0].Value = 2e6;
            OffsetFrequencyMS[0].DefaultValue = 2e6;
            OffsetFrequencyMS[0].Value = 2e6;
            // The 1.2e6 integration bandwidth matches the carrier noise bandwidth. Centred on 2e6,
            // it runs from 1.4e6 to 2.6e6.
            OffsetIntegrationBandWidthBS[0].DefaultValue = 1.2e6;
            OffsetIntegrationBandWidthBS[0].Value = 1.2e6;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 1.2e6;
            OffsetIntegrationBandWidthMS[0].Value = 1.2e6;
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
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

            // Span 6.0e6 is 3 × 2e6. Half of it, 3e6, goes 4e5 beyond the 2.6e6 edge of offset 0.
            Span.DefaultValue = 6.0e6;
            Span.Value = 6.0e6;
        }

        /// <summary>
        /// Radio Standard: Profile 3 === Profile915_New: 915MHz
        /// </summary>
        private void SetMeasParametersForProfile3()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Carrier spacing drops to 800e3 with a 600e3 noise bandwidth. That ratio of 0.75
                // compares with 0.4 in profile 1 and 0.6 in profile 2.
                CarrierSpacingBS[i].DefaultValue = 800e3;
                CarrierSpacingBS[i].Value = 800e3;
                CarrierSpacingMS[i].DefaultValue = 800e3;
                CarrierSpacingMS[i].Value = 800e3;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 600e3;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 600e3;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 600e3;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 600e3;
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
            // Offset 0 stays the only enabled offset, as in every profile.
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
            // Offset 0 at 800e3 follows the rule seen in every profile that offset 0 equals the
            // carrier spacing.
            OffsetFrequencyBS[0].DefaultValue = 800e3;
            OffsetFrequencyBS[0].Value = 800e3;
            OffsetFrequencyMS[0].DefaultValue = 800e3;
            OffsetFrequencyMS[0].Value = 800e3;
            // The 600e3 integration bandwidth, centred on 800e3, covers 500e3 to 1.1e6.
            OffsetIntegrationBandWidthBS[0].DefaultValue = 600e3;
            OffsetIntegrationBandWidthBS[0].Value = 600e3;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 600e3;
            OffsetIntegrationBandWidthMS[0].Value = 600e3;
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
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

            // Span 2.4e6 = 3 × 800e3. Half of it, 1.2e6, goes 1e5 beyond the 1.1e6 edge of offset
            // 0.
            Span.DefaultValue = 2.4e6;
            Span.Value = 2.4e6;
        }

        /// <summary>
        /// Radio Standard: Profile 4 === BandF_Legacy: 2.4GHz
        /// </summary>
        private void SetMeasParametersForProfile4()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Spacing and noise bandwidth are both 300e3, a ratio of 1. Profiles 5 and 6 keep
                // that ratio too.
                CarrierSpacingBS[i].DefaultValue = 300e3;
                CarrierSpacingBS[i].Value = 300e3;
                CarrierSpacingMS[i].DefaultValue = 300e3;
                CarrierSpacingMS[i].Value = 300e3;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 300e3;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 300e3;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 300e3;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 300e3;
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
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
            // Offset 0 at 300e3 equals the spacing, as in the other profiles.
            OffsetFrequencyBS[0].DefaultValue = 300e3;
            OffsetFrequencyBS[0].Value = 300e3;
            OffsetFrequencyMS[0].DefaultValue = 300e3;
            OffsetFrequencyMS[0].Value = 300e3;
            // The 300e3 integration bandwidth, centred on 300e3, covers 150e3 to 450e3.
            OffsetIntegrationBandWidthBS[0].DefaultValue = 300e3;
            OffsetIntegrationBandWidthBS[0].Value = 300e3;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 300e3;
            OffsetIntegrationBandWidthMS[0].Value = 300e3;
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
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

            // Span 1.0e6 is not three times the spacing, which would be 9e5. Half of it, 5e5,
            // still goes 5e4 beyond the 4.5e5 edge of offset 0.
            Span.DefaultValue = 1.0e6;
            Span.Value = 1.0e6;
        }

        /// <summary>
        /// Radio Standard: Profile 5 === Profile868_Legacy: 868MHz
        /// </summary>
        private void SetMeasParametersForProfile5()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Profile 5 writes exactly the numbers of profile 4, span included. The two
                // methods hold separate copies, so editing one leaves the other as it is.
                CarrierSpacingBS[i].DefaultValue = 300e3;
                CarrierSpacingBS[i].Value = 300e3;
                CarrierSpacingMS[i].DefaultValue = 300e3;
                CarrierSpacingMS[i].Value = 300e3;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 300e3;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 300e3;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 300e3;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 300e3;
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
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
            // Offset 0 at 300e3 with a 300e3 band again covers 150e3 to 450e3 when centred, the
            // same as in profile 4.
            OffsetFrequencyBS[0].DefaultValue = 300e3;
            OffsetFrequencyBS[0].Value = 300e3;
            OffsetFrequencyMS[0].DefaultValue = 300e3;
            OffsetFrequencyMS[0].Value = 300e3;
            OffsetIntegrationBandWidthBS[0].DefaultValue = 300e3;
            OffsetIntegrationBandWidthBS[0].Value = 300e3;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 300e3;
            OffsetIntegrationBandWidthMS[0].Value = 300e3;
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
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

            // The 1.0e6 span matches profile 4, leaving the same 5e4 beyond the offset 0 edge.
            Span.DefaultValue = 1.0e6;
            Span.Value = 1.0e6;
        }

        /// <summary>
        /// Radio Standard: Profile 6 === Profile915_Legacy: 915MHz
        /// </summary>
        private void SetMeasParametersForProfile6()
        {
            // Defaults
            for (var i = 0; i < 12; i++)
            {
                // Spacing and noise bandwidth are both 400e3, a ratio of 1, as in profiles 4 and
                // 5.
                CarrierSpacingBS[i].DefaultValue = 400e3;
                CarrierSpacingBS[i].Value = 400e3;
                CarrierSpacingMS[i].DefaultValue = 400e3;
                CarrierSpacingMS[i].Value = 400e3;
                CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 400e3;
                CarrierMeasurementNoiseBandwidthBS[i].Value = 400e3;
                CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 400e3;
                CarrierMeasurementNoiseBandwidthMS[i].Value = 400e3;
                CarrierMethodSelectionBS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionBS[i].Value = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].DefaultValue = CarrierMethod.IBW;
                CarrierMethodSelectionMS[i].Value = CarrierMethod.IBW;
            }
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
            // Offset 0 at 400e3 with a 400e3 integration bandwidth covers 200e3 to 600e3 when
            // centred.
            OffsetFrequencyBS[0].DefaultValue = 400e3;
            OffsetFrequencyBS[0].Value = 400e3;
            OffsetFrequencyMS[0].DefaultValue = 400e3;
            OffsetFrequencyMS[0].Value = 400e3;
            OffsetIntegrationBandWidthBS[0].DefaultValue = 400e3;
            OffsetIntegrationBandWidthBS[0].Value = 400e3;
            OffsetIntegrationBandWidthMS[0].DefaultValue = 400e3;
            OffsetIntegrationBandWidthMS[0].Value = 400e3;
            OffsetFreqDefineBS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineBS.Value = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.DefaultValue = OffsetFreqDefineType.Absolute;
            OffsetFreqDefineMS.Value = OffsetFreqDefineType.Absolute;
            OffsetAbsLimitBS[0].DefaultValue = 50.0;
            OffsetAbsLimitBS[0].Value = 50.0;
            OffsetAbsLimitBS[1].DefaultValue = 50.0;
            OffsetAbsLimitBS[1].Value = 50.0;
            OffsetAbsLimitBS[2].DefaultValue = 50.0;
            OffsetAbsLimitBS[2].Value = 50.0;
            OffsetAbsLimitBS[3].DefaultValue = 50.0;
            OffsetAbsLimitBS[3].Value = 50.0;
            OffsetAbsLimitBS[4].DefaultValue = 50.0;
            OffsetAbsLimitBS[4].Value = 50.0;
            OffsetAbsLimitBS[5].DefaultValue = 50.0;
            OffsetAbsLimitBS[5].Value = 50.0;
            OffsetAbsLimitMS[0].DefaultValue = 50.0;
            OffsetAbsLimitMS[0].Value = 50.0;
            OffsetAbsLimitMS[1].DefaultValue = 50.0;
            OffsetAbsLimitMS[1].Value = 50.0;
            OffsetAbsLimitMS[2].DefaultValue = 50.0;
            OffsetAbsLimitMS[2].Value = 50.0;
            OffsetAbsLimitMS[3].DefaultValue = 50.0;
            OffsetAbsLimitMS[3].Value = 50.0;
            OffsetAbsLimitMS[4].DefaultValue = 50.0;
            OffsetAbsLimitMS[4].Value = 50.0;
            OffsetAbsLimitMS[5].DefaultValue = 50.0;
            OffsetAbsLimitMS[5].Value = 50.0;
            CarRelativeLimitBS[0].DefaultValue = 50.0;
            CarRelativeLimitBS[0].Value = 50.0;
            CarRelativeLimitBS[1].DefaultValue = 50.0;
            CarRelativeLimitBS[1].Value = 50.0;
            CarRelativeLimitBS[2].DefaultValue = 50.0;
            CarRelativeLimitBS[2].Value = 50.0;
            CarRelativeLimitBS[3].DefaultValue = 50.0;
            CarRelativeLimitBS[3].Value = 50.0;
            CarRelativeLimitBS[4].DefaultValue = 50.0;
            CarRelativeLimitBS[4].Value = 50.0;
            CarRelativeLimitBS[5].DefaultValue = 50.0;
            CarRelativeLimitBS[5].Value = 50.0;
            CarRelativeLimitMS[0].DefaultValue = 50.0;
            CarRelativeLimitMS[0].Value = 50.0;
            CarRelativeLimitMS[1].DefaultValue = 50.0;
            CarRelativeLimitMS[1].Value = 50.0;
            CarRelativeLimitMS[2].DefaultValue = 50.0;
            CarRelativeLimitMS[2].Value = 50.0;
            CarRelativeLimitMS[3].DefaultValue = 50.0;
            CarRelativeLimitMS[3].Value = 50.0;
            CarRelativeLimitMS[4].DefaultValue = 50.0;
            CarRelativeLimitMS[4].Value = 50.0;
            CarRelativeLimitMS[5].DefaultValue = 50.0;
            CarRelativeLimitMS[5].Value = 50.0;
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

            // Span 1.2e6 = 3 × 400e3. Half of it, 6e5, reaches exactly the 6e5 edge of offset 0,
            // whereas profiles 1 to 5 go 1.5e6, 4e5, 1e5, 5e4 and 5e4 beyond that edge.
            Span.DefaultValue = 1.2e6;
            Span.Value = 1.2e6;
        }
    }
}
