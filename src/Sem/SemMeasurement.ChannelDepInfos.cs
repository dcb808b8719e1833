/*
 * Registers the SEM measurement's dependency infos with DependencyResolver, grouped by concern:
 * microwave path, preselector, attenuation, trigger, gate, span and the BTS and MS reference
 * channels. Each dependency info is built over parameters from DataDictionary or this class's
 * channel arrays, and usually takes a list of other dependency infos (by type or by name) as
 * triggers plus its own name, which later infos can list as a trigger in turn. The
 * reference-channel setup builds a chain for each channel: span feeds RBW, RBW feeds VBW, these
 * feed the sweep-time and FFT-time limits, and the limits feed sweep time. The MS dependency infos
 * are also handed their BTS or reference-channel counterparts and the IsRadioDeviceBtsOnly flag or
 * a copy object chosen by it.
 */
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Data;
using BriroDor.Utils;
using BriroDor.Vsa;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Vsa.Measurement;
using BriroDor.Vsa.UI;
using Agilent.TMFramework.InstrumentIO;
using Common.DR;
using InstConfiguration;
using Keysight.Dca.Hooks;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using static Keysight.SA.Data.DataParameterFactory;
using BriroDor.Platform.Database;

namespace BriroDor.Measurements.Sem
{
    using Common;
    using Display;
    using static Constants.ChannelPowerMode;
    using AccessorsHelper = MeasCore.Common.AccessorsHelper;
    using FactoryMethods = MeasCore.Common.FactoryMethods;
    using Utility = global::Common.Utility;

    public partial class SemMeasurement : BriroDor.Application.MeasurementBase
    {
        #region Microwave Path Control Information
        /// <summary>
        /// Adds the microwave-path dependency infos through MicrowavePathStateUtility, passing this
        /// measurement, a null argument, two true flags and one extra low-band switch bypass
        /// dependency info.
        /// </summary>
        protected virtual void AddMicrowavePathDepInfos()
        {
            // Trigger types for the low-band switch bypass dependency info: preamp state, preamp
            // band, center frequency and total span.
            Type[] triggerTypes = new Type[] {
                        typeof(InternalPreampOnOffDepInfo),
                        typeof(InternalPreampBandDepInfo),
                        typeof(CenterFreqDepInfo),
                        typeof(TotalSpanDepInfo)
                    };

            // The low-band switch bypass dependency info is built here and handed to the utility
            // as its last argument, so it is registered along with the common ones.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(
                DependencyResolver,
                this,
                null,
                true,
                true,

                new LowBandSwitchBypassCFSpanDepInfo(DataDictionary, triggerTypes)
                );
        }
        #endregion

