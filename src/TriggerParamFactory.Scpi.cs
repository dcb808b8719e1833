/*
 * Builds a measurement's trigger parameters and maps them to SCPI command paths. ConnectScpi
 * attaches command paths and aliases to the factory's existing parameter fields. It picks which
 * trigger groups to register from its arguments, from capability flags in m_platform and from
 * availability fields, and marks unsupported sources as disabled and invisible in the given
 * dictionary. The CreateTriggerSet overloads, CreateBbiqTriggerSet and CreateStreamMarkSet
 * allocate the slope, delay and delay-state parameters (and sometimes a level) and pass them to
 * the Fill helpers, which set keys, ranges and defaults. CreateExternalTriggerSet fills parameters
 * the caller has already allocated.
 */
using System;

using BriroDor.Application.ResourceCatalog.files;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.SA.Data;
using Keysight.SA.Dsp;

namespace BriroDor.Measurements
{
	public partial class TriggerParamFactory : BriroDor.Application.StateFactoryBase
	{
        #region Data Elements
        /// <summary>
        /// Builds a trigger set whose slope, delay and delay state come from the basic
        /// CreateTriggerSet overload. The level is a plain DoubleParameter with no amplitude unit
        /// or impedance, and FillTriggerLevel does not touch it. Its range is therefore -10000 to
        /// 10000, far wider than the ±5 that FillTriggerLevel applies, while the default stays 1.2.
        /// The level's key comes from levelName.
        /// </summary>
        private void CreateStreamMarkSet(IDataDictionary state,
            string levelName,
            string slopeName,
            string delayName,
            string delayStateName,
            out IDoubleParameter level,
            out IEnumParameter<Slope> slope,
            out ITimeParameter delay,
            out IBooleanParameter delayState)
        {
            // Slope, delay and delay state are allocated and filled here, so only the level
            // remains to be built below.
            this.CreateTriggerSet(slopeName, delayName, delayStateName,
                state, out slope,
                out delay, out delayState);

            var lvl = new DoubleParameter();
            lvl.Key = levelName;
            lvl.DisplayName = "INTERNAL Trigger Level";
            lvl.DefaultValue = 1.2;
            lvl.MinValue = -10000;
            lvl.MaxValue = 10000;
            level = lvl;
        }

