/*
 * Specializes AcprMeasurement for digital cable TV. The constructor registers a channel-plan
 * serializer, CreateDataObjects pins "Phase Noise Opt" to 3, and AddDependencyInfos adds more
 * dependency rules. Initialize hooks the "Radio Std" and "Demod Type" parameters. A change to
 * either calls SetMeasurementDefault_DigtialCableTV inside a DeferResolve/Resolve bracket, then
 * AbortAndRestart. That method rewrites carrier, offset, limit and span parameters from a table
 * chosen by radio standard and, for J83B, by demod type. OnPresetted replays both handlers after
 * the base preset, and nearly every write sets DefaultValue and then Value to the same number.
 */
using System;

using BriroDor.Dsp;
using BriroDor.Graph;


using Keysight.SA.Data;

using Common.DR;
using BriroDor.Types;

namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Declares three fields of its own: the serializer and the two cached enum parameters whose
    /// changes drive the default tables. The class is not partial, so every other member it writes
    /// is inherited. That covers the carrier and offset arrays, m_limitTest, Span and
    /// m_referenceCarrierFrequencyArray.
    /// </summary>
    public class DigitalCATVAcpr : AcprMeasurement
    {
        /// <summary>
        /// Built in the constructor from DataDictionary and the application's ScpiName, then added
        /// to DataSerializers under MeasChanPlanData, so this field and that entry refer to one
        /// object.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;

        /// <summary>
        /// The 12 passed to the base matches the twelve iterations of every carrier loop in
        /// SetMeasurementDefault_DigtialCableTV, which indexes the carrier arrays from 0 to 11;
        /// changing one count without the other leaves them out of step. The base constructor runs
        /// before this body, so DataDictionary and ParentApplication are read only after the base
        /// has finished its own setup.
        /// </summary>
        public DigitalCATVAcpr(BriroDor.Application.IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(parent,
                    measConfig,
                    measMode,
                    12)
        {
            // Channel Plan
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Puts the channel-plan serializer in the same DataSerializers collection as any
            // serializers already registered, keyed by DataContainerType.MeasChanPlanData, so
            // channel-plan data goes through the same collection as the rest of the measurement's
            // state.
            DataSerializers.Add(Serialize.DataContainerType.MeasChanPlanData, m_ChanPlanSerializer);
        }

        /// <summary>
        /// Extends the base object creation. After the base call it overrides one integer
        /// parameter's default and current value. It then builds a StateFactoryManager over this
        /// measurement's DataDictionary and ScpiExtender, holding a DVBCommonStateFactory added
        /// with wantDefaultsIssued set to true.
        /// </summary>
        protected override void CreateDataObjects(Application.StateFactoryManager factoryManager)
        {
            // The base call has to come first, because the lookup below expects "Phase Noise Opt"
            // to be in DataDictionary already. The lookup uses as, so an entry of another type
            // yields null, and the DefaultValue assignment then throws NullReferenceException.
            base.CreateDataObjects(factoryManager);

            // DigitalCableTV doesn't support phase noise opt
            var phaseNoiseOptObj = DataDictionary["Phase Noise Opt"] as IIntParameter;
            // DefaultValue is set first and then copied into Value, rather than 3 being assigned
            // twice. The two stay in step if the number is later changed in this one place.
            phaseNoiseOptObj.DefaultValue = 3;
            phaseNoiseOptObj.Value = phaseNoiseOptObj.DefaultValue;

            Application.StateFactoryManager thisMeasFactoryManager = new Application.StateFactoryManager(this.DataDictionary, ScpiExtender);
            thisMeasFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), wantDefaultsIssued: true);
        }

        protected override void ConstructResultSerializer()
        {
            string[] resultSerializeNames_DigitalCableTV_B_S =
                {
                    "Center Frequency",
                    "Center Frequency Step",
                    "Center Frequency Step State",
                    "Span",
                    "YRefValue",
                    "Mechanical Atten",
                    "Electrical Atten State",
                    "Electrical Atten",
                    "Preselector Adjust",
                    "MechanicalAttenStepEnum",
                    "YScalePerDiv",
                    "Preselector Adjust",
                    "Internal Preamp",
                    "Internal Preamp Band",
                    "YRefPosition",
                    "AcpAutoScaling",
                    "AcpBarGraph",
                    "Detector Auto",
                    "Detector",
                    "Resolution Band Width",
                    "Resolution Bandwidth Auto",
                    "Video Bandwidth",
                    "Video Bandwidth Auto",
                    "Resolution Bandwidth Shape",
                    "AcpFilterBandwidth",
                    "Average Number",
                    "Average State",
                    "Average Mode",
                    "AcpMeasurementMethod",
                    "AcpMeasurementType",
                    "AcpLimitTest",
                    "AcpNoiseCorrection",
                    "PSD Unit",
                    "AcpNumberOfCarriers",
                    "AcpReferenceCarrierArray",
                    "AcpReferenceCarrierModeArray",
                    "AcpReferenceCarrierFrequencyArray",
                    "AcpReferenceCarrierFrequencyStateArray",
                    "AcpPowerReferenceArray",
                    "AcpPowerReferenceModeArray",
                    "AcpPsdReferenceArray",
                    "AcpCarrierCouplingArrayBS",
                    "AcpCarrierPowerPresentArrayBS",
                    "AcpCarrierSpacingArray_BS",
                    "AcpCarrierMeasurementNoiseBandwidthArray_BS",
                    "AcpCarrierMethodArray_BS",
                    "AcpCarrierFilterAlphaArray_BS",
                    "AcpOffsetFrequencyArray_BS",
                    "AcpOffsetFrequencyStateArrayBS",
                    "AcpOffsetIntegrationBandwidthArray_BS",
                    "AcpOffsetResolutionBandwidthArrayUI_BS",
                    "AcpOffsetResolutionBandwidthModeArrayBS",
                    "AcpOffsetVideoBandwidthArray_BS",
                    "AcpOffsetVideoBandwidthStateArrayBS",
                    "AcpOffsetFilterTypeArrayBS",
                    "AcpOffsetFilterBandwidthArrayBS",
                    "AcpOffsetAbsoluteLimitArrayBS",
                    "AcpOffsetFailConditionArrayBS",
                    "AcpOffsetCarrierRelativeLimitArrayBS",
                    "AcpOffsetPsdRelativeLimitArrayBS",
                    "TriggerSource",
                    "Line Trigger Slope",
                    "Line Trigger Delay",
                    "Line Trigger Delay State",
                    "External Array Trigger Level",
                    "External Array Trigger Slope",
                    "External Array Trigger Delay",
                    "External Array Trigger Delay State",
                    "RFBurst Trigger Level Abs",
                    "RFBurst Trigger Level Rel",
                    "RFBurst Trigger Level Type",
                    "RFBurst Trigger Slope",
                    "RFBurst Trigger Delay",
                    "RFBurst Trigger Delay State",
                    "Periodic Timer Period",
                    "Periodic Timer Offset",
                    "Periodic Timer Reset Offset Display",
                    "Periodic Timer Sync Source",
                    "Periodic Timer Trigger Delay",
                    "Periodic Timer Trigger Delay State",
                    "Automatic Trigger Time",
                    "Automatic Trigger Time State",
                    "Trigger Holdoff",
                    "Trigger Holdoff State",
                    "Sweep Time",
                    "Sweep Time Auto",
                    "AcpAutoSweepTimeRules",
                    "Sweep Points",
                    "AcpOffsetMethodArrayBS",
                    "AcpOffsetMethodArrayMS",
                    "AcpOffsetFilterAlphaArrayBS",
                    "AcpOffsetFilterAlphaArrayMS",
                    "AcpOffsetFreqDefineArray"
                };
        }

        /// <summary>
        /// Runs once the data objects exist. It caches the two enum parameters that pick the
        /// default tables and attaches a handler to each. From then on, any change to radio
        /// standard or demod type rewrites the measurement's defaults and restarts it.
        /// </summary>
        protected override void Initialize()
        {
            // base.Initialize() runs before the subscriptions below, so value changes raised
            // during base initialization do not reach these two handlers.
            base.Initialize();

            // Cached in a field because both handlers and SetMeasurementDefault_DigtialCableTV
            // read it later. Its Value is cast straight to
            // DigitalCATVModeParamStateFactory.enumRadioStd, so the parameter's values must line
            // up with that enum's members.
            m_radioStd = DataDictionary.SafeGet<IEnumParameter>("Radio Std");
            // From here on every change to "Radio Std" triggers a full rewrite of that standard's
            // table followed by AbortAndRestart.
            m_radioStd.ValueChanged += DigitalCableTV_RadioStd_ValueChanged;

            // Demod Type is read only inside the J83B branch, but its handler is attached
            // unconditionally. A demod change under J83A or J83C still reapplies that standard's
            // table and restarts the measurement.
            m_demodType = DataDictionary.SafeGet<IEnumParameter>("Demod Type");
            m_demodType.ValueChanged += DigitalCableTV_DemodType_ValueChanged;
        }

        /// <summary>
        /// Adds rules to the shared _dependencyResolver after the base rules. First comes a
        /// DigitalVideoAcprCurrentCFMinMaxDepInfo built from DataDictionary, then the rule sets
        /// that the DVB and digital-CATV helpers add.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            _dependencyResolver.Add(new DigitalVideoAcprCurrentCFMinMaxDepInfo(DataDictionary));

            // The two helpers take the same three values in different orders. DVBUtilities gets
            // measurement, resolver, dictionary; DigitalCATVUtilities gets resolver, dictionary,
            // measurement. Keep the order straight when editing either call.
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DigitalCATVUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
        }

        /// <summary>
        /// Calls the two handlers directly, so the standard-specific table is written on top of the
        /// base preset without waiting for a ValueChanged event on "Radio Std" or "Demod Type".
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);

            // Each handler writes the full table and then calls AbortAndRestart, so one preset
            // performs the table write and the restart twice. The table write itself touches
            // neither "Radio Std" nor "Demod Type", so the second pass, from the demod handler,
            // selects the same table as the first.
            DigitalCableTV_RadioStd_ValueChanged(this, EventArgs.Empty);
            DigitalCableTV_DemodType_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Null until Initialize assigns it, so the null checks in the handlers cover any call made
        /// before Initialize has run.
        /// </summary>
        private IEnumParameter m_radioStd;
        /// <summary>
        /// Read only in the J83B branch, where it chooses between the QAM64 table and the shared
        /// QAM128/QAM256 table.
        /// </summary>
        private IEnumParameter m_demodType;

        /// <summary>
        /// Ignores sender and arguments, which is why OnPresetted can call it with this and
        /// EventArgs.Empty. It rewrites the defaults for the currently selected standard and then
        /// restarts the measurement.
        /// </summary>
        private void DigitalCableTV_RadioStd_ValueChanged(object sender, EventArgs e)
        {
            // The guard covers SetMeasurementDefault_DigtialCableTV, which dereferences m_radioStd
            // first. AbortAndRestart below sits outside it and still runs when m_radioStd is null.
            if (m_radioStd != null)
            {
                // When a deferral is already open, the handler only writes the table. It neither
                // opens nor closes a deferral, leaving the Resolve call to the code that called
                // DeferResolve.
                if (DependencyResolver.IsDeferResolve)
                {
                    SetMeasurementDefault_DigtialCableTV();
                }
                else
                {
                    // Otherwise the handler opens its own deferral. The whole table, dozens of
                    // DefaultValue and Value writes, then sits between one DeferResolve call and
                    // one Resolve call, which runs after the last write.
                    DependencyResolver.DeferResolve();
                    SetMeasurementDefault_DigtialCableTV();
                    DependencyResolver.Resolve();
                }
            }

            // Restarts after every radio-standard change, including when m_radioStd is null and
            // nothing was rewritten.
            AbortAndRestart();
        }

        /// <summary>
        /// Has the same body as the radio-standard handler. A demod-type change rewrites the entire
        /// table for the current standard, not just the alpha values that depend on demod type, so
        /// user edits to any of these parameters are replaced by the defaults.
        /// </summary>
        private void DigitalCableTV_DemodType_ValueChanged(object sender, EventArgs e)
        {
            // The guard checks m_radioStd, which SetMeasurementDefault_DigtialCableTV dereferences
            // first; m_demodType is read only when that standard is J83B.
            if (m_radioStd != null)
            {
                if (DependencyResolver.IsDeferResolve)
                {
                    SetMeasurementDefault_DigtialCableTV();
                }
                else
                {
                    DependencyResolver.DeferResolve();
                    SetMeasurementDefault_DigtialCableTV();
                    DependencyResolver.Resolve();
                }
            }

            AbortAndRestart();
        }

        /// <summary>
        /// Picks a default table by radio standard (and, for J83B, by demod type) and writes it
        /// into the inherited carrier and offset arrays, the limit-test switch and Span. It then
        /// sets the first two reference-carrier frequencies for every standard. It only writes
        /// state: resolving dependencies and restarting are left to the callers, which wrap it in
        /// DeferResolve/Resolve and follow it with AbortAndRestart.
        /// </summary>
        private void SetMeasurementDefault_DigtialCableTV()
        {
            // The enum parameter's Value is cast directly to enumRadioStd with no range check, so
            // the outcome depends entirely on which case label it matches.
            var radioStd = (DigitalCATVModeParamStateFactory.enumRadioStd)m_radioStd.Value;

            // There is no default case. For a standard other than J83A, J83B or J83C, no carrier,
            // offset, limit or span parameter changes, and only the reference-carrier frequencies
            // after the switch are written.
            switch (radioStd)
            {
                // J83A table: 8e6 spacing and noise bandwidth, alpha 0.15, two enabled offsets,
                // Span 40e6 and limit test off. It is the only branch that also sets the carrier
                // method, to IBW.
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    // All twelve carriers get identical values, and each BS array receives the
                    // same numbers as its MS counterpart.
                    for (int mindex = 0; mindex < 12; mindex++)
                    {
                        CarrierSpacingBS[mindex].DefaultValue = 8e6;
                        CarrierSpacingBS[mindex].Value = 8e6;

                        CarrierSpacingMS[mindex].DefaultValue = 8e6;
                        CarrierSpacingMS[mindex].Value = 8e6;

                        CarrierMeasurementNoiseBandwidthBS[mindex].DefaultValue = 8e6;
                        CarrierMeasurementNoiseBandwidthBS[mindex].Value = 8e6;

                        CarrierMeasurementNoiseBandwidthMS[mindex].DefaultValue = 8e6;
                        CarrierMeasurementNoiseBandwidthMS[mindex].Value = 8e6;

                        CarrierFilterAlphaBS[mindex].DefaultValue = 0.15;
                        CarrierFilterAlphaBS[mindex].Value = 0.15;

                        CarrierFilterAlphaMS[mindex].DefaultValue = 0.15;
                        CarrierFilterAlphaMS[mindex].Value = 0.15;

                        // Only J83A assigns CarrierMethodSelectionBS and CarrierMethodSelectionMS.
                        // The J83B and J83C branches leave them at whatever they held, for
                        // instance IBW if J83A was selected before.
                        CarrierMethodSelectionBS[mindex].DefaultValue = CarrierMethod.IBW;
                        CarrierMethodSelectionBS[mindex].Value = CarrierMethod.IBW;

                        CarrierMethodSelectionMS[mindex].DefaultValue = CarrierMethod.IBW;
                        CarrierMethodSelectionMS[mindex].Value = CarrierMethod.IBW;
                    }
                    // Only offsets 0 and 1 are enabled. Offsets 2 to 5 are switched off, so their
                    // frequencies, which this branch does not write, keep earlier values but stay
                    // disabled.
                    OffsetFrequencyStateBS[0].DefaultValue = true;
                    OffsetFrequencyStateBS[0].Value = true;
                    OffsetFrequencyStateBS[1].DefaultValue = true;
                    OffsetFrequencyStateBS[1].Value = true;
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
                    OffsetFrequencyStateMS[1].DefaultValue = true;
                    OffsetFrequencyStateMS[1].Value = true;
                    OffsetFrequencyStateMS[2].DefaultValue = false;
                    OffsetFrequencyStateMS[2].Value = false;
                    OffsetFrequencyStateMS[3].DefaultValue = false;
                    OffsetFrequencyStateMS[3].Value = false;
                    OffsetFrequencyStateMS[4].DefaultValue = false;
                    OffsetFrequencyStateMS[4].Value = false;
                    OffsetFrequencyStateMS[5].DefaultValue = false;
                    OffsetFrequencyStateMS[5].Value = false;

                    // The two enabled offsets sit at one and two times the 8e6 carrier spacing,
                    // giving 8e6 and 16e6.
                    OffsetFrequencyBS[0].DefaultValue = 8e6;
                    OffsetFrequencyBS[0].Value = 8e6;
                    OffsetFrequencyBS[1].DefaultValue = 16e6;
                    OffsetFrequencyBS[1].Value = 16e6;

                    OffsetFrequencyMS[0].DefaultValue = 8e6;
                    OffsetFrequencyMS[0].Value = 8e6;
                    OffsetFrequencyMS[1].DefaultValue = 16e6;
                    OffsetFrequencyMS[1].Value = 16e6;

                    // EdgeToEdge is set for offsets 0 and 1, while both J83B tables set StartStop
                    // for the same two entries, so switching between J83A and J83B flips how these
                    // offsets are defined.
                    OffsetFreqDefineArray[0].DefaultValue = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[0].Value = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[1].DefaultValue = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[1].Value = OffsetFreqDefineType.EdgeToEdge;

                    // All six offsets get an 8e6 integration bandwidth, equal to the carrier
                    // spacing. That includes the four disabled ones, so enabling one of them later
                    // starts from the same width.
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[0].Value = 8e6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[1].Value = 8e6;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[2].Value = 8e6;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[3].Value = 8e6;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[4].Value = 8e6;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthBS[5].Value = 8e6;

                    OffsetIntegrationBandWidthMS[0].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[0].Value = 8e6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[1].Value = 8e6;
                    OffsetIntegrationBandWidthMS[2].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[2].Value = 8e6;
                    OffsetIntegrationBandWidthMS[3].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[3].Value = 8e6;
                    OffsetIntegrationBandWidthMS[4].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[4].Value = 8e6;
                    OffsetIntegrationBandWidthMS[5].DefaultValue = 8e6;
                    OffsetIntegrationBandWidthMS[5].Value = 8e6;

                    // The offset alpha of 0.15 equals the carrier alpha from the loop above. Every
                    // table keeps carrier and offset alpha equal: 0.15 for J83A, 0.18 for J83B
                    // QAM64, 0.12 for QAM128/QAM256 and 0.13 for J83C.
                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[0].Value = 0.15;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[1].Value = 0.15;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[2].Value = 0.15;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[3].Value = 0.15;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[4].Value = 0.15;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayBS[5].Value = 0.15;

                    OffsetFilterAlphaArrayMS[0].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[0].Value = 0.15;
                    OffsetFilterAlphaArrayMS[1].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[1].Value = 0.15;
                    OffsetFilterAlphaArrayMS[2].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[2].Value = 0.15;
                    OffsetFilterAlphaArrayMS[3].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[3].Value = 0.15;
                    OffsetFilterAlphaArrayMS[4].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[4].Value = 0.15;
                    OffsetFilterAlphaArrayMS[5].DefaultValue = 0.15;
                    OffsetFilterAlphaArrayMS[5].Value = 0.15;

                    // OffsetMethodBS and OffsetMethodMS are boolean arrays, cleared for all six
                    // offsets in J83A and in both J83B tables. J83C does not write them.
                    OffsetMethodBS[0].DefaultValue = false;
                    OffsetMethodBS[0].Value = false;
                    OffsetMethodBS[1].DefaultValue = false;
                    OffsetMethodBS[1].Value = false;
                    OffsetMethodBS[2].DefaultValue = false;
                    OffsetMethodBS[2].Value = false;
                    OffsetMethodBS[3].DefaultValue = false;
                    OffsetMethodBS[3].Value = false;
                    OffsetMethodBS[4].DefaultValue = false;
                    OffsetMethodBS[4].Value = false;
                    OffsetMethodBS[5].DefaultValue = false;
                    OffsetMethodBS[5].Value = false;

                    OffsetMethodMS[0].DefaultValue = false;
                    OffsetMethodMS[0].Value = false;
                    OffsetMethodMS[1].DefaultValue = false;
                    OffsetMethodMS[1].Value = false;
                    OffsetMethodMS[2].DefaultValue = false;
                    OffsetMethodMS[2].Value = false;
                    OffsetMethodMS[3].DefaultValue = false;
                    OffsetMethodMS[3].Value = false;
                    OffsetMethodMS[4].DefaultValue = false;
                    OffsetMethodMS[4].Value = false;
                    OffsetMethodMS[5].DefaultValue = false;
                    OffsetMethodMS[5].Value = false;

                    // Relative limits step through -58, -62 and -65, then -73 for offsets 3 to 5.
                    // The same six numbers appear in all four tables, so changing a limit means
                    // editing J83A, both J83B cases and J83C.
                    CarRelativeLimitBS[0].DefaultValue = -58.0;
                    CarRelativeLimitBS[0].Value = -58.0;
                    CarRelativeLimitBS[1].DefaultValue = -62.0;
                    CarRelativeLimitBS[1].Value = -62.0;
                    CarRelativeLimitBS[2].DefaultValue = -65.0;
                    CarRelativeLimitBS[2].Value = -65.0;
                    CarRelativeLimitBS[3].DefaultValue = -73.0;
                    CarRelativeLimitBS[3].Value = -73.0;
                    CarRelativeLimitBS[4].DefaultValue = -73.0;
                    CarRelativeLimitBS[4].Value = -73.0;
                    CarRelativeLimitBS[5].DefaultValue = -73.0;
                    CarRelativeLimitBS[5].Value = -73.0;

                    CarRelativeLimitMS[0].DefaultValue = -58.0;
                    CarRelativeLimitMS[0].Value = -58.0;
                    CarRelativeLimitMS[1].DefaultValue = -62.0;
                    CarRelativeLimitMS[1].Value = -62.0;
                    CarRelativeLimitMS[2].DefaultValue = -65.0;
                    CarRelativeLimitMS[2].Value = -65.0;
                    CarRelativeLimitMS[3].DefaultValue = -73.0;
                    CarRelativeLimitMS[3].Value = -73.0;
                    CarRelativeLimitMS[4].DefaultValue = -73.0;
                    CarRelativeLimitMS[4].Value = -73.0;
                    CarRelativeLimitMS[5].DefaultValue = -73.0;
                    CarRelativeLimitMS[5].Value = -73.0;

                    // Every offset, enabled or not, is set to FailCondition.Relative, and the
                    // other tables do the same.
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

                    // Only Value is assigned, not DefaultValue, so the limit test's default keeps
                    // whatever it was. J83A and J83C turn the test off, and both J83B tables turn
                    // it on.
                    m_limitTest.Value = false;

                    // 40e6 is five times the 8e6 carrier spacing; J83C uses the same multiple with
                    // 30e6 over 6e6.
                    Span.DefaultValue = 40000000.0;
                    Span.Value = 40000000.0;

                    break;
                // J83B picks its table by demod type. QAM64 and the shared QAM128/QAM256 body
                // differ only in alpha, 0.18 against 0.12, and every other value is the same. A
                // demod type outside these three writes nothing in this branch.
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    // This is the only read of m_demodType, so demod type affects the values only
                    // under J83B; its Value is cast straight to enumDemodType.
                    var demodType = (DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value;
                    switch (demodType)
                    {
                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM64:
                            // The QAM64 carriers get 6e6 spacing and noise bandwidth and alpha
                            // 0.18, identical on all twelve carriers and on both BS and MS.
                            for (int mindex = 0; mindex < 12; mindex++)
                            {
                                CarrierSpacingBS[mindex].DefaultValue = 6e6;
                                CarrierSpacingBS[mindex].Value = 6e6;

                                CarrierSpacingMS[mindex].DefaultValue = 6e6;
                                CarrierSpacingMS[mindex].Value = 6e6;

                                CarrierMeasurementNoiseBandwidthBS[mindex].DefaultValue = 6e6;
                                CarrierMeasurementNoiseBandwidthBS[mindex].Value = 6e6;

                                CarrierMeasurementNoiseBandwidthMS[mindex].DefaultValue = 6e6;
                                CarrierMeasurementNoiseBandwidthMS[mindex].Value = 6e6;

                                CarrierFilterAlphaBS[mindex].DefaultValue = 0.18;
                                CarrierFilterAlphaBS[mindex].Value = 0.18;

                                CarrierFilterAlphaMS[mindex].DefaultValue = 0.18;
                                CarrierFilterAlphaMS[mindex].Value = 0.18;
                            }
                            // Four offsets are enabled here, against two in J83A and J83C; offsets
                            // 4 and 5 stay off.
                            OffsetFrequencyStateBS[0].DefaultValue = true;
                            OffsetFrequencyStateBS[0].Value = true;
                            OffsetFrequencyStateBS[1].DefaultValue = true;
                            OffsetFrequencyStateBS[1].Value = true;
                            OffsetFrequencyStateBS[2].DefaultValue = true;
                            OffsetFrequencyStateBS[2].Value = true;
                            OffsetFrequencyStateBS[3].DefaultValue = true;
                            OffsetFrequencyStateBS[3].Value = true;
                            OffsetFrequencyStateBS[4].DefaultValue = false;
                            OffsetFrequencyStateBS[4].Value = false;
                            OffsetFrequencyStateBS[5].DefaultValue = false;
                            OffsetFrequencyStateBS[5].Value = false;

                            OffsetFrequencyStateMS[0].DefaultValue = true;
                            OffsetFrequencyStateMS[0].Value = true;
                            OffsetFrequencyStateMS[1].DefaultValue = true;
                            OffsetFrequencyStateMS[1].Value = true;
                            OffsetFrequencyStateMS[2].DefaultValue = true;
                            OffsetFrequencyStateMS[2].Value = true;
                            OffsetFrequencyStateMS[3].DefaultValue = true;
                            OffsetFrequencyStateMS[3].Value = true;
                            OffsetFrequencyStateMS[4].DefaultValue = false;
                            OffsetFrequencyStateMS[4].Value = false;
                            OffsetFrequencyStateMS[5].DefaultValue = false;
                            OffsetFrequencyStateMS[5].Value = false;

                            // The four enabled offsets get 375e3, 3.375e6, 9e6 and 15e6. Unlike
                            // the J83A and J83C offsets, these are not whole multiples of the 6e6
                            // spacing: 9e6 is 1.5 times it and 15e6 is 2.5 times.
                            OffsetFrequencyBS[0].DefaultValue = 375e3;
                            OffsetFrequencyBS[0].Value = 375e3;
                            OffsetFrequencyBS[1].DefaultValue = 3.375e6;
                            OffsetFrequencyBS[1].Value = 3.375e6;
                            OffsetFrequencyBS[2].DefaultValue = 9e6;
                            OffsetFrequencyBS[2].Value = 9e6;
                            OffsetFrequencyBS[3].DefaultValue = 15e6;
                            OffsetFrequencyBS[3].Value = 15e6;

                            OffsetFrequencyMS[0].DefaultValue = 375e3;
                            OffsetFrequencyMS[0].Value = 375e3;
                            OffsetFrequencyMS[1].DefaultValue = 3.375e6;
                            OffsetFrequencyMS[1].Value = 3.375e6;
                            OffsetFrequencyMS[2].DefaultValue = 9e6;
                            OffsetFrequencyMS[2].Value = 9e6;
                            OffsetFrequencyMS[3].DefaultValue = 15e6;
                            OffsetFrequencyMS[3].Value = 15e6;

                            // StartStop is written for offsets 0 and 1 only. Offsets 2 and 3 are
                            // enabled above, but their define type is not written, so they keep
                            // the previous setting.
                            OffsetFreqDefineArray[0].DefaultValue = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[0].Value = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[1].DefaultValue = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[1].Value = OffsetFreqDefineType.StartStop;

                            // Offset 0's width, 750e3, is twice its 375e3 offset, and offset 1
                            // uses 5.25e6. Offsets 2 to 5 use the full 6e6 carrier width.
                            OffsetIntegrationBandWidthBS[0].DefaultValue = 750e3;
                            OffsetIntegrationBandWidthBS[0].Value = 750e3;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 5.25e6;
                            OffsetIntegrationBandWidthBS[1].Value = 5.25e6;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[2].Value = 6e6;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[3].Value = 6e6;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[4].Value = 6e6;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[5].Value = 6e6;

                            OffsetIntegrationBandWidthMS[0].DefaultValue = 750e3;
                            OffsetIntegrationBandWidthMS[0].Value = 750e3;
                            OffsetIntegrationBandWidthMS[1].DefaultValue = 5.25e6;
                            OffsetIntegrationBandWidthMS[1].Value = 5.25e6;
                            OffsetIntegrationBandWidthMS[2].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[2].Value = 6e6;
                            OffsetIntegrationBandWidthMS[3].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[3].Value = 6e6;
                            OffsetIntegrationBandWidthMS[4].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[4].Value = 6e6;
                            OffsetIntegrationBandWidthMS[5].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[5].Value = 6e6;

                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[0].Value = 0.18;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[1].Value = 0.18;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[2].Value = 0.18;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[3].Value = 0.18;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[4].Value = 0.18;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayBS[5].Value = 0.18;

                            OffsetFilterAlphaArrayMS[0].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[0].Value = 0.18;
                            OffsetFilterAlphaArrayMS[1].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[1].Value = 0.18;
                            OffsetFilterAlphaArrayMS[2].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[2].Value = 0.18;
                            OffsetFilterAlphaArrayMS[3].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[3].Value = 0.18;
                            OffsetFilterAlphaArrayMS[4].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[4].Value = 0.18;
                            OffsetFilterAlphaArrayMS[5].DefaultValue = 0.18;
                            OffsetFilterAlphaArrayMS[5].Value = 0.18;

                            // Cleared for all six offsets, as in J83A, so a switch from J83C,
                            // which leaves these arrays alone, resets them here.
                            OffsetMethodBS[0].DefaultValue = false;
                            OffsetMethodBS[0].Value = false;
                            OffsetMethodBS[1].DefaultValue = false;
                            OffsetMethodBS[1].Value = false;
                            OffsetMethodBS[2].DefaultValue = false;
                            OffsetMethodBS[2].Value = false;
                            OffsetMethodBS[3].DefaultValue = false;
                            OffsetMethodBS[3].Value = false;
                            OffsetMethodBS[4].DefaultValue = false;
                            OffsetMethodBS[4].Value = false;
                            OffsetMethodBS[5].DefaultValue = false;
                            OffsetMethodBS[5].Value = false;

                            OffsetMethodMS[0].DefaultValue = false;
                            OffsetMethodMS[0].Value = false;
                            OffsetMethodMS[1].DefaultValue = false;
                            OffsetMethodMS[1].Value = false;
                            OffsetMethodMS[2].DefaultValue = false;
                            OffsetMethodMS[2].Value = false;
                            OffsetMethodMS[3].DefaultValue = false;
                            OffsetMethodMS[3].Value = false;
                            OffsetMethodMS[4].DefaultValue = false;
                            OffsetMethodMS[4].Value = false;
                            OffsetMethodMS[5].DefaultValue = false;
                            OffsetMethodMS[5].Value = false;

                            CarRelativeLimitBS[0].DefaultValue = -58.0;
                            CarRelativeLimitBS[0].Value = -58.0;
                            CarRelativeLimitBS[1].DefaultValue = -62.0;
                            CarRelativeLimitBS[1].Value = -62.0;
                            CarRelativeLimitBS[2].DefaultValue = -65.0;
                            CarRelativeLimitBS[2].Value = -65.0;
                            CarRelativeLimitBS[3].DefaultValue = -73.0;
                            CarRelativeLimitBS[3].Value = -73.0;
                            CarRelativeLimitBS[4].DefaultValue = -73.0;
                            CarRelativeLimitBS[4].Value = -73.0;
                            CarRelativeLimitBS[5].DefaultValue = -73.0;
                            CarRelativeLimitBS[5].Value = -73.0;

                            CarRelativeLimitMS[0].DefaultValue = -58.0;
                            CarRelativeLimitMS[0].Value = -58.0;
                            CarRelativeLimitMS[1].DefaultValue = -62.0;
                            CarRelativeLimitMS[1].Value = -62.0;
                            CarRelativeLimitMS[2].DefaultValue = -65.0;
                            CarRelativeLimitMS[2].Value = -65.0;
                            CarRelativeLimitMS[3].DefaultValue = -73.0;
                            CarRelativeLimitMS[3].Value = -73.0;
                            CarRelativeLimitMS[4].DefaultValue = -73.0;
                            CarRelativeLimitMS[4].Value = -73.0;
                            CarRelativeLimitMS[5].DefaultValue = -73.0;
                            CarRelativeLimitMS[5].Value = -73.0;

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

                            // J83B turns the limit test on, and as in the other branches only
                            // Value is written.
                            m_limitTest.Value = true;

                            // 42e6 is seven times the 6e6 spacing, wider than J83C's 30e6 at the
                            // same spacing, which leaves room for the four enabled offsets
                            // reaching out to 15e6.
                            Span.DefaultValue = 42000000.0;
                            Span.Value = 42000000.0;

                            break;

                        // QAM128 and QAM256 share one body through stacked case labels. It repeats
                        // the QAM64 table with alpha 0.12 in place of 0.18, both on the carriers
                        // and on all six offsets.
                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM128:
                        case DigitalCATVModeParamStateFactory.enumDemodType.QAM256:
                            for (int mindex = 0; mindex < 12; mindex++)
                            {
                                CarrierSpacingBS[mindex].DefaultValue = 6e6;
                                CarrierSpacingBS[mindex].Value = 6e6;

                                CarrierSpacingMS[mindex].DefaultValue = 6e6;
                                CarrierSpacingMS[mindex].Value = 6e6;

                                CarrierMeasurementNoiseBandwidthBS[mindex].DefaultValue = 6e6;
                                CarrierMeasurementNoiseBandwidthBS[mindex].Value = 6e6;

                                CarrierMeasurementNoiseBandwidthMS[mindex].DefaultValue = 6e6;
                                CarrierMeasurementNoiseBandwidthMS[mindex].Value = 6e6;

                                CarrierFilterAlphaBS[mindex].DefaultValue = 0.12;
                                CarrierFilterAlphaBS[mindex].Value = 0.12;

                                CarrierFilterAlphaMS[mindex].DefaultValue = 0.12;
                                CarrierFilterAlphaMS[mindex].Value = 0.12;
                            }
                            OffsetFrequencyStateBS[0].DefaultValue = true;
                            OffsetFrequencyStateBS[0].Value = true;
                            OffsetFrequencyStateBS[1].DefaultValue = true;
                            OffsetFrequencyStateBS[1].Value = true;
                            OffsetFrequencyStateBS[2].DefaultValue = true;
                            OffsetFrequencyStateBS[2].Value = true;
                            OffsetFrequencyStateBS[3].DefaultValue = true;
                            OffsetFrequencyStateBS[3].Value = true;
                            OffsetFrequencyStateBS[4].DefaultValue = false;
                            OffsetFrequencyStateBS[4].Value = false;
                            OffsetFrequencyStateBS[5].DefaultValue = false;
                            OffsetFrequencyStateBS[5].Value = false;

                            OffsetFrequencyStateMS[0].DefaultValue = true;
                            OffsetFrequencyStateMS[0].Value = true;
                            OffsetFrequencyStateMS[1].DefaultValue = true;
                            OffsetFrequencyStateMS[1].Value = true;
                            OffsetFrequencyStateMS[2].DefaultValue = true;
                            OffsetFrequencyStateMS[2].Value = true;
                            OffsetFrequencyStateMS[3].DefaultValue = true;
                            OffsetFrequencyStateMS[3].Value = true;
                            OffsetFrequencyStateMS[4].DefaultValue = false;
                            OffsetFrequencyStateMS[4].Value = false;
                            OffsetFrequencyStateMS[5].DefaultValue = false;
                            OffsetFrequencyStateMS[5].Value = false;

                            OffsetFrequencyBS[0].DefaultValue = 375e3;
                            OffsetFrequencyBS[0].Value = 375e3;
                            OffsetFrequencyBS[1].DefaultValue = 3.375e6;
                            OffsetFrequencyBS[1].Value = 3.375e6;
                            OffsetFrequencyBS[2].DefaultValue = 9e6;
                            OffsetFrequencyBS[2].Value = 9e6;
                            OffsetFrequencyBS[3].DefaultValue = 15e6;
                            OffsetFrequencyBS[3].Value = 15e6;

                            OffsetFrequencyMS[0].DefaultValue = 375e3;
                            OffsetFrequencyMS[0].Value = 375e3;
                            OffsetFrequencyMS[1].DefaultValue = 3.375e6;
                            OffsetFrequencyMS[1].Value = 3.375e6;
                            OffsetFrequencyMS[2].DefaultValue = 9e6;
                            OffsetFrequencyMS[2].Value = 9e6;
                            OffsetFrequencyMS[3].DefaultValue = 15e6;
                            OffsetFrequencyMS[3].Value = 15e6;

                            OffsetFreqDefineArray[0].DefaultValue = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[0].Value = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[1].DefaultValue = OffsetFreqDefineType.StartStop;
                            OffsetFreqDefineArray[1].Value = OffsetFreqDefineType.StartStop;

                            // The integration bandwidths repeat QAM64 exactly: 750e3, then 5.25e6,
                            // then 6e6 for offsets 2 to 5.
                            OffsetIntegrationBandWidthBS[0].DefaultValue = 750e3;
                            OffsetIntegrationBandWidthBS[0].Value = 750e3;
                            OffsetIntegrationBandWidthBS[1].DefaultValue = 5.25e6;
                            OffsetIntegrationBandWidthBS[1].Value = 5.25e6;
                            OffsetIntegrationBandWidthBS[2].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[2].Value = 6e6;
                            OffsetIntegrationBandWidthBS[3].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[3].Value = 6e6;
                            OffsetIntegrationBandWidthBS[4].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[4].Value = 6e6;
                            OffsetIntegrationBandWidthBS[5].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthBS[5].Value = 6e6;

                            OffsetIntegrationBandWidthMS[0].DefaultValue = 750e3;
                            OffsetIntegrationBandWidthMS[0].Value = 750e3;
                            OffsetIntegrationBandWidthMS[1].DefaultValue = 5.25e6;
                            OffsetIntegrationBandWidthMS[1].Value = 5.25e6;
                            OffsetIntegrationBandWidthMS[2].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[2].Value = 6e6;
                            OffsetIntegrationBandWidthMS[3].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[3].Value = 6e6;
                            OffsetIntegrationBandWidthMS[4].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[4].Value = 6e6;
                            OffsetIntegrationBandWidthMS[5].DefaultValue = 6e6;
                            OffsetIntegrationBandWidthMS[5].Value = 6e6;

                            OffsetFilterAlphaArrayBS[0].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[0].Value = 0.12;
                            OffsetFilterAlphaArrayBS[1].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[1].Value = 0.12;
                            OffsetFilterAlphaArrayBS[2].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[2].Value = 0.12;
                            OffsetFilterAlphaArrayBS[3].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[3].Value = 0.12;
                            OffsetFilterAlphaArrayBS[4].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[4].Value = 0.12;
                            OffsetFilterAlphaArrayBS[5].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayBS[5].Value = 0.12;

                            OffsetFilterAlphaArrayMS[0].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[0].Value = 0.12;
                            OffsetFilterAlphaArrayMS[1].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[1].Value = 0.12;
                            OffsetFilterAlphaArrayMS[2].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[2].Value = 0.12;
                            OffsetFilterAlphaArrayMS[3].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[3].Value = 0.12;
                            OffsetFilterAlphaArrayMS[4].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[4].Value = 0.12;
                            OffsetFilterAlphaArrayMS[5].DefaultValue = 0.12;
                            OffsetFilterAlphaArrayMS[5].Value = 0.12;

                            OffsetMethodBS[0].DefaultValue = false;
                            OffsetMethodBS[0].Value = false;
                            OffsetMethodBS[1].DefaultValue = false;
                            OffsetMethodBS[1].Value = false;
                            OffsetMethodBS[2].DefaultValue = false;
                            OffsetMethodBS[2].Value = false;
                            OffsetMethodBS[3].DefaultValue = false;
                            OffsetMethodBS[3].Value = false;
                            OffsetMethodBS[4].DefaultValue = false;
                            OffsetMethodBS[4].Value = false;
                            OffsetMethodBS[5].DefaultValue = false;
                            OffsetMethodBS[5].Value = false;

                            OffsetMethodMS[0].DefaultValue = false;
                            OffsetMethodMS[0].Value = false;
                            OffsetMethodMS[1].DefaultValue = false;
                            OffsetMethodMS[1].Value = false;
                            OffsetMethodMS[2].DefaultValue = false;
                            OffsetMethodMS[2].Value = false;
                            OffsetMethodMS[3].DefaultValue = false;
                            OffsetMethodMS[3].Value = false;
                            OffsetMethodMS[4].DefaultValue = false;
                            OffsetMethodMS[4].Value = false;
                            OffsetMethodMS[5].DefaultValue = false;
                            OffsetMethodMS[5].Value = false;

                            CarRelativeLimitBS[0].DefaultValue = -58.0;
                            CarRelativeLimitBS[0].Value = -58.0;
                            CarRelativeLimitBS[1].DefaultValue = -62.0;
                            CarRelativeLimitBS[1].Value = -62.0;
                            CarRelativeLimitBS[2].DefaultValue = -65.0;
                            CarRelativeLimitBS[2].Value = -65.0;
                            CarRelativeLimitBS[3].DefaultValue = -73.0;
                            CarRelativeLimitBS[3].Value = -73.0;
                            CarRelativeLimitBS[4].DefaultValue = -73.0;
                            CarRelativeLimitBS[4].Value = -73.0;
                            CarRelativeLimitBS[5].DefaultValue = -73.0;
                            CarRelativeLimitBS[5].Value = -73.0;

                            CarRelativeLimitMS[0].DefaultValue = -58.0;
                            CarRelativeLimitMS[0].Value = -58.0;
                            CarRelativeLimitMS[1].DefaultValue = -62.0;
                            CarRelativeLimitMS[1].Value = -62.0;
                            CarRelativeLimitMS[2].DefaultValue = -65.0;
                            CarRelativeLimitMS[2].Value = -65.0;
                            CarRelativeLimitMS[3].DefaultValue = -73.0;
                            CarRelativeLimitMS[3].Value = -73.0;
                            CarRelativeLimitMS[4].DefaultValue = -73.0;
                            CarRelativeLimitMS[4].Value = -73.0;
                            CarRelativeLimitMS[5].DefaultValue = -73.0;
                            CarRelativeLimitMS[5].Value = -73.0;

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

                            // The limit test is on, as for QAM64.
                            m_limitTest.Value = true;

                            // The span is the same 42e6 as QAM64, since alpha is the only
                            // difference between the two J83B tables.
                            Span.DefaultValue = 42000000.0;
                            Span.Value = 42000000.0;

                            break;
                    }
                    // The inner break only exits the demod switch. This break ends the J83B case
                    // of the outer switch, which C# requires because cases cannot fall through.
                    break;
                // J83C table: the same 6e6 spacing as J83B, alpha 0.13, two enabled offsets at one
                // and two times the spacing, EdgeToEdge, Span 30e6 and limit test off. Neither the
                // carrier method nor OffsetMethodBS/OffsetMethodMS is written, so both keep
                // earlier values.
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    for (int mindex = 0; mindex < 12; mindex++)
                    {
                        CarrierSpacingBS[mindex].DefaultValue = 6e6;
                        CarrierSpacingBS[mindex].Value = 6e6;

                        CarrierSpacingMS[mindex].DefaultValue = 6e6;
                        CarrierSpacingMS[mindex].Value = 6e6;

                        CarrierMeasurementNoiseBandwidthBS[mindex].DefaultValue = 6e6;
                        CarrierMeasurementNoiseBandwidthBS[mindex].Value = 6e6;

                        CarrierMeasurementNoiseBandwidthMS[mindex].DefaultValue = 6e6;
                        CarrierMeasurementNoiseBandwidthMS[mindex].Value = 6e6;

                        CarrierFilterAlphaBS[mindex].DefaultValue = 0.13;
                        CarrierFilterAlphaBS[mindex].Value = 0.13;

                        CarrierFilterAlphaMS[mindex].DefaultValue = 0.13;
                        CarrierFilterAlphaMS[mindex].Value = 0.13;

                    }
                    // Offsets 0 and 1 are on and 2 to 5 are off, the same pattern as J83A. A
                    // switch from J83B therefore disables offsets 2 and 3.
                    OffsetFrequencyStateBS[0].DefaultValue = true;
                    OffsetFrequencyStateBS[0].Value = true;
                    OffsetFrequencyStateBS[1].DefaultValue = true;
                    OffsetFrequencyStateBS[1].Value = true;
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
                    OffsetFrequencyStateMS[1].DefaultValue = true;
                    OffsetFrequencyStateMS[1].Value = true;
                    OffsetFrequencyStateMS[2].DefaultValue = false;
                    OffsetFrequencyStateMS[2].Value = false;
                    OffsetFrequencyStateMS[3].DefaultValue = false;
                    OffsetFrequencyStateMS[3].Value = false;
                    OffsetFrequencyStateMS[4].DefaultValue = false;
                    OffsetFrequencyStateMS[4].Value = false;
                    OffsetFrequencyStateMS[5].DefaultValue = false;
                    OffsetFrequencyStateMS[5].Value = false;

                    // 6e6 and 12e6 are one and two times the 6e6 spacing, the same ratio J83A uses
                    // with 8e6 and 16e6.
                    OffsetFrequencyBS[0].DefaultValue = 6e6;
                    OffsetFrequencyBS[0].Value = 6e6;
                    OffsetFrequencyBS[1].DefaultValue = 12e6;
                    OffsetFrequencyBS[1].Value = 12e6;

                    OffsetFrequencyMS[0].DefaultValue = 6e6;
                    OffsetFrequencyMS[0].Value = 6e6;
                    OffsetFrequencyMS[1].DefaultValue = 12e6;
                    OffsetFrequencyMS[1].Value = 12e6;

                    // EdgeToEdge as in J83A, so leaving J83B returns offsets 0 and 1 from
                    // StartStop.
                    OffsetFreqDefineArray[0].DefaultValue = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[0].Value = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[1].DefaultValue = OffsetFreqDefineType.EdgeToEdge;
                    OffsetFreqDefineArray[1].Value = OffsetFreqDefineType.EdgeToEdge;

                    // All six integration bandwidths equal the 6e6 spacing, with no narrow first
                    // offset as in J83B.
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[0].Value = 6e6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[1].Value = 6e6;
                    OffsetIntegrationBandWidthBS[2].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[2].Value = 6e6;
                    OffsetIntegrationBandWidthBS[3].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[3].Value = 6e6;
                    OffsetIntegrationBandWidthBS[4].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[4].Value = 6e6;
                    OffsetIntegrationBandWidthBS[5].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthBS[5].Value = 6e6;

                    OffsetIntegrationBandWidthMS[0].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[0].Value = 6e6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[1].Value = 6e6;
                    OffsetIntegrationBandWidthMS[2].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[2].Value = 6e6;
                    OffsetIntegrationBandWidthMS[3].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[3].Value = 6e6;
                    OffsetIntegrationBandWidthMS[4].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[4].Value = 6e6;
                    OffsetIntegrationBandWidthMS[5].DefaultValue = 6e6;
                    OffsetIntegrationBandWidthMS[5].Value = 6e6;

                    // 0.13 matches the J83C carrier alpha set in the loop above.
                    OffsetFilterAlphaArrayBS[0].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[0].Value = 0.13;
                    OffsetFilterAlphaArrayBS[1].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[1].Value = 0.13;
                    OffsetFilterAlphaArrayBS[2].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[2].Value = 0.13;
                    OffsetFilterAlphaArrayBS[3].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[3].Value = 0.13;
                    OffsetFilterAlphaArrayBS[4].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[4].Value = 0.13;
                    OffsetFilterAlphaArrayBS[5].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayBS[5].Value = 0.13;

                    OffsetFilterAlphaArrayMS[0].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[0].Value = 0.13;
                    OffsetFilterAlphaArrayMS[1].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[1].Value = 0.13;
                    OffsetFilterAlphaArrayMS[2].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[2].Value = 0.13;
                    OffsetFilterAlphaArrayMS[3].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[3].Value = 0.13;
                    OffsetFilterAlphaArrayMS[4].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[4].Value = 0.13;
                    OffsetFilterAlphaArrayMS[5].DefaultValue = 0.13;
                    OffsetFilterAlphaArrayMS[5].Value = 0.13;

                    // The six relative limits are the same as in every other table, -58, -62, -65,
                    // -73, -73, -73.
                    CarRelativeLimitBS[0].DefaultValue = -58.0;
                    CarRelativeLimitBS[0].Value = -58.0;
                    CarRelativeLimitBS[1].DefaultValue = -62.0;
                    CarRelativeLimitBS[1].Value = -62.0;
                    CarRelativeLimitBS[2].DefaultValue = -65.0;
                    CarRelativeLimitBS[2].Value = -65.0;
                    CarRelativeLimitBS[3].DefaultValue = -73.0;
                    CarRelativeLimitBS[3].Value = -73.0;
                    CarRelativeLimitBS[4].DefaultValue = -73.0;
                    CarRelativeLimitBS[4].Value = -73.0;
                    CarRelativeLimitBS[5].DefaultValue = -73.0;
                    CarRelativeLimitBS[5].Value = -73.0;

                    CarRelativeLimitMS[0].DefaultValue = -58.0;
                    CarRelativeLimitMS[0].Value = -58.0;
                    CarRelativeLimitMS[1].DefaultValue = -62.0;
                    CarRelativeLimitMS[1].Value = -62.0;
                    CarRelativeLimitMS[2].DefaultValue = -65.0;
                    CarRelativeLimitMS[2].Value = -65.0;
                    CarRelativeLimitMS[3].DefaultValue = -73.0;
                    CarRelativeLimitMS[3].Value = -73.0;
                    CarRelativeLimitMS[4].DefaultValue = -73.0;
                    CarRelativeLimitMS[4].Value = -73.0;
                    CarRelativeLimitMS[5].DefaultValue = -73.0;
                    CarRelativeLimitMS[5].Value = -73.0;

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

                    // Off, as for J83A; only Value changes.
                    m_limitTest.Value = false;

                    // 30e6 is five times the 6e6 spacing, the same multiple J83A uses with 40e6
                    // over 8e6.
                    Span.DefaultValue = 30000000.0;
                    Span.Value = 30000000.0;

                    break;
            }

            // Runs after the switch for every path, including an unmatched standard or a J83B
            // demod type with no table. Reference-carrier entries 0 and 1 get 474.00e6 as both
            // default and value, and entries from index 2 on are not touched.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 474.00e6;
            m_referenceCarrierFrequencyArray[0].Value = 474.00e6;
            m_referenceCarrierFrequencyArray[1].DefaultValue = 474.00e6;
            m_referenceCarrierFrequencyArray[1].Value = 474.00e6;
        }
    }
}