        #region Preselector
        /// <summary>
        /// Registers the two preselector-band dependency infos, both computed from m_OffsetMaxSpan
        /// and DataDictionary.
        /// </summary>
        protected virtual void AddPreselectorDepInfo()
        {
            // Triggered by center frequency and the upper-side max span.
            this.DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, m_OffsetMaxSpan, new Type[] { typeof(CenterFreqDepInfo), typeof(UpperSideMaxSpanDepInfo) }));
            // Uses the same two triggers as the band-zero check plus the RF input port, so a
            // change of input port also re-evaluates it.
            this.DependencyResolver.Add(new IsHyraxBandDepInfo(DataDictionary, m_OffsetMaxSpan, new Type[] { typeof(CenterFreqDepInfo), typeof(UpperSideMaxSpanDepInfo), typeof(RFInputPortDepInfo) }));

        }
        #endregion

        #region Attenuation
        /// <summary>
        /// Attenuation setup is done in three AttenParamFactory calls: the attenuation dependency
        /// infos proper, pre-adjust auto attenuation, then abort-and-restart handling tied to this
        /// measurement.
        /// </summary>
        protected virtual void AddAttenDepInfos()
        {
            // The two trigger arrays differ only in their third entry: the first also reacts to
            // the internal preamp state, the second to the electronic attenuator state. Both react
            // to center frequency and the upper-side max span.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, DependencyResolver,
                DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                m_OffsetMaxSpan,
                DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),

                new Type[] { typeof(CenterFreqDepInfo), typeof(UpperSideMaxSpanDepInfo), typeof(InternalPreampOnOffDepInfo) },
                new Type[] { typeof(CenterFreqDepInfo), typeof(UpperSideMaxSpanDepInfo), typeof(ElecAttenOnDepInfo) },
                null);
            // Also takes m_OffsetMaxSpan, matching the span source used for the attenuation and
            // preselector dependency infos.
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_OffsetMaxSpan);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
        }
        #endregion

        #region Trigger
        protected virtual void AddTriggerDependencyInfo()
        {
            // The four boolean flags are passed to TriggerDepFactory as they are and select which
            // trigger dependencies it adds.
            TriggerDepFactory.AddDeps(this.DependencyResolver, _dataDictionary, true, false, true, true);
        }
        #endregion

        #region Gate
        /// <summary>
        /// Registers the gate dependency infos; which set is used depends on the measurement mode
        /// read when this runs.
        /// </summary>
        protected virtual void AddGateDependencyInfo()
        {
            // The mode is read once from m_measMode at registration time, so the choice of gate
            // dependency infos below follows the mode current at that moment.
            MeasMode measMode = (MeasMode)m_measMode.Value;

            // Outside CDMA1XEVDO mode the four generic gate state, delay, length and source
            // dependency infos are used; in CDMA1XEVDO mode mode-specific replacements are
            // registered instead, together with the radio device, predefined interval/offset,
            // physical layer subtype, gate view state and restart dependency infos.
            if (measMode != MeasMode.CDMA1XEVDO)
            {
                this.DependencyResolver.Add(new GateStateDepInfo(DataDictionary));
                this.DependencyResolver.Add(new GateDelayDepInfo(DataDictionary));
                this.DependencyResolver.Add(new GateLengthDepInfo(DataDictionary));
                this.DependencyResolver.Add(new GateSourceDepInfo(DataDictionary));
            }
            else //CDMA1XEVDO mode
            {
                // Radio Device
                this.DependencyResolver.Add(new CDMA1XEVDO_Mode_RadioDeviceDepInfo(DataDictionary));

                // Predefined Gate Interval and Offset
                this.DependencyResolver.Add(new CDMA1XEVDO_Mode_PreDefinedIntervalOffsetDepInfo(DataDictionary, this));

                // Physical Layer Subtype
                this.DependencyResolver.Add(new CDMA1XEVDO_Mode_PhysicalLayerSubTypeDepInfo(DataDictionary));

                // Gate state and gate delay here are given this measurement as well as
                // DataDictionary, unlike the generic versions above.
                this.DependencyResolver.Add(new CDMA1XEVDOGateStateDepInfo(DataDictionary, this));
                this.DependencyResolver.Add(new CDMA1XEVDOGateDelayDepInfo(DataDictionary, this));
                // NUM_OF_OFFSETS is passed so the gate length is handled per offset.
                this.DependencyResolver.Add(new CDMA1XEVDO_SEM_GateLengthDepInfo(DataDictionary, NUM_OF_OFFSETS));
                this.DependencyResolver.Add(new CDMA1XEVDOGateViewStateDepInfo(DataDictionary));
                this.DependencyResolver.Add(new CDMA1XEVDOGateSourceDepInfo(DataDictionary));
                this.DependencyResolver.Add(new StateFactory_CDMA1XEVDO_ModeModeGateRestartDepInfo(this));
                this.DependencyResolver.Add(new StateFactory_CDMA1XEVDO_ModeModeRestartDepInfo(this));
            }
            // From here on the dependency infos are registered in both modes.
            this.DependencyResolver.Add(new GateViewDepInfo(DataDictionary));
            // Gate-view sweep time also needs the internal sweep point count from DataDictionary.
            this.DependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary, DataDictionary.SafeGet<IIntParameter>("internalSweepPoints")));
            this.DependencyResolver.Add(new GateViewStartTimeDepInfo(DataDictionary));
            this.DependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));
            this.DependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            this.DependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            this.DependencyResolver.Add(new GateMethodDepInfo(DataDictionary));
            // The SEM-specific gate dependency infos from here on take NUM_OF_OFFSETS, so they
            // cover every offset rather than a single value.
            this.DependencyResolver.Add(new SemGateReferenceDepInfo(DataDictionary, NUM_OF_OFFSETS));
            this.DependencyResolver.Add(new SemGateMinFastDepInfo(DataDictionary, NUM_OF_OFFSETS));
            this.DependencyResolver.Add(new SemCompensatedGateDelayDepInfo(DataDictionary, NUM_OF_OFFSETS));
            // Unlike the others, the compensated gate length dependency info is built from this
            // measurement instead of DataDictionary.
            this.DependencyResolver.Add(new SemCompensatedGateLengthDepInfo(this, NUM_OF_OFFSETS));
            this.DependencyResolver.Add(new SemGateHoldoffDepInfo(DataDictionary, NUM_OF_OFFSETS));
            this.DependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
            this.DependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            this.DependencyResolver.Add(new SemGateFilterTypeDepInfo(DataDictionary, NUM_OF_OFFSETS));
        }
        #endregion

        /// <summary>
        /// Registers one dependency info that recomputes total span whenever any of the listed
        /// offset or reference-channel settings changes.
        /// </summary>
        protected virtual void AddSpanDependencyInfo()
        {
            // Covers both the BTS and MS offset stop frequency, state, side, RBW list and
            // measurement bandwidth, the two reference-channel acquisition spans, the offset
            // frequency definition array and the radio device index; 14 names in all.
            string[] spanTriggerNames = {
                "OffsetStopFrequencyDepInfo_BTS",
                "OffsetStateDepInfo_BTS",
                "OffsetSideDepInfo_BTS",
                "OffsetResBwListParamArrayDepInfo_BTS",
                "OffsetMeasBwDepInfo_BTS",
                "AcquisitionSpanDepInfo_BtsRefCh",
                "OffsetStopFrequencyDepInfo_MS",
                "OffsetStateDepInfo_MS",
                "OffsetSideDepInfo_MS",
                "OffsetResBwListParamArrayDepInfo_MS",
                "OffsetMeasBwDepInfo_MS",
                "AcquisitionSpanDepInfo_MsRefCh",
                "OffsetFreqDefineArrayDepInfo",
                "RadioDeviceIndexDepInfo"
            };
            // Its own name is the same text as the TotalSpanDepInfo type used as a trigger in
            // AddMicrowavePathDepInfos.
            DependencyResolver.Add(new VariousSpanChangeDepInfo(DataDictionary, spanTriggerNames, "TotalSpanDepInfo"));
        }

        /// <summary>
        /// Builds the BTS chain first and then the MS chain. Several MS dependency infos take BTS
        /// or reference-channel parameters, and the MS sweep type reuses the btsSweepTypeAuto
        /// local, so the BTS part must come first.
        /// </summary>
        protected virtual void AddReferenceChannelDependencyInfo()
        {
            #region BTS SPAN
            // with no triggering
            DependencyResolver.Add(new InstigationDepInfo(m_ChanSpan[RefChannelIndex], "AcquisitionSpanDepInfo_BtsRefCh"));
            #endregion

            #region BTS RBW
            // The VBW/RBW ratio and its auto flag are registered as a pair, each given both
            // parameters.
            DependencyResolver.Add(new VbwRbwRatioDepInfo(m_ChanVbwRbwRatio[RefChannelIndex], m_ChanVbwRbwRatioAuto[RefChannelIndex], "VbwRbwRatioDepInfo_BtsRefCh"));
            DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[RefChannelIndex], m_ChanVbwRbwRatioAuto[RefChannelIndex], "VbwRbwRatioAutoDepInfo_BtsRefCh"));
            DependencyResolver.Add(new RbwAutoDepInfo(m_ChanResBWAuto[RefChannelIndex], "RbwAutoDepInfo_BtsRefCh"));
            string[] btsRbwTriggerNames = { "AcquisitionSpanDepInfo_BtsRefCh", "RbwAutoDepInfo_BtsRefCh", "ChanRbwFilterTypeDepInfoBTS" };
            // RBW is derived from the channel span via m_SpanRbwRatio unless RBW auto is off. It
            // is re-evaluated on span, RBW auto or RBW filter-type changes. The final false is the
            // same position where the MS version passes IsRadioDeviceBtsOnly.
            DependencyResolver.Add(new RbwDepInfo(m_ChanResBW[RefChannelIndex], m_ChanSpan[RefChannelIndex], m_SpanRbwRatio, m_ChanResBWAuto[RefChannelIndex], btsRbwTriggerNames, "RbwDepInfo_BtsRefCh", DataDictionary, false));
            #endregion //BTS RBW

            #region BTS VBW
            // VBW follows RBW through the VBW/RBW ratio, so it lists the RBW dependency info as a
            // trigger along with its own auto flag and the ratio.
            string[] BtsVbwTriggerNames = { "RbwDepInfo_BtsRefCh", "VbwAutoDepInfo_BtsRefCh", "VbwRbwRatioDepInfo_BtsRefCh" };
            DependencyResolver.Add(new VbwAutoDepInfo(m_ChanVideoBWAuto[RefChannelIndex], "VbwAutoDepInfo_BtsRefCh"));
            DependencyResolver.Add(new VbwDepInfo(m_ChanVideoBW[RefChannelIndex], m_ChanVbwRbwRatio[RefChannelIndex], m_ChanResBW[RefChannelIndex], m_ChanVideoBWAuto[RefChannelIndex], BtsVbwTriggerNames, "VbwDepInfo_BtsRefCh"));
            #endregion //BTS VBW

            #region BTS IntegBW
            var IntegBwBasedTriggers0 = new[] { "AcquisitionSpanDepInfo_BtsRefCh", "RrcFilterDepInfo", "FilterAlphaDepInfo" };
            // The integration bandwidth is tied to the channel span and also reacts to the RRC
            // filter and its alpha.
            DependencyResolver.Add(new ChanIntegBWDepInfo(DataDictionary, m_ChanIntegBW[RefChannelIndex], m_ChanSpan[RefChannelIndex], m_RrcFilter, m_FilterAlpha, IntegBwBasedTriggers0, "ChanIntegBWBTSDepInfo", false));
            #endregion

            #region BTS RBW Filter
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[RefChannelIndex], DataDictionary, "ChanRbwFilterTypeDepInfoBTS"));
            #endregion

            #region BTS Sweep Points
            string[] sweepPointsTrigger0 = { "AcquisitionSpanDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", "OffsetStateDepInfo_BTS", "OffsetStopFrequencyDepInfo_BTS" };
            // Sweep points are derived from the BTS offset start/stop frequencies, states, RBWs
            // and measurement bandwidths plus the channel span. The literals 2001 and 0 are passed
            // to SemSweepPointsDepInfo unchanged.
            DependencyResolver.Add(new SemSweepPointsDepInfo(m_sweepPointsBts[(int)UeRefChannelTypeEnum.BTS], m_OffsetStartFrequencyArrayBTS, m_OffsetStopFrequencyArrayBTS, m_OffsetStateArrayBTS, m_OffsetResolutionBWArrayBTS, m_OffsetMeasBWArrayBTS, m_ChanSpan[(int)UeRefChannelTypeEnum.BTS], 2001, 0, sweepPointsTrigger0, "SweepPointsDepInfo_BtsRefCh"));
            DependencyResolver.Add(new SweepTimeAutoDepInfo(m_ChanSweepTimeAuto[RefChannelIndex], "SweepTimeAutoDepInfo_BtsRefCh"));
            // Registers the BTS sweep-time limit, FFT-time limit and sweep-time dependency infos,
            // which the uncalibrated-segment check on the next line lists as triggers.
            AddRefChannelBtsSweepTimeDependencyInfo();
            // Watches only element 0 of the BTS uncal array and registers under the name
            // OffsetMeasUncalArrayBTS0. One trigger, SweepTypeDepInfo_BtsRefCh, is only added
            // further down, so registration order here does not follow trigger order.
            DependencyResolver.Add(new MeasUncalSegmentDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayBTS")[0], DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.BTS], DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.BTS], m_ChanSweepTime[(int)UeRefChannelTypeEnum.BTS], m_ChanSweepType[(int)UeRefChannelTypeEnum.BTS], new string[] { "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh", "SweepTimeDepInfo_BtsRefCh", "SweepTypeDepInfo_BtsRefCh" }, "OffsetMeasUncalArrayBTS0", _loCanSweep));
            #endregion //BTS Sweep Points

            #region BTS Sweep Type
            string[] btsSweepTypeTriggerNames = { "AcquisitionSpanDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", "ChanRbwFilterTypeDepInfoBTS", "ChannelDetectorDepInfo", "SweepTypeAutoDepInfo_BtsRefCh", "SweepTypeRuleDepInfo", "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh", "SweepTimeAutoDepInfo_BtsRefCh" };
            // Kept in a local because the MS sweep-type dependency infos below also take this BTS
            // auto flag.
            IBooleanParameter btsSweepTypeAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[RefChannelIndex];
            // Sweep type is chosen from span, RBW, RBW filter type, detector, the auto flags, the
            // sweep-type rule, the sweep-time limit and the estimated FFT time. It re-evaluates
            // whenever any of the nine listed triggers changes.
            DependencyResolver.Add(new ChanSweepTypeDepInfo(m_ChanSweepType[RefChannelIndex], DataDictionary, m_ChanSpan[RefChannelIndex], m_ChanResBW[RefChannelIndex], m_ChanRbwFilterType[RefChannelIndex], m_ChannelDetector,
                btsSweepTypeAuto, m_ChanSweepTimeAuto[RefChannelIndex], _SweepTypeRule, DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[RefChannelIndex], DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[RefChannelIndex], btsSweepTypeTriggerNames, "SweepTypeDepInfo_BtsRefCh"));
            // Registers the BTS sweep-type auto flag under its own name so the sweep-type
            // dependency info can list it as a trigger.
            DependencyResolver.Add(new InstigationDepInfo(btsSweepTypeAuto, "SweepTypeAutoDepInfo_BtsRefCh"));
            #endregion //BTS Sweep Type

            #region MS SPAN
            // The MS span is paired with the reference channel's span and gets
            // IsRadioDeviceBtsOnly, so the MS side can follow the reference channel when that flag
            // is true.
            DependencyResolver.Add(new InstigatorWithCopyDepInfo(DataDictionary, m_ChanSpan[(int)UeRefChannelTypeEnum.MS], m_ChanSpan[RefChannelIndex], "AcquisitionSpanDepInfo_MsRefCh", IsRadioDeviceBtsOnly));
            #endregion

            #region MS RBW
            // The SEM variants also receive the reference-channel ratio parameters, plus a copy
            // object only when IsRadioDeviceBtsOnly is true; otherwise they get null.
            DependencyResolver.Add(new SemVbwRbwRatioDepInfo(m_ChanVbwRbwRatio[(int)UeRefChannelTypeEnum.MS], m_ChanVbwRbwRatioAuto[(int)UeRefChannelTypeEnum.MS],
                "VbwRbwRatioDepInfo_MsRefCh", m_ChanVbwRbwRatio[RefChannelIndex], m_ChanVbwRbwRatioAuto[RefChannelIndex], IsRadioDeviceBtsOnly ? _copyMsToBts : null));
            DependencyResolver.Add(new SemVbwRbwRatioAutoDepInfo(m_ChanVbwRbwRatio[(int)UeRefChannelTypeEnum.MS], m_ChanVbwRbwRatioAuto[(int)UeRefChannelTypeEnum.MS],
                "VbwRbwRatioAutoDepInfo_MsRefCh", m_ChanVbwRbwRatio[RefChannelIndex], m_ChanVbwRbwRatioAuto[RefChannelIndex], IsRadioDeviceBtsOnly ? _copyMsToBts : null));
            DependencyResolver.Add(new InstigatorWithCopyDepInfo(DataDictionary, m_ChanResBWAuto[(int)UeRefChannelTypeEnum.MS], m_ChanResBWAuto[RefChannelIndex], "RbwAutoDepInfo_MsRefCh", IsRadioDeviceBtsOnly));
            string[] rbwTriggerNames = { "AcquisitionSpanDepInfo_MsRefCh", "RbwAutoDepInfo_MsRefCh", "ChanRbwFilterTypeDepInfoMS" };
            // Same derivation as the BTS RBW, but with the MS span and auto flag and with
            // IsRadioDeviceBtsOnly instead of false.
            DependencyResolver.Add(new RbwDepInfo(m_ChanResBW[(int)UeRefChannelTypeEnum.MS], m_ChanSpan[(int)UeRefChannelTypeEnum.MS], m_SpanRbwRatio, m_ChanResBWAuto[(int)UeRefChannelTypeEnum.MS], rbwTriggerNames, "RbwDepInfo_MsRefCh", DataDictionary, IsRadioDeviceBtsOnly));
            #endregion //MS RBW

            #region MS VBW
            DependencyResolver.Add(new InstigatorWithCopyDepInfo(DataDictionary, m_ChanVideoBWAuto[(int)UeRefChannelTypeEnum.MS], m_ChanVideoBWAuto[RefChannelIndex], "VbwAutoDepInfo_MsRefCh", IsRadioDeviceBtsOnly));
            string[] MsVbwTriggerNames = { "RbwDepInfo_MsRefCh", "VbwAutoDepInfo_MsRefCh", "VbwRbwRatioDepInfo_MsRefCh" };
            // Besides the MS parameters, the SEM VBW dependency info is given the BTS VBW and VBW
            // auto, plus the copy object only when IsRadioDeviceBtsOnly is true.
            DependencyResolver.Add(new SemVbwDepInfo(m_ChanVideoBW[(int)UeRefChannelTypeEnum.MS], m_ChanVbwRbwRatio[(int)UeRefChannelTypeEnum.MS],
                m_ChanResBW[(int)UeRefChannelTypeEnum.MS], m_ChanVideoBWAuto[(int)UeRefChannelTypeEnum.MS], MsVbwTriggerNames,
                "VbwDepInfo_MsRefCh", m_ChanVideoBW[(int)UeRefChannelTypeEnum.BTS], m_ChanVideoBWAuto[(int)UeRefChannelTypeEnum.BTS], IsRadioDeviceBtsOnly ? _copyMsToBts : null));
            #endregion //MS VBW

            #region MS IntegBW
            var IntegBwBasedTriggers1 = new[] { "AcquisitionSpanDepInfo_MsRefCh", "RrcFilterDepInfo", "FilterAlphaDepInfo" };
            DependencyResolver.Add(new ChanIntegBWDepInfo(DataDictionary, m_ChanIntegBW[(int)UeRefChannelTypeEnum.MS], m_ChanSpan[(int)UeRefChannelTypeEnum.MS], m_RrcFilter, m_FilterAlpha, IntegBwBasedTriggers1, "ChanIntegBWMSDepInfo", IsRadioDeviceBtsOnly));
            #endregion

            #region MS RBW Filter
            DependencyResolver.Add(new ChanRbwFilterTypeDepInfo(m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.MS], DataDictionary, "ChanRbwFilterTypeDepInfoMS"));
            #endregion

            #region MS Sweep Points
            string[] sweepPointsTrigger1 = { "AcquisitionSpanDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", "OffsetStateDepInfo_MS", "OffsetStopFrequencyDepInfo_MS" };
            // Indexes m_sweepPointsMs with the BTS enum value; the MS sweep-time and FFT-time
            // limits read the same element.
            DependencyResolver.Add(new SemSweepPointsDepInfo(m_sweepPointsMs[(int)UeRefChannelTypeEnum.BTS], m_OffsetStartFrequencyArrayMS, m_OffsetStopFrequencyArrayMS, m_OffsetStateArrayMS, m_OffsetResolutionBWArrayMS, m_OffsetMeasBWArrayMS, m_ChanSpan[(int)UeRefChannelTypeEnum.MS], 2001, 0, sweepPointsTrigger1, "SweepPointsDepInfo_MsRefCh"));
            DependencyResolver.Add(new InstigatorWithCopyDepInfo(DataDictionary, m_ChanSweepTimeAuto[(int)UeRefChannelTypeEnum.MS], m_ChanSweepTimeAuto[RefChannelIndex], "SweepTimeAutoDepInfo_MsRefCh", IsRadioDeviceBtsOnly));
            // As on the BTS side, the limits and sweep time must be registered before the
            // uncalibrated-segment check that lists them as triggers.
            AddRefChannelMsSweepTimeDependencyInfo();
            // MS counterpart of the BTS uncal check: it watches element 0 of the MS uncal array
            // and the MS limits, sweep time and sweep type.
            DependencyResolver.Add(new MeasUncalSegmentDepInfo(DataDictionary.SafeGet<IBooleanParameterArray>("OffsetMeasUncalArrayMS")[0], DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.MS], DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.MS], m_ChanSweepTime[(int)UeRefChannelTypeEnum.MS], m_ChanSweepType[(int)UeRefChannelTypeEnum.MS], new string[] { "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh", "SweepTimeDepInfo_MsRefCh", "SweepTypeDepInfo_MsRefCh" }, "OffsetMeasUncalArrayMS0", _loCanSweep));
            #endregion //MS Sweep Points

            #region MS Sweep Type
            string[] msSweepTypeTriggerNames = { "AcquisitionSpanDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", "ChanRbwFilterTypeDepInfoMS", "ChannelDetectorDepInfo", "SweepTypeAutoDepInfo_MsRefCh", "SweepTypeRuleDepInfo", "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh", "SweepTimeAutoDepInfo_MsRefCh" };
            IBooleanParameter msSweepTypeAuto = DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[(int)UeRefChannelTypeEnum.MS];
            // The single-subop variant takes the same inputs as the BTS sweep type, plus the BTS
            // sweep type, btsSweepTypeAuto and the copy object chosen by IsRadioDeviceBtsOnly.
            DependencyResolver.Add(new ChanSingleSubopSweepTypeDepInfo(m_ChanSweepType[(int)UeRefChannelTypeEnum.MS], DataDictionary, m_ChanSpan[(int)UeRefChannelTypeEnum.MS],
                m_ChanResBW[(int)UeRefChannelTypeEnum.MS], m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.MS], m_ChannelDetector, msSweepTypeAuto,
                m_ChanSweepTimeAuto[(int)UeRefChannelTypeEnum.MS], _SweepTypeRule, DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.MS],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[(int)UeRefChannelTypeEnum.MS], m_ChanSweepType[(int)UeRefChannelTypeEnum.BTS], btsSweepTypeAuto,
                IsRadioDeviceBtsOnly ? _copyMsToBts : null, msSweepTypeTriggerNames, "SweepTypeDepInfo_MsRefCh"));
            // Pairs the MS sweep-type auto flag with the BTS one rather than with a
            // reference-channel element.
            DependencyResolver.Add(new InstigatorWithCopyDepInfo(DataDictionary, msSweepTypeAuto, btsSweepTypeAuto, "SweepTypeAutoDepInfo_MsRefCh", IsRadioDeviceBtsOnly));
            #endregion //MS Sweep Type
        }

        /// <summary>
        /// The limits are registered before the root sweep time, which lists both limit names as
        /// triggers.
        /// </summary>
        protected virtual void AddRefChannelBtsSweepTimeDependencyInfo()
        {
            AddRefChannelBtsSweepTimeLimitDependencyInfo();
            AddRefChannelBtsSweepTimeRootDependencyInfo();
        }

        /// <summary>
        /// Builds the BTS sweep-time and FFT-time limit dependency infos from one shared trigger
        /// list.
        /// </summary>
        protected virtual void AddRefChannelBtsSweepTimeLimitDependencyInfo()
        {
            string[] sweepTimeLimitTrigger0 = new string[]{ "AcquisitionSpanDepInfo_BtsRefCh", "RbwDepInfo_BtsRefCh", "ChanRbwFilterTypeDepInfoBTS",
                    "VbwDepInfo_BtsRefCh", "SweepPointsDepInfo_BtsRefCh", "ChannelDetectorDepInfo", "SweepTypeRuleDepInfo",
                    typeof(CenterFreqDepInfo).Name, typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name };

            // The 11 base trigger names are copied into a new list, so adding the compensated gate
            // delay name gives 12 triggers for the sweep-time limit and leaves the base array
            // unchanged for the FFT limit.
            List<string> dynamicTrigger0 = new List<string>(sweepTimeLimitTrigger0);
            dynamicTrigger0.Add(typeof(CompensatedGateDelayDepInfo).Name);
            DependencyResolver.Add(new SweepTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.BTS],
                        DataDictionary.SafeGet<IEnumParameterArray>("ChanLOMode")[(int)UeRefChannelTypeEnum.BTS],
                        _SweepTypeRule, CenterFrequencyDataObject, m_ChanSpan[(int)UeRefChannelTypeEnum.BTS], m_ChanResBW[(int)UeRefChannelTypeEnum.BTS],
                        m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.BTS], m_ChanVideoBW[(int)UeRefChannelTypeEnum.BTS], m_sweepPointsBts[(int)UeRefChannelTypeEnum.BTS], m_ChannelDetector,
                        DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                        DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                        DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                        _sweepTimeRule, DataDictionary, dynamicTrigger0.ToArray(), "SweepTimeLimitDepInfo_BtsRefCh"));

            // A second copy of the same 11 base names gets the compensated gate length name
            // instead, so the FFT-time limit reacts to gate length rather than gate delay.
            List<string> dynamicTrigger1 = new List<string>(sweepTimeLimitTrigger0);
            dynamicTrigger1.Add(typeof(CompensatedGateLengthDepInfo).Name);
            DependencyResolver.Add(new FftTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.BTS],
                        DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[(int)UeRefChannelTypeEnum.BTS],
                        DataDictionary.SafeGet<IEnumParameterArray>("ChanLOModeFft")[(int)UeRefChannelTypeEnum.BTS],
                        _SweepTypeRule, CenterFrequencyDataObject, m_ChanSpan[(int)UeRefChannelTypeEnum.BTS], m_ChanResBW[(int)UeRefChannelTypeEnum.BTS],
                        m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.BTS], m_ChanVideoBW[(int)UeRefChannelTypeEnum.BTS], m_sweepPointsBts[(int)UeRefChannelTypeEnum.BTS], m_ChannelDetector,
                        DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                        DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                        DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                        _sweepTimeRule, DataDictionary, dynamicTrigger1.ToArray(), "FftTimeLimitDepInfo_BtsRefCh"));
        }

        /// <summary>
        /// The root sweep time is re-evaluated when the auto flag, either limit or the sweep type
        /// changes. Whether the LO can sweep is read from the platform database at registration
        /// time.
        /// </summary>
        protected virtual void AddRefChannelBtsSweepTimeRootDependencyInfo()
        {
            string[] sweepTimeTrigger0 = new string[] { "SweepTimeAutoDepInfo_BtsRefCh", "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh", "SweepTypeDepInfo_BtsRefCh" };
            DependencyResolver.Add(new SemSweepTimeDepInfo(m_ChanSweepTime[(int)UeRefChannelTypeEnum.BTS],
                m_ChanSweepTimeAuto[(int)UeRefChannelTypeEnum.BTS],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.BTS],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.BTS],
                m_ChanSweepType[(int)UeRefChannelTypeEnum.BTS],
                DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[(int)UeRefChannelTypeEnum.BTS],
                _SweepTypeRule, sweepTimeTrigger0, "SweepTimeDepInfo_BtsRefCh", PlatformUtils.LOCanSweep(_platformDatabase)));
        }

        /// <summary>
        /// MS counterpart of the BTS sweep-time setup, in the same order: limits first, then root.
        /// </summary>
        protected virtual void AddRefChannelMsSweepTimeDependencyInfo()
        {
            AddRefChannelMsSweepTimeLimitDependencyInfo();
            AddRefChannelMsSweepTimeRootDependencyInfo();
        }

        /// <summary>
        /// Same trigger construction as the BTS limits but with the MS names and MS channel
        /// parameters, except for the sweep-points element noted at the MS sweep points
        /// registration.
        /// </summary>
        protected virtual void AddRefChannelMsSweepTimeLimitDependencyInfo()
        {
            string[] sweepTimeLimitTrigger0 = new string[]{ "AcquisitionSpanDepInfo_MsRefCh", "RbwDepInfo_MsRefCh", "ChanRbwFilterTypeDepInfoMS",
                    "VbwDepInfo_MsRefCh", "SweepPointsDepInfo_MsRefCh", "ChannelDetectorDepInfo", "SweepTypeRuleDepInfo",
                    typeof(CenterFreqDepInfo).Name, typeof(GateStateDepInfo).Name, typeof(GateControlDepInfo).Name, typeof(MicrowavePathControlDepInfo).Name };
            // Copy of the 11 base names plus the compensated gate delay name.
            List<string> dynamicTrigger0 = new List<string>(sweepTimeLimitTrigger0);
            dynamicTrigger0.Add(typeof(CompensatedGateDelayDepInfo).Name);
            DependencyResolver.Add(new SweepTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.MS],
                        DataDictionary.SafeGet<IEnumParameterArray>("ChanLOMode")[(int)UeRefChannelTypeEnum.MS],
                        _SweepTypeRule, CenterFrequencyDataObject, m_ChanSpan[(int)UeRefChannelTypeEnum.MS], m_ChanResBW[(int)UeRefChannelTypeEnum.MS],
                        m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.MS], m_ChanVideoBW[(int)UeRefChannelTypeEnum.MS], m_sweepPointsMs[(int)UeRefChannelTypeEnum.BTS], m_ChannelDetector,
                        DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                        DataDictionary.SafeGet<ITimeParameter>("CompensatedGateDelay"),
                        DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                        _sweepTimeRule, DataDictionary, dynamicTrigger0.ToArray(), "SweepTimeLimitDepInfo_MsRefCh"));

            // Copy of the 11 base names plus the compensated gate length name.
            List<string> dynamicTrigger1 = new List<string>(sweepTimeLimitTrigger0);
            dynamicTrigger1.Add(typeof(CompensatedGateLengthDepInfo).Name);
            DependencyResolver.Add(new FftTimeLimitDepInfo(DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.MS],
                        DataDictionary.SafeGet<ITimeParameterArray>("ChanEstimatedFftTime")[(int)UeRefChannelTypeEnum.MS],
                        DataDictionary.SafeGet<IEnumParameterArray>("ChanLOModeFft")[(int)UeRefChannelTypeEnum.MS],
                        _SweepTypeRule, CenterFrequencyDataObject, m_ChanSpan[(int)UeRefChannelTypeEnum.MS], m_ChanResBW[(int)UeRefChannelTypeEnum.MS],
                        m_ChanRbwFilterType[(int)UeRefChannelTypeEnum.MS], m_ChanVideoBW[(int)UeRefChannelTypeEnum.MS], m_sweepPointsMs[(int)UeRefChannelTypeEnum.BTS], m_ChannelDetector,
                        DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                        DataDictionary.SafeGet<ITimeParameter>("CompensatedGateLength"),
                        DataDictionary.SafeGet<IEnumParameter>("GateControl"),
                        _sweepTimeRule, DataDictionary, dynamicTrigger1.ToArray(), "FftTimeLimitDepInfo_MsRefCh"));
        }

        /// <summary>
        /// The MS sweep time also receives the BTS sweep time and auto flag and, when
        /// IsRadioDeviceBtsOnly is true, the copy object.
        /// </summary>
        protected virtual void AddRefChannelMsSweepTimeRootDependencyInfo()
        {
            string[] sweepTimeTrigger1 = new string[] { "SweepTimeAutoDepInfo_MsRefCh", "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh", "SweepTypeDepInfo_MsRefCh" };
            DependencyResolver.Add(new SemSingleSubopSweepTimeDepInfo(m_ChanSweepTime[(int)UeRefChannelTypeEnum.MS],
                m_ChanSweepTimeAuto[(int)UeRefChannelTypeEnum.MS],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[(int)UeRefChannelTypeEnum.MS],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[(int)UeRefChannelTypeEnum.MS],
                m_ChanSweepType[(int)UeRefChannelTypeEnum.MS], DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[(int)UeRefChannelTypeEnum.MS],
                _SweepTypeRule, m_ChanSweepTime[(int)UeRefChannelTypeEnum.BTS], m_ChanSweepTimeAuto[(int)UeRefChannelTypeEnum.BTS],
                IsRadioDeviceBtsOnly ? _copyMsToBts : null, sweepTimeTrigger1, "SweepTimeDepInfo_MsRefCh", PlatformUtils.LOCanSweep(_platformDatabase)));
        }

        /// <summary>
        /// For offset i, registers the limit dependency infos and then the root sweep time,
        /// forwarding the caller-supplied dependency-info names and the isInner flag unchanged.
        /// </summary>
        protected virtual void AddOffsetBtsSweepTimeDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
        {
            // The limit step gets every name except sweepTimeDepInfoName; the root step below gets
            // that name as well, keeping the limits-before-root order used for the reference
            // channels.
            AddOffsetBtsSweepTimeLimitDependencyInfo(i, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, rbwDepInfoName, vbwDepInfoName, sweepPointsDepInfoName, sweepTimeAutoDepInfoName, isInner);
            AddOffsetBtsSweepTimeRootDependencyInfo(i, sweepTimeDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, rbwDepInfoName, vbwDepInfoName, sweepPointsDepInfoName, sweepTimeAutoDepInfoName, isInner);
        }
    }
}