        /// <summary>
        /// Registers SCPI paths for every trigger parameter the current configuration supports.
        /// measNode chooses the command layout: null or empty means the general trigger block,
        /// "RTSA" adds the :APTRigger commands and drops the auto-trigger and EGATe forms, and any
        /// other value only gets a node-specific source alias. m_triggerSource and the availability
        /// fields are dereferenced directly, so they must already be built.
        /// </summary>
        protected void ConnectScpi(IDataDictionary dict, string measNode, bool videoAvailable, bool supportsLevelTqt)
        {
            m_triggerSource.CreateScpi(_scpiExtender);
            // Only a named node other than RTSA gets the node-scoped alias. For a node "X" the
            // alias reads "[:SENSe]:X:TRIGger:SOURce".
            if (!string.IsNullOrEmpty(measNode) && measNode != "RTSA")
                SetScpiCommandAlias(m_triggerSource, "[:SENSe]:" + measNode + ":TRIGger:SOURce");

            // Without video support, the Video and IF magnitude choices of the trigger source are
            // put in one disable group, which is then switched off.
            if (!videoAvailable)
            {
                var EDG = new DisableGroup(CommonResources.NR3ExternalSource);
                EDG.Add(m_triggerSource.DataElement.GetDisableGroupMember(Types.TriggerSource.Video));
                EDG.Add(m_triggerSource.DataElement.GetDisableGroupMember(Types.TriggerSource.IFmagnitude));

                EDG.Disabled = true;
            }

            // wd is true only for the RTSA node. It gates every :APTRigger registration further
            // down (video, line, external, RF burst and FRAMe).
            var wd = measNode == "RTSA";
            // The shared slope, delay and offset commands are registered only for an empty node or
            // RTSA. Any other node leaves these parameters without a SCPI path here.
            if (string.IsNullOrEmpty(measNode) ||
                measNode == "RTSA")
            {
                SetScpiCommand(m_triggerSlope, ":TRIGger[:SEQuence]:SLOPe");
                SetScpiCommand(m_triggerDelay, ":TRIGger[:SEQuence]:DELay");
                SetScpiCommand(m_triggerDelayState, ":TRIGger[:SEQuence]:DELay:STATe");
                SetScpiCommand(m_triggerOffset, ":TRIGger[:SEQuence]:OFFSet");
                // The offset state is registered in its set and query form, like every other
                // command in this block.
                SetScpiCommand(m_triggerOffsetState, ":TRIGger[:SEQuence]:OFFSet:STATe");
            }

            //
            // CONNECT the Measurement-Specific Triggers
            //
            if (videoAvailable)
            {
                // supportsLevelTqt chooses between two path layouts for the same video parameters.
                // One uses :LEVel-based paths and the other uses :VIDeo paths, and both alias the
                // :IF:LEVel and :IF:DELay forms. Only the :VIDeo branch registers m_videoSlope.
                if (supportsLevelTqt)
                {
                    var vidPrefix = ":TRIGger[:SEQuence]:LEVel";
                    SetScpiCommand(m_videoLevel, vidPrefix + ":LEVel");
                    SetScpiCommandAlias(m_videoLevel, ":TRIGger[:SEQuence]:IF" + ":LEVel");
                    SetScpiCommand(m_videoDelay, vidPrefix + ":DELay");
                    SetScpiCommandAlias(m_videoDelay, ":TRIGger[:SEQuence]:IF" + ":DELay");
                    SetScpiCommand(m_videoDelayState, vidPrefix + ":DELay:STATe");

                    // Both conditions must hold here: the supportsLevelTqt argument and the
                    // m_levelTqtAvailable field. SetScpiCommand is called for each time parameter
                    // twice, once with the T1/T2 path and once with the TCRiteria LOWer/UPPer
                    // path.
                    if (m_levelTqtAvailable)
                    {
                        SetScpiCommand(m_LevTqtTime1, vidPrefix + ":T1");
                        SetScpiCommand(m_LevTqtTime2, vidPrefix + ":T2");
                        SetScpiCommand(m_LevTqtTime1, vidPrefix + ":TCRiteria:LOWer");
                        SetScpiCommand(m_LevTqtTime2, vidPrefix + ":TCRiteria:UPPer");
                        SetScpiCommand(m_LevTqtCriteria, vidPrefix + ":TCRiteria[:TYPE]");
                    }
                    if (wd)
                        SetScpiCommand(_videoTriggerAcqPerTrigger, vidPrefix + ":APTRigger");

                }
                else
                {
                    SetScpiCommand(m_videoLevel, ":TRIGger[:SEQuence]:VIDeo:LEVel");
                    SetScpiCommandAlias(m_videoLevel, ":TRIGger[:SEQuence]:IF" + ":LEVel");
                    SetScpiCommand(m_videoSlope, ":TRIGger[:SEQuence]:VIDeo:SLOPe");
                    SetScpiCommandAlias(m_videoSlope, ":TRIGger[:SEQuence]:IF" + ":SLOPe");
                    SetScpiCommand(m_videoDelay, ":TRIGger[:SEQuence]:VIDeo:DELay");
                    SetScpiCommandAlias(m_videoDelay, ":TRIGger[:SEQuence]:IF" + ":DELay");
                    SetScpiCommand(m_videoDelayState, ":TRIGger[:SEQuence]:VIDeo:DELay:STATe");
                }
            }

            // The line trigger paths are registered unconditionally, whatever the node or video
            // support.
            SetScpiCommand(m_lineSlope, ":TRIGger[:SEQuence]:LINE:SLOPe");
            SetScpiCommand(m_lineDelay, ":TRIGger[:SEQuence]:LINE:DELay");
            SetScpiCommand(m_lineDelayState, ":TRIGger[:SEQuence]:LINE:DELay:STATe");
            if (wd)
                SetScpiCommand(_lineTriggerAcqPerTrigger, ":TRIGger[:SEQuence]:LINE:APTRigger");

            // NUM_EXT_TRIGGERS is turned into text and placed between the angle brackets of each
            // external path. A count of 2, for example, would give
            // ":TRIGger[:SEQuence]:EXTernal<2>:LEVel". The array-valued external parameters share
            // these paths.
            var extNum = NUM_EXT_TRIGGERS.ToString();
            SetScpiCommand(m_externalLevels, ":TRIGger[:SEQuence]:EXTernal<" + extNum + ">:LEVel", false);
            SetScpiCommand(m_externalSlopes, ":TRIGger[:SEQuence]:EXTernal<" + extNum + ">:SLOPe", false);
            SetScpiCommand(m_externalDelays, ":TRIGger[:SEQuence]:EXTernal<" + extNum + ">:DELay", false);
            SetScpiCommand(m_externalDelayStates, ":TRIGger[:SEQuence]:EXTernal<" + extNum + ">:DELay:STATe", false);

            SetScpiCommand(m_externalZeroSpanDelayComps, ":TRIGger[:SEQuence]:EXTernal<" + extNum + ">:DELay:COMPensation", false);
            if (wd)
                SetScpiCommand(_externalAcqPerTriggerArray, ":TRIGger[:SEQuence]:EXTernal<" + NUM_EXT_TRIGGERS + ">:APTRigger", false);


            SetScpiCommand(m_rfBurstLevelAbs, ":TRIGger[:SEQuence]:RFBurst:LEVel:ABSolute");
            SetScpiCommand(m_rfBurstLevelRel, ":TRIGger[:SEQuence]:RFBurst:LEVel:RELative");
            // The bare :RFBurst:LEVel form is aliased to the relative level parameter, not the
            // absolute one.
            SetScpiCommandAlias(m_rfBurstLevelRel, ":TRIGger[:SEQuence]:RFBurst:LEVel", true, true);
            SetScpiCommand(m_rfBurstLevelType, ":TRIGger[:SEQuence]:RFBurst:LEVel:TYPE");
            SetScpiCommand(m_rfBurstSlope, ":TRIGger[:SEQuence]:RFBurst:SLOPe");
            SetScpiCommand(m_rfBurstDelay, ":TRIGger[:SEQuence]:RFBurst:DELay");
            SetScpiCommand(m_rfBurstDelayState, ":TRIGger[:SEQuence]:RFBurst:DELay:STATe");
            SetScpiCommand(m_rfBurstZeroSpanDelayComp, ":TRIGger[:SEQuence]:RFBurst:DELay:COMPensation");

            // The flag is cast straight to bool, so the stored value has to be a boxed bool. The
            // protocol flags below are read with SafeGet and default to false instead. This one
            // flag gates the PATH commands for both RF burst and FRAMe.
            var haveBw = (bool)m_platform["RfBurstTriggerBandwidthAvail"];
            if (haveBw)
            {
                SetScpiCommand(m_rfBurstBandwidth, ":TRIGger[:SEQuence]:RFBurst:PATH");
                SetScpiCommand(m_rfBurstBandwidthAuto, ":TRIGger[:SEQuence]:RFBurst:PATH:AUTO");
            }
            if (wd)
                SetScpiCommand(_rfBurstTriggerAcqPerTrigger, ":TRIGger[:SEQuence]:RFBurst:APTRigger");

            // The periodic timer (FRAMe) commands also add FRAMe-prefixed aliases for the external
            // and RF burst level and slope. As a result, the frame sync settings act on the same
            // parameters as those trigger sources.
            SetScpiCommand(m_periodicTimerPeriod, ":TRIGger[:SEQuence]:FRAMe:PERiod");
            SetScpiCommand(m_periodicTimerOffsetRUI, ":TRIGger[:SEQuence]:FRAMe:ADJust", true, false);
            SetScpiCommand(m_periodicTimerOffsetMUI, ":TRIGger[:SEQuence]:FRAMe:OFFSet");
            SetScpiCommandAlias(m_externalLevels, ":TRIGger[:SEQuence]:FRAMe:EXTernal<" + extNum + ">:LEVel", false);
            SetScpiCommandAlias(m_externalSlopes, ":TRIGger[:SEQuence]:FRAMe:EXTernal<" + extNum + ">:SLOPe", false);
            SetScpiCommandAlias(m_rfBurstLevelAbs, ":TRIGger[:SEQuence]:FRAMe:RFBurst:LEVel:ABSolute");
            SetScpiCommandAlias(m_rfBurstSlope, ":TRIGger[:SEQuence]:FRAMe:RFBurst:SLOPe");
            SetScpiCommand(m_periodicTimerTriggerDelay, ":TRIGger[:SEQuence]:FRAMe:DELay");
            SetScpiCommand(m_periodicTimerTriggerDelayState, ":TRIGger[:SEQuence]:FRAMe:DELay:STATe");
            SetScpiCommand(m_periodicTimerSyncSource, ":TRIGger[:SEQuence]:FRAMe:SYNC");

            if (haveBw)
            {
                SetScpiCommand(m_periodicTimerSyncBandwidth, ":TRIGger[:SEQuence]:FRAMe:PATH");
                SetScpiCommand(m_periodicTimerSyncBandwidthAuto, ":TRIGger[:SEQuence]:FRAMe:PATH:AUTO");
            }
            if (wd)
                SetScpiCommand(_periodicTimerTriggerAcqPerTrigger, ":TRIGger[:SEQuence]:FRAMe:APTRigger");

            // Each protocol event flag defaults to false when it is absent, so its delay commands
            // are registered only when the platform explicitly reports the event.
            var protocolEventAvail = m_platform.SafeGet<bool>("Protocol Event Available", defaultValue: false);
            var protocolChanDetectEventAvail = m_platform.SafeGet<bool>("Protocol ChanDetection Event Available", defaultValue: false);
            var protocolFrameAlignedEventAvail = m_platform.SafeGet<bool>("Protocol FrameAligned Event Available", defaultValue: false);
            if (protocolEventAvail)
            {
                SetScpiCommand(m_ProtocolEventDelay, ":TRIGger[:SEQuence]:PRTEvent:DELay");
                SetScpiCommand(m_ProtocolEventDelayState, ":TRIGger[:SEQuence]:PRTEvent:DELay:STATe");
            }

            if (protocolChanDetectEventAvail)
            {
                SetScpiCommand(m_ProtocolChDetectionDelay, ":TRIGger[:SEQuence]:PRTChandet:DELay");
                SetScpiCommand(m_ProtocolChDetectionDelayState, ":TRIGger[:SEQuence]:PRTChandet:DELay:STATe");
            }

            if (protocolFrameAlignedEventAvail)
            {
                SetScpiCommand(m_ProtocolFrameAlignedDelay, ":TRIGger[:SEQuence]:PRTFrame:DELay");
                SetScpiCommand(m_ProtocolFrameAlignedDelayState, ":TRIGger[:SEQuence]:PRTFrame:DELay:STATe");
            }

            // Auto-trigger is left out only for RTSA. A null or empty node still passes this test
            // and gets it.
            if (measNode !="RTSA")
            {
                SetScpiCommand(m_autoTrig, ":TRIGger[:SEQuence]:ATRigger");
                SetScpiCommand(m_autoTrigState, ":TRIGger[:SEQuence]:ATRigger:STATe");
            }

            SetScpiCommand(m_trigHoldOff, ":TRIGger[:SEQuence]:HOLDoff");
            SetScpiCommand(m_trigHoldOffState, ":TRIGger[:SEQuence]:HOLDoff:STATe");

            // The holdoff type parameter is optional, so it gets a command only when it has been
            // created.
            if (m_trigHoldoffType != null)
                SetScpiCommand(m_trigHoldoffType, ":TRIGger[:SEQuence]:HOLDoff:TYPE");

            // The EGATe external level path is one more alias of the external level parameters,
            // and RTSA does not get it.
            if (measNode != "RTSA")
                SetScpiCommandAlias(m_externalLevels, "[:SENSe]:SWEep:EGATe:EXTernal<" + extNum + ">:LEVel", false);

            // Six baseband IQ trigger groups are registered under a common prefix. Each group has
            // level, slope, delay and delay state, and AIQMag adds center and bandwidth.
            if (m_supportsBbiq)
            {
                const string PREFIX = ":TRIGger[:SEQuence]";
                SetScpiCommand(m_bbiqMagLevel, PREFIX + ":IQMag:LEVel");
                SetScpiCommand(m_bbiqMagSlope, PREFIX + ":IQMag:SLOPe");
                SetScpiCommand(m_bbiqMagDelay, PREFIX + ":IQMag:DELay");
                SetScpiCommand(m_bbiqMagDelayState, PREFIX + ":IQMag:DELay:STATe");

                SetScpiCommand(m_bbiqILevel, PREFIX + ":IDEMod:LEVel");
                SetScpiCommand(m_bbiqISlope, PREFIX + ":IDEMod:SLOPe");
                SetScpiCommand(m_bbiqIDelay, PREFIX + ":IDEMod:DELay");
                SetScpiCommand(m_bbiqIDelayState, PREFIX + ":IDEMod:DELay:STATe");

                SetScpiCommand(m_bbiqQLevel, PREFIX + ":QDEMod:LEVel");
                SetScpiCommand(m_bbiqQSlope, PREFIX + ":QDEMod:SLOPe");
                SetScpiCommand(m_bbiqQDelay, PREFIX + ":QDEMod:DELay");
                SetScpiCommand(m_bbiqQDelayState, PREFIX + ":QDEMod:DELay:STATe");

                SetScpiCommand(m_bbiqIInputLevel, PREFIX + ":IINPut:LEVel");
                SetScpiCommand(m_bbiqIInputSlope, PREFIX + ":IINPut:SLOPe");
                SetScpiCommand(m_bbiqIInputDelay, PREFIX + ":IINPut:DELay");
                SetScpiCommand(m_bbiqIInputDelayState, PREFIX + ":IINPut:DELay:STATe");

                SetScpiCommand(m_bbiqQInputLevel, PREFIX + ":QINPut:LEVel");
                SetScpiCommand(m_bbiqQInputSlope, PREFIX + ":QINPut:SLOPe");
                SetScpiCommand(m_bbiqQInputDelay, PREFIX + ":QINPut:DELay");
                SetScpiCommand(m_bbiqQInputDelayState, PREFIX + ":QINPut:DELay:STATe");

                SetScpiCommand(m_bbiqAuxMagLevel, PREFIX + ":AIQMag:LEVel");
                SetScpiCommand(m_bbiqAuxMagSlope, PREFIX + ":AIQMag:SLOPe");
                SetScpiCommand(m_bbiqAuxMagDelay, PREFIX + ":AIQMag:DELay");
                SetScpiCommand(m_bbiqAuxMagDelayState, PREFIX + ":AIQMag:DELay:STATe");
                SetScpiCommand(m_bbiqAuxMagCenterFreq, PREFIX + ":AIQMag:CENTer");
                SetScpiCommand(m_bbiqAuxMagBandwidth, PREFIX + ":AIQMag:BANDwidth");
            }

            // When TV triggering is unavailable, the TV source is marked disabled and invisible in
            // dict rather than left without commands only. FMT, PXI and internal triggers below
            // follow the same pattern.
            if (m_TvTriggerAvail.Value)
            {
                SetScpiCommand(m_TVLine, ":TRIGger[:SEQuence]:TV:LINE");
                SetScpiCommand(m_TVField, ":TRIGger[:SEQuence]:TV:FMODe");
                SetScpiCommand(m_TVStandard, ":TRIGger[:SEQuence]:TV:STANdard");
            }
            else
                TriggerUtils.SetMeasurementSupportsTriggerSource(dict, Types.TriggerSource.TV, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);

            if (m_fmtAvail.Value)
            {
                SetScpiCommand(m_fmtMaskType, ":TRIGger[:SEQuence]:FMT:MASK:EDIT");
                SetScpiCommand(m_fmtTrigCriteria, ":TRIGger[:SEQuence]:FMT:CRITeria");
                SetScpiCommand(m_fmtTrigDelay, ":TRIGger[:SEQuence]:FMT:DELay");
                SetScpiCommand(m_fmtTrigDelayState, ":TRIGger[:SEQuence]:FMT:DELay:STATe");
                SetScpiCommand(m_relativeToCF, ":TRIGger[:SEQuence]:FMT:MASK:RELative:FREQuency");
                SetScpiCommand(m_relativeToRL, ":TRIGger[:SEQuence]:FMT:MASK:RELative:AMPLitude");

                // density masks
                SetScpiCommand(m_fmtDensityMaskHue, ":TRIGger[:SEQuence]:FMT:MASK:HUE");
                SetScpiCommand(m_fmtDensityMaskOpacity, ":TRIGger[:SEQuence]:FMT:MASK:OPACity");
                SetScpiCommand(m_fmtMaskOpacityPreview, ":TRIGger[:SEQuence]:FMT:MASK:OPACity:PREView");
                // If the FMT source is available, its acquisitions-per-trigger command is
                // registered here regardless of wd.
                SetScpiCommand(m_fmtNumAcqPerTrigger, ":TRIGger[:SEQuence]:FMT:APTRigger");

                // As with the level TQT block, SetScpiCommand is called for each FMT time
                // parameter with both the T1/T2 path and the TCRiteria LOWer/UPPer path.
                if (m_fmtTqtAvailable)
                {
                    var fmtPrefix = ":TRIGger[:SEQuence]:FMT";
                    SetScpiCommand(m_FmtTqtTime1, fmtPrefix + ":T1");
                    SetScpiCommand(m_FmtTqtTime2, fmtPrefix + ":T2");
                    SetScpiCommand(m_FmtTqtTime1, fmtPrefix + ":TCRiteria:LOWer");
                    SetScpiCommand(m_FmtTqtTime2, fmtPrefix + ":TCRiteria:UPPer");
                    SetScpiCommand(m_FmtTqtCriteria, fmtPrefix + ":TCRiteria[:TYPE]");
                }

            }
            else
                TriggerUtils.SetMeasurementSupportsTriggerSource(dict, Types.TriggerSource.Fmt, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);

            // ContainsKey is checked before the cast, and && short-circuits, so a missing key
            // counts as unavailable. The cast on the right only runs when the key exists.
            if ((m_platform.ContainsKey("Pxi Backplane Trigger Available")) && ((bool)m_platform["Pxi Backplane Trigger Available"]) == true)
            {
                SetScpiCommand(m_pxiLine, ":TRIGger[:SEQuence]:PXI:LINE");
                SetScpiCommand(m_pxiSlope, ":TRIGger[:SEQuence]:PXI:SLOPe");
                SetScpiCommand(m_pxiDelay, ":TRIGger[:SEQuence]:PXI:DELay");
                SetScpiCommand(m_pxiDelayState, ":TRIGger[:SEQuence]:PXI:DELay:STATe");
            }
            else
                TriggerUtils.SetMeasurementSupportsTriggerSource(dict, Types.TriggerSource.Pxi, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);

            if ((m_platform.ContainsKey("Internal Trigger Available")) && ((bool)m_platform["Internal Trigger Available"]) == true)
            {
                SetScpiCommand(m_internalLevel, ":TRIGger[:SEQuence]:INTernal:LEVel");
                SetScpiCommand(m_internalSlope, ":TRIGger[:SEQuence]:INTernal:SLOPe");
                SetScpiCommand(m_internalDelay, ":TRIGger[:SEQuence]:INTernal:DELay");
                SetScpiCommand(m_internalDelayState, ":TRIGger[:SEQuence]:INTernal:DELay:STATe");
            }
            else
                TriggerUtils.SetMeasurementSupportsTriggerSource(dict, Types.TriggerSource.Internal, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);

        }


