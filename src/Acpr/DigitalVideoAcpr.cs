/*
 * Sets up an adjacent channel power measurement for digital video signals on top of
 * AcprMeasurement, adding its own serializers, state factory, dependency rules and
 * bandwidth-driven defaults. The constructor registers a channel plan serializer, and the
 * overridden setup hooks add the results serializer and dependency information. Initialize
 * subscribes to the "Radio BW" parameter. Whenever that parameter changes, and after every preset,
 * the carrier spacing, noise bandwidth, offset, integration bandwidth, span and reference carrier
 * parameters are rewritten to match the selected bandwidth. That rewrite runs inside a deferred
 * dependency resolution, after which the measurement is aborted and restarted.
 */
using System;
using BriroDor.Application;
using BriroDor.Instrument;
using BriroDor.Serialize;
using Xsa.Measurement.Core;
using Keysight.SA.Measurements;

namespace BriroDor.Measurements.Acpr
{
    #region DigitalVideoAcpr

    /// <summary>
    /// Ties a measurement's carrier and offset layout to the current radio bandwidth, so that
    /// changing the bandwidth re-derives the spacing, filters and span instead of leaving values
    /// sized for another bandwidth.
    /// </summary>
    public class DigitalVideoAcpr : AcprMeasurement
    {
        /// <summary>
        /// All arguments go straight to the base constructor, with 12 carriers by default; the base
        /// is expected to have built DataDictionary and ParentApplication before the body reads
        /// them.
        /// </summary>
        public DigitalVideoAcpr(IApplication parent, IMeasConfig measConfig, MeasMode measMode, int numberOfCarriers = 12) :
            base(parent, measConfig, measMode, numberOfCarriers)
        {

            // The channel plan serializer reads and writes through the same DataDictionary the
            // measurement uses, and is tagged with the application's SCPI name.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            // Registering under DVChanPlan lets the generic serializer collection handle the
            // channel plan alongside the other data containers; the field keeps a direct reference
            // to the same instance.
            DataSerializers.Add(DataContainerType.DVChanPlan, m_ChanPlanSerializer);
        }

        #region Protected

        /// <summary>
        /// Runs the base creation first, because the "Phase Noise Opt" lookup below needs the
        /// parameter to already be in DataDictionary; if the lookup or cast fails, iParameter is
        /// null and the next line throws.
        /// </summary>
        protected override void CreateDataObjects(StateFactoryManager factoryManager)
        {
            base.CreateDataObjects(factoryManager);
            Keysight.SA.Data.IIntParameter iParameter = DataDictionary["Phase Noise Opt"] as Keysight.SA.Data.IIntParameter; //08/15/2011 Phase correction integration
            // The default is written before the value so that a later preset or reset also lands
            // on 3 rather than on the base default.
            iParameter.DefaultValue = 3;
            iParameter.Value = iParameter.DefaultValue;
            // new up one and add it to the factory manager.  Do not need to hold a reference to it.
            StateFactoryManager factoryManager2 = new StateFactoryManager(DataDictionary, ScpiExtender);
            // The second manager is built over the same DataDictionary and ScpiExtender, so the
            // common digital video state factory registered here acts on the parameters this
            // measurement shares.
            factoryManager2.Add(new DVBCommonStateFactory(DataDictionary), true);
        }

        /// <summary>
        /// Builds the results serializer from a fixed list of parameter names, and registers it as
        /// the measurement results container.
        /// </summary>
        protected override void ConstructResultSerializer()
        {
            // The names are DataDictionary keys, and their order is significant: the serializer
            // handles them in sequence, so dependent parameters must come after the parameters
            // they depend on.
            string[] names = new string[] 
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
                    //ACP referece carrier state must be define before ACP reference carrier, or the bug soluted in serializer will appear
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

            // The serializer gets the display lock, the name list, the dictionary, the SCPI name,
            // the "ACP" tag and this measurement, so it can track result state against the live
            // parameters.
            TrackingResultsSerializer serializer = new DVBTHAcprMeasResultSerializer(DisplaySyncRoot, names, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "ACP", this);

            DataSerializers.Add(DataContainerType.MeasResults, serializer);
        }

        /// <summary>
        /// Base initialization runs first so the dictionary is populated; after it, the "Radio BW"
        /// parameter is cached and its change event is wired to re-derive the bandwidth defaults.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // The cast uses `as`, so a missing or differently typed parameter yields null; the
            // handler's null check then skips the defaults, but the subscription on the next line
            // would throw first.
            m_DVBCurrentSignalBW = DataDictionary["Radio BW"] as Keysight.SA.Data.IEnumParameter;
            m_DVBCurrentSignalBW.ValueChanged += new EventHandler(DVBCurrentSignalBW_ValueChanged);
        }