        /// <summary>
        /// Extends the basic set with an amplitude level and a zero-span delay compensation flag.
        /// The level's unit comes from levelUnit and its impedance from the "Impedance" entry in
        /// state, read with SafeGet. It is then given an empty key by FillTriggerLevel. The
        /// compensation flag is always keyed "RFBurst Trigger Zero Span Delay Comp", whatever keys
        /// the caller passes.
        /// </summary>
        protected void CreateTriggerSet(string slopeKey, string delayKey, string delayStateKey,
            IDataDictionary state,
            out IAmplitudeParameter level, AntennaAmplitudeUnit levelUnit,
            out IEnumParameter<Slope> slope, out ITimeParameter delay, out IBooleanParameter delayState,
            out IBooleanParameter zeroSpanDelayComp, bool supportsZeroSpan)
        {
            // The basic overload runs first, so slope, delay and delay state are already filled
            // before the level is built.
            this.CreateTriggerSet(slopeKey, delayKey, delayStateKey,
                state, out slope,
                out delay, out delayState);
            level = new AmplitudeParameter();
            Keysight.SA.Data.IAmplitudeUnitParameter ampUnit = new AmplitudeUnitParameter();
            ampUnit.Value = levelUnit;
            level.AmplitudeUnit = ampUnit;
            level.Impedance = state.SafeGet<IImpedanceParameter>("Impedance");
            FillTriggerLevel("", level);

            zeroSpanDelayComp = new BooleanParameter();
            FillTriggerZeroSpanDelayComp("RFBurst Trigger Zero Span Delay Comp",
                state, zeroSpanDelayComp, supportsZeroSpan);
        }

        /// <summary>
        /// Allocates new slope, delay and delay-state parameters and fills them. The delay and its
        /// state share the state dictionary passed to FillTriggerDelay.
        /// </summary>
        protected void CreateTriggerSet(string slopeKey, string delayKey, string delayStateKey,
            IDataDictionary state,
            out IEnumParameter<Slope> slope, out ITimeParameter delay, out IBooleanParameter delayState)
        {
            slope = new EnumParameter<Slope>();
            delay = new TimeParameter();
            delayState = new BooleanParameter();
            FillTriggerSlope(slopeKey, slope);
            FillTriggerDelay(delayKey, delayStateKey, state, delay, delayState);
        }

        /// <summary>
        /// Does the same as the basic CreateTriggerSet, except that the delay is filled through the
        /// FillTriggerDelay overload with two extra numeric arguments, -2.5 and 10.
        /// </summary>
        protected void CreateBbiqTriggerSet(string slopeKey, string delayKey, string delayStateKey,
            IDataDictionary state,
            out IEnumParameter<Slope> slope, out ITimeParameter delay, out IBooleanParameter delayState)
        {
            slope = new EnumParameter<Slope>();
            delay = new TimeParameter();
            delayState = new BooleanParameter();
            FillTriggerSlope(slopeKey, slope);
            FillTriggerDelay(delayKey, delayStateKey, state, -2.5, 10, delay, delayState);
        }