        /// <summary>
        /// Adds this measurement's rules after the base ones: a centre frequency min/max rule, then
        /// the shared DVB and DVB_TH rules, all built over the same DataDictionary.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            base.AddDependencyInfos();
            _dependencyResolver.Add(new DigitalVideoAcprCurrentCFMinMaxDepInfo(this.DataDictionary));
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, this.DataDictionary);
            DVB_THUtilities.AddDependencyInfo(_dependencyResolver, this.DataDictionary, this);
        }

        /// <summary>
        /// A preset restores parameter defaults from the base, so the bandwidth handler is replayed
        /// afterwards to put back the values that belong to whatever "Radio BW" now holds.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            DVBCurrentSignalBW_ValueChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Private

        /// <summary>
        /// Change handler for "Radio BW", also called directly after a preset; it rewrites the
        /// bandwidth defaults and then always restarts the measurement.
        /// </summary>
        private void DVBCurrentSignalBW_ValueChanged(object sender, EventArgs e)
        {
            if (m_DVBCurrentSignalBW != null)
            {
                // If some caller already deferred resolution, the writes simply join that batch
                // and the caller's own Resolve settles them; calling Resolve here would end the
                // caller's deferral too early.
                if (DependencyResolver.IsDeferResolve)
                {
                    SetMeasurementDefault_DVBTH();
                }
                else
                {
                    // Otherwise the many writes are bracketed by DeferResolve and Resolve, so
                    // dependencies are settled once after the whole set instead of after each
                    // single write.
                    DependencyResolver.DeferResolve();
                    SetMeasurementDefault_DVBTH();
                    DependencyResolver.Resolve();
                }
            }

            // Runs even when the cached parameter is null, so any trace taken with the old
            // settings is discarded.
            AbortAndRestart();
        }

        /// <summary>
        /// Maps the selected radio bandwidth to a full set of carrier and offset parameters. Each
        /// parameter gets both DefaultValue and Value, so a later reset keeps the
        /// bandwidth-specific figure. Every case follows the same pattern. Carrier spacing equals
        /// the bandwidth, offset 0 equals the spacing, and offset 1 is twice the spacing. The noise
        /// and integration bandwidths share one narrower figure, and the span is five spacings. For
        /// example, BW_8 gives 8 MHz spacing, offsets of 8 and 16 MHz, 7.61 MHz noise and
        /// integration bandwidths, and a 40 MHz span.
        /// </summary>
        private void SetMeasurementDefault_DVBTH()
        {
            // The raw enum parameter value is cast to the mode setup's bandwidth enum; a value
            // matching none of the six cases below falls through the switch and changes nothing
            // but the reference carrier frequencies.
            StateFactoryDigitalVideoModeSetup.enumRadioBW eRadioBW = (StateFactoryDigitalVideoModeSetup.enumRadioBW)m_DVBCurrentSignalBW.Value;
            switch (eRadioBW)
            {
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_5:
                    // The loop writes carrier indices 0 to 11 in both the BS and MS arrays,
                    // whatever carrier count was passed to the constructor.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 5E6;
                        CarrierSpacingBS[i].Value = 5E6;
                        CarrierSpacingMS[i].DefaultValue = 5E6;
                        CarrierSpacingMS[i].Value = 5E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 4.75E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 4.75E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 4.75E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 4.75E6;
                    }
                    // Only offsets 0 and 1 are set; any higher offset indices keep their previous
                    // values.
                    OffsetFrequencyBS[0].DefaultValue = 5E6;
                    OffsetFrequencyBS[0].Value = 5E6;
                    OffsetFrequencyBS[1].DefaultValue = 1E7;
                    OffsetFrequencyBS[1].Value = 1E7;
                    OffsetFrequencyMS[0].DefaultValue = 5E6;
                    OffsetFrequencyMS[0].Value = 5E6;
                    OffsetFrequencyMS[1].DefaultValue = 1E7;
                    OffsetFrequencyMS[1].Value = 1E7;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 4.75E6;
                    OffsetIntegrationBandWidthBS[0].Value = 4.75E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 4.75E6;
                    OffsetIntegrationBandWidthBS[1].Value = 4.75E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 4.75E6;
                    OffsetIntegrationBandWidthMS[0].Value = 4.75E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 4.75E6;
                    OffsetIntegrationBandWidthMS[1].Value = 4.75E6;
                    // 25 MHz is five times the 5 MHz spacing, which covers the carrier plus the
                    // two offsets on each side.
                    Span.DefaultValue = 25E6;
                    Span.Value = 25E6;
                    break;

                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_6:
                    // 6 MHz plan: 5.71 MHz noise and integration bandwidths, offsets at 6 and 12
                    // MHz, span 30 MHz.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 6.0E6;
                        CarrierSpacingBS[i].Value = 6.0E6;
                        CarrierSpacingMS[i].DefaultValue = 6.0E6;
                        CarrierSpacingMS[i].Value = 6.0E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 5.71E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 5.71E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 5.71E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 5.71E6;
                    }
                    OffsetFrequencyBS[0].DefaultValue = 6.0E6;
                    OffsetFrequencyBS[0].Value = 6.0E6;
                    OffsetFrequencyBS[1].DefaultValue = 1.2E7;
                    OffsetFrequencyBS[1].Value = 1.2E7;
                    OffsetFrequencyMS[0].DefaultValue = 6.0E6;
                    OffsetFrequencyMS[0].Value = 6.0E6;
                    OffsetFrequencyMS[1].DefaultValue = 1.2E7;
                    OffsetFrequencyMS[1].Value = 1.2E7;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 5.71E6;
                    OffsetIntegrationBandWidthBS[0].Value = 5.71E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 5.71E6;
                    OffsetIntegrationBandWidthBS[1].Value = 5.71E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 5.71E6;
                    OffsetIntegrationBandWidthMS[0].Value = 5.71E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 5.71E6;
                    OffsetIntegrationBandWidthMS[1].Value = 5.71E6;
                    Span.DefaultValue = 30E6;
                    Span.Value = 30E6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_7:
                    // 7 MHz plan: 6.66 MHz noise and integration bandwidths, offsets at 7 and 14
                    // MHz, span 35 MHz.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 7.0E6;
                        CarrierSpacingBS[i].Value = 7.0E6;
                        CarrierSpacingMS[i].DefaultValue = 7.0E6;
                        CarrierSpacingMS[i].Value = 7.0E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 6.66E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 6.66E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 6.66E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 6.66E6;
                    }
                    OffsetFrequencyBS[0].DefaultValue = 7.0E6;
                    OffsetFrequencyBS[0].Value = 7.0E6;
                    OffsetFrequencyBS[1].DefaultValue = 1.4E7;
                    OffsetFrequencyBS[1].Value = 1.4E7;
                    OffsetFrequencyMS[0].DefaultValue = 7.0E6;
                    OffsetFrequencyMS[0].Value = 7.0E6;
                    OffsetFrequencyMS[1].DefaultValue = 1.4E7;
                    OffsetFrequencyMS[1].Value = 1.4E7;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 6.66E6;
                    OffsetIntegrationBandWidthBS[0].Value = 6.66E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 6.66E6;
                    OffsetIntegrationBandWidthBS[1].Value = 6.66E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 6.66E6;
                    OffsetIntegrationBandWidthMS[0].Value = 6.66E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 6.66E6;
                    OffsetIntegrationBandWidthMS[1].Value = 6.66E6;
                    Span.DefaultValue = 35E6;
                    Span.Value = 35E6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8:
                    // 8 MHz plan: 7.61 MHz noise and integration bandwidths, offsets at 8 and 16
                    // MHz, span 40 MHz.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 8.0E6;
                        CarrierSpacingBS[i].Value = 8.0E6;
                        CarrierSpacingMS[i].DefaultValue = 8.0E6;
                        CarrierSpacingMS[i].Value = 8.0E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 7.61E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 7.61E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 7.61E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 7.61E6;
                    }
                    OffsetFrequencyBS[0].DefaultValue = 8.0E6;
                    OffsetFrequencyBS[0].Value = 8.0E6;
                    OffsetFrequencyBS[1].DefaultValue = 1.6E7;
                    OffsetFrequencyBS[1].Value = 1.6E7;
                    OffsetFrequencyMS[0].DefaultValue = 8.0E6;
                    OffsetFrequencyMS[0].Value = 8.0E6;
                    OffsetFrequencyMS[1].DefaultValue = 1.6E7;
                    OffsetFrequencyMS[1].Value = 1.6E7;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 7.61E6;
                    OffsetIntegrationBandWidthBS[0].Value = 7.61E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 7.61E6;
                    OffsetIntegrationBandWidthBS[1].Value = 7.61E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 7.61E6;
                    OffsetIntegrationBandWidthMS[0].Value = 7.61E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 7.61E6;
                    OffsetIntegrationBandWidthMS[1].Value = 7.61E6;
                    Span.DefaultValue = 40E6;
                    Span.Value = 40E6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7:
                    // 1.7 MHz plan: 1.54 MHz noise and integration bandwidths, offsets at 1.7 and
                    // 3.4 MHz, and a span of 5 × 1.7 = 8.5 MHz.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 1.7E6;
                        CarrierSpacingBS[i].Value = 1.7E6;
                        CarrierSpacingMS[i].DefaultValue = 1.7E6;
                        CarrierSpacingMS[i].Value = 1.7E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 1.54E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 1.54E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 1.54E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 1.54E6;
                    }
                    OffsetFrequencyBS[0].DefaultValue = 1.7E6;
                    OffsetFrequencyBS[0].Value = 1.7E6;
                    OffsetFrequencyBS[1].DefaultValue = 3.4E6;
                    OffsetFrequencyBS[1].Value = 3.4E6;
                    OffsetFrequencyMS[0].DefaultValue = 1.7E6;
                    OffsetFrequencyMS[0].Value = 1.7E6;
                    OffsetFrequencyMS[1].DefaultValue = 3.4E6;
                    OffsetFrequencyMS[1].Value = 3.4E6;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 1.54E6;
                    OffsetIntegrationBandWidthBS[0].Value = 1.54E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 1.54E6;
                    OffsetIntegrationBandWidthBS[1].Value = 1.54E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 1.54E6;
                    OffsetIntegrationBandWidthMS[0].Value = 1.54E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 1.54E6;
                    OffsetIntegrationBandWidthMS[1].Value = 1.54E6;
                    Span.DefaultValue = 8.5E6;
                    Span.Value = 8.5E6;
                    break;
                case StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10:
                    // 10 MHz plan: 9.51 MHz noise and integration bandwidths, offsets at 10 and 20
                    // MHz, span 50 MHz.
                    for (int i = 0; i < 12; i++)
                    {
                        CarrierSpacingBS[i].DefaultValue = 10.0E6;
                        CarrierSpacingBS[i].Value = 10.0E6;
                        CarrierSpacingMS[i].DefaultValue = 10.0E6;
                        CarrierSpacingMS[i].Value = 10.0E6;
                        CarrierMeasurementNoiseBandwidthBS[i].DefaultValue = 9.51E6;
                        CarrierMeasurementNoiseBandwidthBS[i].Value = 9.51E6;
                        CarrierMeasurementNoiseBandwidthMS[i].DefaultValue = 9.51E6;
                        CarrierMeasurementNoiseBandwidthMS[i].Value = 9.51E6;
                    }
                    OffsetFrequencyBS[0].DefaultValue = 1E7;
                    OffsetFrequencyBS[0].Value = 1E7;
                    // 20000000 is written as an integer literal here but converts to the same 20
                    // MHz as 2E7.
                    OffsetFrequencyBS[1].DefaultValue = 20000000;
                    OffsetFrequencyBS[1].Value = 20000000;
                    OffsetFrequencyMS[0].DefaultValue = 1E7;
                    OffsetFrequencyMS[0].Value = 1E7;
                    OffsetFrequencyMS[1].DefaultValue = 20000000;
                    OffsetFrequencyMS[1].Value = 20000000;
                    OffsetIntegrationBandWidthBS[0].DefaultValue = 9.51E6;
                    OffsetIntegrationBandWidthBS[0].Value = 9.51E6;
                    OffsetIntegrationBandWidthBS[1].DefaultValue = 9.51E6;
                    OffsetIntegrationBandWidthBS[1].Value = 9.51E6;
                    OffsetIntegrationBandWidthMS[0].DefaultValue = 9.51E6;
                    OffsetIntegrationBandWidthMS[0].Value = 9.51E6;
                    OffsetIntegrationBandWidthMS[1].DefaultValue = 9.51E6;
                    OffsetIntegrationBandWidthMS[1].Value = 9.51E6;
                    Span.DefaultValue = 50E6;
                    Span.Value = 50E6;
                    break;
            }

            // These lines run after the switch for every bandwidth, including unmatched ones, and
            // set the first two reference carrier frequencies to 474 MHz.
            m_referenceCarrierFrequencyArray[0].DefaultValue = 4.74E8;
            m_referenceCarrierFrequencyArray[0].Value = 4.74E8;       
            m_referenceCarrierFrequencyArray[1].DefaultValue = 4.74E8;
            m_referenceCarrierFrequencyArray[1].Value = 4.74E8;		   
        }

        /// <summary>
        /// Cached "Radio BW" parameter, assigned in Initialize; it drives the switch above and
        /// stays null if the lookup does not yield an enum parameter.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_DVBCurrentSignalBW;
        /// <summary>
        /// The same instance is registered in DataSerializers under DVChanPlan in the constructor.
        /// </summary>
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        #endregion

    }
    #endregion
}