	    /// <summary>
	    /// Fills parameters the caller has already allocated; nothing is created or reassigned
	    /// here, so each one must exist before the call. Keys are built from whichTrigger, so
	    /// trigger 1 gets "External1 Trigger Level", "External1 Trigger Slope", "External1 Trigger
	    /// Delay" and "External1 Trigger Delay State".
	    /// </summary>
	    protected void CreateExternalTriggerSet(int whichTrigger, IDataDictionary state,
	        ref IAmplitudeParameter level, ref IEnumParameter<Slope> slope, ref ITimeParameter delay, ref IBooleanParameter delayState,
	        ref IBooleanParameter zeroSpanDelayComp, bool supportsZeroSpan)
	    {
	        FillExtTriggerLevel("External" + whichTrigger + " Trigger Level", whichTrigger, level);
	        FillTriggerSlope("External" + whichTrigger + " Trigger Slope", slope);
            FillTriggerDelay("External" + whichTrigger + " Trigger Delay", "External" + whichTrigger + " Trigger Delay State",
                state, delay, delayState);
	        FillTriggerZeroSpanDelayComp("External" + whichTrigger + " Trigger Zero Span Delay Comp",
                state, zeroSpanDelayComp, supportsZeroSpan);
	    }

        /// <summary>
        /// Sets the common voltage-style level settings: a step of 0.5, a knob step of 0.1 over 160
        /// ticks per revolution, and a range of -5 to 5 with a default of 1.2. The unit and
        /// impedance are left as the caller set them.
        /// </summary>
        protected void FillTriggerLevel(string keyName, IAmplitudeParameter level)
        {
            level.Key = keyName;
            level.FormatString = "{0:A3} V";
            level.RpgTicksPerRevolution = 160;
            level.StepProvider = new ConstantStepProvider(0.5);
            level.RpgProvider = new ConstantStepProvider(0.1);
            level.MaxValue = 5.0;
            level.MinValue = -5.0;
            level.DefaultValue = 1.2;
            level.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
        }
        #endregion
    }

}
