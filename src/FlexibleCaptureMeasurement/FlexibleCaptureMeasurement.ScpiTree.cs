/*
 * Registers the SCPI commands and queries of the flexible capture measurement on a command tree,
 * binding each node to a setter or getter method of this class. After a null check and the base
 * registration, a single FlexCapScpiBuilder built from the tree and the shared _dataDictionary
 * field receives every registration in turn. Result fetches come first, then acquisition settings,
 * analysis-step settings, configuration and calibration nodes, slow IQ, diagnostics, and finally
 * trigger and bit-pattern nodes. Every acquisition setting registered individually also gets a
 * list form with identical type, default, precision and limits. The only values read here are the
 * FreqMin and FreqMax entries from the platform database, which set the frequency limits.
 */
using Keysight.SA.Data;
namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using BriroDor.Application;
    using BriroDor.Common;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared;
    using BriroDor.PlatformDatabase;
    using BriroDor.Physics;
    using BriroDor.Types;
    using Agilent.TMFramework;
    using Keysight.Ccl;
    using Keysight.Ccl.Api;
    using Keysight.Ccl.Api.UI;
    using Keysight.Ccl.Api.UI.Scpi;
    using Keysight.NativeMemory.Arrays;
    using Keysight.SA.InstConfInterfaces;

    public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement, IFlexCaptureMeasurement, IDataContainer
    {
        /// <summary>
        /// Adds the Scpi commands for the Flexible Measurement.
        /// </summary>
        /// <param name="theTree">The tree.</param>
        public override void AddScpi(ScpiTree theTree)
        {
            // A null tree ends the method before anything is registered, and that includes the
            // base class commands.
            if (theTree == null)
            {
                // Returning quietly instead of throwing means a caller that passes null gets no
                // error and no commands.
                return;
            }

            // The base class registers its nodes first, and only when the tree is non-null. The
            // flexible-capture nodes below are added after it.
            base.AddScpi(theTree);

            // Every call below goes through this one local builder. It carries the tree together
            // with the shared _dataDictionary field, and it is dropped when the method returns.
            FlexCapScpiBuilder flexCapScpiBulider = new FlexCapScpiBuilder(theTree, _dataDictionary);

            #region Scpi
            // Common Commands
            flexCapScpiBulider.AddAsynchFetchAcquisitionResultsAvailableQuery(AsynchFetchAcquisitionResultsStateQuery);
            // This query and the availability query above fetch acquisition results that have no
            // analysis-step qualifier.
            flexCapScpiBulider.AddAsynchFetchAcquisitionResultsQuery(AsynchFetchAcqResultsQuery);
            // Passing null as the node text registers the combined acquisition-and-step fetch
            // without a suffix. The calls that follow reuse the same adder, each with its own node
            // text.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchAcqAndStepResultsQuery, null);

            // In SCPI node text, uppercase letters are the short form and bracketed parts are
            // optional. "IEMission[:POWer]" therefore accepts IEM, IEMISSION and IEM:POW.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteInbandEmissionResultsQuery, "IEMission[:POWer]");
            // This node and the ripple node below both sit under SFLatness. The optional
            // ECFRequency keyword separates the trace fetch from the ripple fetch.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteSpectrumFlatnessTraceQuery, "SFLatness[:ECFRequency]");
            // The ripple fetch has no optional part, so SFL:RIPP must be sent in full.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteSpectrumFlatnessRippleQuery, "SFLatness:RIPPle");
            // The margin fetch shares the IEMission keyword with the power fetch above. It is
            // reached only through the explicit MARGin suffix.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteInbandEmissionMarginResultsQuery, "IEMission:MARGin");
            // Because DETect is optional, SLOT alone reaches this detected-slot fetch.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteDetectedSlotNumResultsQuery, "SLOT[:DETect]");
            // This registers a power-versus-time trace fetch under the LTETdd:PVT:TRACe path.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteTddPvtTraceResultQuery, "LTETdd:PVT:TRACe");
            // The node text here is a single keyword with no colon-separated levels.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchLteTimingOffsetPerAntennaTraceQuery, "TOPAntenna");
            // This call uses a different adder from the others around it, the one for specified
            // results, and the node text is MEASurement.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepSpecifiedResultsQuery(AsynchFetchAcqAndStepSpecifiedResultsQuery, "MEASurement");
            // The eight EPVT fetches come in value/time pairs. Each time node adds :TIME to the
            // matching margin node.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUpperMarginResultQuery, "EPVT:UMARgin");
            // TIME is appended to EPVT:UMARgin, so this node and the margin node above are two
            // different queries.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUpperMarginTimeResultQuery, "EPVT:UMARgin:TIME");
            // This is the lower-margin fetch, paired with the lower-margin time fetch on the next
            // line.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtLowerMarginResultQuery, "EPVT:LMARgin");
            // The lower-margin time fetch adds :TIME to EPVT:LMARgin.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtLowerMarginTimeResultQuery, "EPVT:LMARgin:TIME");
            // The USEFul variants repeat the upper and lower margin pairs one level deeper under
            // EPVT:USEFul.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUsefulUpperMarginResultQuery, "EPVT:USEFul:UMARgin");
            // This is the time half of the useful upper-margin pair.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUsefulUpperMarginTimeResultQuery, "EPVT:USEFul:UMARgin:TIME");
            // This is the useful lower-margin value fetch.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUsefulLowerMarginResultQuery, "EPVT:USEFul:LMARgin");
            // This is the time half of the useful lower-margin pair, and the last of the eight
            // EPVT nodes.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchEPvtUsefulLowerMarginTimeResultQuery, "EPVT:USEFul:LMARgin:TIME");
            // TDPVt:TRACe is registered apart from the LTETdd:PVT:TRACe node above, and each has
            // its own delegate.
            flexCapScpiBulider.AddAsynchFetchAcqAndStepResultsQuery(AsynchFetchTDPvtTraceResultQuery, "TDPVt:TRACe");

            //// Acq Setups
            flexCapScpiBulider.AddAcquisitionSetupCommand(new AcquisitionSetupCmdDelegate(AcquisitionSetupCmd), AcquisitionSetupQuery);
            // This pair sets and reads the analysis-step count as a single value. The list form of
            // the count is registered later under :NUMBer:ASTeps.
            flexCapScpiBulider.AddNumberAnalysisStepsCommand(NumberAnalysisStepsCmd, NumberAnalysisStepsQuery);
            // The whole analysis-step setup is registered through an explicitly built
            // AnalysisStepSetupCmdDelegate, in the same way as the acquisition setup above.
            flexCapScpiBulider.AddAnalysisStepSetupCommand(new AnalysisStepSetupCmdDelegate(AnalysisStepSetupCmd), AnalysisStepSetupQuery);
            // In each individual acquisition entry the arguments follow a fixed order: setter,
            // getter, element type, default, node text, precision, then two limits. ENUM and
            // BOOLEAN entries pass null for the last three. Here the default radio standard is
            // GSM.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupRadioStandardCommand,
                AcquisitionSetupRadioStandardQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerRadioStandard.GSM,
                "RADio:STANdard",
                null,
                null,
                null);
            // The radio band defaults to ListSequencerRadioBand.OFF.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupRadioBandCommand,
                AcquisitionSetupRadioBandQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerRadioBand.OFF,
                "RADio:BAND",
                null,
                null,
                null);
            // The radio device defaults to RadioDevice.Bts and has no numeric range.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupRadioDeviceCommand,
                AcquisitionSetupRadioDeviceQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                RadioDevice.Bts,
                "RADio:DEVice",
                null,
                null,
                null);
            // Math.Min clamps the lower limit to at most zero, while FREQuency uses FreqMin as it
            // stands. For example, if FreqMin were 9000.0, CNFRequency would accept values down to
            // 0.0 and FREQuency only down to 9000.0.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupChannelFrequencyCommand,
                AcquisitionSetupChannelFrequencyQuery,
                FlexCapScpiBuilder.DataElementType.FREQUENCY,
                1000000000.0,
                "CNFRequency",
                AccuracyFactory.Fixed(10),
                Math.Min(0.0, (double)_platformDatabase["FreqMin"]),
                (double)_platformDatabase["FreqMax"]);
            // The default of 1e9 and a precision of 10 decimal places are the same as for
            // CNFRequency. Both upper limits come from the same FreqMax lookup.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupFrequencyCommand,
                AcquisitionSetupFrequencyQuery,
                FlexCapScpiBuilder.DataElementType.FREQUENCY,
                1000000000.0,
                "FREQuency",
                AccuracyFactory.Fixed(10),
                (double)_platformDatabase["FreqMin"],
                (double)_platformDatabase["FreqMax"]);
            // The channel number is an integer with zero decimals. It accepts 0 through
            // int.MaxValue, even though it defaults to 1.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupChannelNumberCommand,
                AcquisitionSetupChannelNumberQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "CNUMber",
                AccuracyFactory.Fixed(0),
                0,
                int.MaxValue);
            // The lower limit of 1 excludes zero averages. The upper limit is the shared
            // MAX_NUM_OF_ACQUISITIONS constant, so raising that constant also widens this range.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupAverageNumberCommand,
                AcquisitionSetupAverageNumberQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "AVERage:NUMBer",
                AccuracyFactory.Fixed(0),
                1,
                FlexCapConstants.MAX_NUM_OF_ACQUISITIONS);
            // The peak power accepts -100 to 100 with 5 decimals and defaults to 0.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupPeakPowerCommand,
                AcquisitionSetupPeakPowerQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                0.0,
                "PPOWer",
                AccuracyFactory.Fixed(5),
                -100.0,
                100.0);
            // The IF gain defaults to ListSequencerInstrumentGain.Low.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupIfGainCommand,
                AcquisitionSetupIfGainQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerInstrumentGain.Low,
                "GAIN",
                null,
                null,
                null);
            // The transition time allows 0 to 4000 with 9 decimals. That is far wider than the 0
            // to 1 range of the duration below.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupTransTimeCommand,
                AcquisitionSetupTransTimeQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:TRANsition",
                AccuracyFactory.Fixed(9),
                0.0,
                4000.0);
            // The duration defaults to 0.0, which is also its lower limit, and it may not exceed
            // 1.0.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupDurationTimeCommand,
                AcquisitionSetupDurationTimeQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:DURation",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // Because INPut is optional, TRIG and TRIG:INP both reach this trigger-type setting,
            // and the same holds for the level and delay nodes below.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupInputTriggerTypeCommand,
                AcquisitionSetupInputTriggerTypeQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerTriggerInput.IF,
                "TRIGger[:INPut]",
                null,
                null,
                null);
            // The trigger level defaults to -20 and accepts -100 to 100 with 5 decimals, the same
            // range as the peak power.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupInputTriggerLevelCommand,
                AcquisitionSetupInputTriggerLevelQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                -20.0,
                "TRIGger[:INPut]:LEVel",
                AccuracyFactory.Fixed(5),
                -100.0,
                100.0);
            // The lower limit is negative, so a trigger delay from -0.150 up to 0.5 is accepted.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupInputTriggerDelayCommand,
                AcquisitionSetupInputTriggerDelayQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TRIGger[:INPut]:DELay",
                AccuracyFactory.Fixed(9),
                -0.150,
                0.5);
            // TRIGger:OUTPut has no optional part and defaults to
            // ListSequencerTriggerOutput.EndOfAnalysis.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupOutputTriggerTypeCommand,
                AcquisitionSetupOutputTriggerTypeQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerTriggerOutput.EndOfAnalysis,
                "TRIGger:OUTPut",
                null,
                null,
                null);
            // The electronic attenuation uses the DBM element type with zero decimals. It runs
            // from -24 to 0 and defaults to -20.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupElecAttenCommand,
                AcquisitionSetupElecAttenQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                -20.0,
                "EATTenuation",
                AccuracyFactory.Fixed(0),
                -24.0,
                0.0);
            // The adapter input defaults to MultiportAdapterInputPort.P1.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupMPAdapterInputCommand,
                AcquisitionSetupMPAdapterInputQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                MultiportAdapterInputPort.P1,
                "MPAdapter:INPut",
                null,
                null,
                null);
            // This is the only BOOLEAN entry, and it defaults to false.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupMPAdapterGainCommand,
                AcquisitionSetupMPAdapterGainQuery,
                FlexCapScpiBuilder.DataElementType.BOOLEAN,
                false,
                "MPAdapter:GAIN",
                null,
                null,
                null);
            // The INTegration node is backed by the cooperation-type delegates and defaults to
            // ListSequencerCooperationType.NoUse.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupCooperationTypeCommand,
                AcquisitionSetupCooperationTypeQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerCooperationType.NoUse,
                "INTegration",
                null,
                null,
                null);
            // The signal input defaults to RfInputPort.NotAssigned.
            flexCapScpiBulider.AddAcquisitionSetupIndividualCommand(
                AcquisitionSetupSignalInputCommand,
                AcquisitionSetupSignalInputQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                RfInputPort.NotAssigned,
                "INPut",
                null,
                null,
                null);

            // List Setups
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupRadioStandardListCommand,
                AcquisitionSetupRadioStandardListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerRadioStandard.GSM,
                "RADio:STANdard",
                null,
                null,
                null);
            // From the radio standard call onward, each list entry repeats the matching individual
            // entry in every argument except its list delegates. Changing a range in one form
            // leaves the other form unchanged.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupRadioBandListCommand,
                AcquisitionSetupRadioBandListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerRadioBand.OFF,
                "RADio:BAND",
                null,
                null,
                null);
            // The list form of the device setting keeps the Bts default.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupRadioDeviceListCommand,
                AcquisitionSetupRadioDeviceListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                RadioDevice.Bts,
                "RADio:DEVice",
                null,
                null,
                null);
            // The same Math.Min clamp as in the individual CNFRequency entry applies to the list
            // form.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupChannelFrequencyListCommand,
                AcquisitionSetupChannelFrequencyListQuery,
                FlexCapScpiBuilder.DataElementType.FREQUENCY,
                1000000000.0,
                "CNFRequency",
                AccuracyFactory.Fixed(10),
                Math.Min(0.0, (double)_platformDatabase["FreqMin"]),
                (double)_platformDatabase["FreqMax"]);
            // The list FREQuency form keeps the unclamped FreqMin lower limit.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupFrequencyListCommand,
                AcquisitionSetupFrequencyListQuery,
                FlexCapScpiBuilder.DataElementType.FREQUENCY,
                1000000000.0,
                "FREQuency",
                AccuracyFactory.Fixed(10),
                (double)_platformDatabase["FreqMin"],
                (double)_platformDatabase["FreqMax"]);
            // The list channel number keeps the range from 0 to int.MaxValue.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupChannelNumberListCommand,
                AcquisitionSetupChannelNumberListQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "CNUMber",
                AccuracyFactory.Fixed(0),
                0,
                int.MaxValue);
            // The list average count is bounded by the same MAX_NUM_OF_ACQUISITIONS constant as
            // the individual form.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupAverageNumberListCommand,
                AcquisitionSetupAverageNumberListQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "AVERage:NUMBer",
                AccuracyFactory.Fixed(0),
                1,
                FlexCapConstants.MAX_NUM_OF_ACQUISITIONS);
            // The list peak power accepts -100 to 100.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupPeakPowerListCommand,
                AcquisitionSetupPeakPowerListQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                0.0,
                "PPOWer",
                AccuracyFactory.Fixed(5),
                -100.0,
                100.0);
            // The list IF gain defaults to Low.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupIfGainListCommand,
                AcquisitionSetupIfGainListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerInstrumentGain.Low,
                "GAIN",
                null,
                null,
                null);
            // The list transition time is bounded from 0 to 4000.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupTransTimeListCommand,
                AcquisitionSetupTransTimeListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:TRANsition",
                AccuracyFactory.Fixed(9),
                0.0,
                4000.0);
            // The list duration is bounded from 0 to 1.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupDurationTimeListCommand,
                AcquisitionSetupDurationTimeListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:DURation",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The list trigger type keeps the optional INPut keyword.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupInputTriggerTypeListCommand,
                AcquisitionSetupInputTriggerTypeListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerTriggerInput.IF,
                "TRIGger[:INPut]",
                null,
                null,
                null);
            // The list trigger level defaults to -20 within -100 to 100.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupInputTriggerLevelListCommand,
                AcquisitionSetupInputTriggerLevelListQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                -20.0,
                "TRIGger[:INPut]:LEVel",
                AccuracyFactory.Fixed(5),
                -100.0,
                100.0);
            // The list delay keeps the negative lower limit of -0.150.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupInputTriggerDelayListCommand,
                AcquisitionSetupInputTriggerDelayListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TRIGger[:INPut]:DELay",
                AccuracyFactory.Fixed(9),
                -0.150,
                0.5);
            // The list output trigger defaults to EndOfAnalysis.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupOutputTriggerTypeListCommand,
                AcquisitionSetupOutputTriggerTypeListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerTriggerOutput.EndOfAnalysis,
                "TRIGger:OUTPut",
                null,
                null,
                null);
            // The list attenuation runs from -24 to 0.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupElecAttenListCommand,
                AcquisitionSetupElecAttenListQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                -20.0,
                "EATTenuation",
                AccuracyFactory.Fixed(0),
                -24.0,
                0.0);
            // The list adapter input defaults to P1.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupMPAdapterInputListCommand,
                AcquisitionSetupMPAdapterInputListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                MultiportAdapterInputPort.P1,
                "MPAdapter:INPut",
                null,
                null,
                null);
            // The list adapter gain is BOOLEAN and defaults to false.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupMPAdapterGainListCommand,
                AcquisitionSetupMPAdapterGainListQuery,
                FlexCapScpiBuilder.DataElementType.BOOLEAN,
                false,
                "MPAdapter:GAIN",
                null,
                null,
                null);
            // The list INTegration setting defaults to NoUse.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupCooperationTypeListCommand,
                AcquisitionSetupCooperationTypeListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                ListSequencerCooperationType.NoUse,
                "INTegration",
                null,
                null,
                null);
            // The list signal input defaults to NotAssigned.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupSignalInputListCommand,
                AcquisitionSetupSignalInputListQuery,
                FlexCapScpiBuilder.DataElementType.ENUM,
                RfInputPort.NotAssigned,
                "INPut",
                null,
                null,
                null);
            // This entry has no individual counterpart among the acquisition settings. It sets the
            // analysis-step count per acquisition in list form, from 1 up to
            // MAX_NUM_OF_ANALYSIS_STEPS.
            flexCapScpiBulider.AddAcquisitionSetupListCommand(
                AcquisitionSetupAnalysisStepNumListCommand,
                AcquisitionSetupAnalysisStepNumListQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                ":NUMBer:ASTeps",
                AccuracyFactory.Fixed(0),
                1,
                FlexCapConstants.MAX_NUM_OF_ANALYSIS_STEPS);

            //// Anal Setups
            flexCapScpiBulider.AddAnalysisStepSetupIndividualCommand(
                AnalysisStepSetupOffsetCommand,
                AnalysisStepSetupOffsetQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:OFFSet",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The interval defaults to 0.0005 within 0 to 1, whereas the offset above defaults to
            // 0.
            flexCapScpiBulider.AddAnalysisStepSetupIndividualCommand(
                AnalysisStepSetupIntervalCommand,
                AnalysisStepSetupIntervalQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0005,
                "TIME:INTerval",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The bitmap range of 0 to 2097151 equals 0 to 2^21 - 1. Any integer whose set bits
            // lie in the lowest 21 positions is accepted, and the default of 1 sets only the
            // lowest bit.
            flexCapScpiBulider.AddAnalysisStepSetupIndividualCommand(
                AnalysisStepSetupMeasBitmapCommand,
                AnalysisStepSetupMeasBitmapQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "MBITmap",
                AccuracyFactory.Fixed(0),
                0,
                2097151);
            // The expected power keeps only 2 decimals, where the acquisition power entries keep
            // 5.
            flexCapScpiBulider.AddAnalysisStepSetupIndividualCommand(
                AnalysisStepSetupExpectedPowerCommand,
                AnalysisStepSetupExpectedPowerQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                0.0,
                "EPOWer",
                AccuracyFactory.Fixed(2),
                -100.0,
                100.0);
            // The four analysis-step settings are registered three times: individually, as a list,
            // and as a batch list. All three forms use the same defaults, precision and limits.
            flexCapScpiBulider.AddAnalysisStepSetupListCommand(
                AnalysisStepSetupOffsetListCommand,
                AnalysisStepSetupOffsetListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:OFFSet",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The list interval repeats the 0.0005 default.
            flexCapScpiBulider.AddAnalysisStepSetupListCommand(
                AnalysisStepSetupIntervalListCommand,
                AnalysisStepSetupIntervalListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0005,
                "TIME:INTerval",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The list bitmap keeps the upper limit of 2097151.
            flexCapScpiBulider.AddAnalysisStepSetupListCommand(
                AnalysisStepSetupMeasBitmapListCommand,
                AnalysisStepSetupMeasBitmapListQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "MBITmap",
                AccuracyFactory.Fixed(0),
                0,
                2097151);
            // The list expected power keeps a precision of 2 decimals.
            flexCapScpiBulider.AddAnalysisStepSetupListCommand(
                AnalysisStepSetupExpectedPowerListCommand,
                AnalysisStepSetupExpectedPowerListQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                0.0,
                "EPOWer",
                AccuracyFactory.Fixed(2),
                -100.0,
                100.0);
            // Batch entries use separate BatchSetup delegates under the same node texts as the
            // individual and list forms.
            flexCapScpiBulider.AddAnalysisStepBatchSetupListCommand(
                AnalysisStepBatchSetupOffsetListCommand,
                AnalysisStepBatchSetupOffsetListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0,
                "TIME:OFFSet",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The batch interval defaults to 0.0005.
            flexCapScpiBulider.AddAnalysisStepBatchSetupListCommand(
                AnalysisStepBatchSetupIntervalListCommand,
                AnalysisStepBatchSetupIntervalListQuery,
                FlexCapScpiBuilder.DataElementType.TIME,
                0.0005,
                "TIME:INTerval",
                AccuracyFactory.Fixed(9),
                0.0,
                1.0);
            // The batch bitmap allows 0 to 2097151.
            flexCapScpiBulider.AddAnalysisStepBatchSetupListCommand(
                AnalysisStepBatchSetupMeasBitmapListCommand,
                AnalysisStepBatchSetupMeasBitmapListQuery,
                FlexCapScpiBuilder.DataElementType.INTEGER,
                1,
                "MBITmap",
                AccuracyFactory.Fixed(0),
                0,
                2097151);
            // The batch expected power allows -100 to 100 with 2 decimals.
            flexCapScpiBulider.AddAnalysisStepBatchSetupListCommand(
                AnalysisStepBatchSetupExpectedPowerListCommand,
                AnalysisStepBatchSetupExpectedPowerListQuery,
                FlexCapScpiBuilder.DataElementType.DBM,
                0.0,
                "EPOWer",
                AccuracyFactory.Fixed(2),
                -100.0,
                100.0);

            //// Configuration Setups
            flexCapScpiBulider.AddConfigurationSetupcommand(ConfigurationsetSetupCommand, ConfigurationsetSetupQuery);
            // Save is registered with a command delegate only, so it has no query form.
            flexCapScpiBulider.AddConfigurationSaveCommand(ConfigurationsetSaveCommand);
            // Clear is likewise registered as a command without a query.
            flexCapScpiBulider.AddConfigurationClearCommand(ConfigurationsetClearCommand);

            //// Phase Calibration Setups
            flexCapScpiBulider.AddPhaseCalibrationCenterTimeSetupCommand(PhaseCalibrationCenterTimeSetupCommand, PhaseCalibrationCenterTimeSetupQuery);
            // Each phase calibration setting, the center time above and the interval width here,
            // has both a command and a query.
            flexCapScpiBulider.AddPhaseCalibrationIntervalWidthSetupCommand(PhaseCalibrationIntervalWidthSetupCommand, PhaseCalibrationIntervalWidthSetupQuery);

            ///// SlowIQ Setup
            flexCapScpiBulider.AddSlowIQActualSampleRateQuery(SlowIQActualSampleRateQuery);
            // The actual sample rate above and the acquisition points here are registered as
            // queries only.
            flexCapScpiBulider.AddSlowIQAcqPointsrQuery(SlowIQAcqPointsQuery);
            // The per-acquisition IF bandwidth has a setter and a getter.
            flexCapScpiBulider.AddSlowIQAcqIFBwSetupCommand(SlowIQAcquisitionIFBWCommand, SlowIQAcquisitionIFBWQuery);
            // The All form of the IF bandwidth has only a setter.
            flexCapScpiBulider.AddSlowIQAllIFBwSetupCommand(SlowIQAllIFBWCommand);
            // The per-acquisition sample interval can be set and read.
            flexCapScpiBulider.AddSlowIQAcqSampleIntervalSetupCommand(SlowIQAcquisitionSampleIntervalCommand, SlowIQAcquisitionSampleIntervalQuery);
            // The All sample interval has no query.
            flexCapScpiBulider.AddSlowIQAllSampleIntervalSetupCommand(SlowIQAllSampleIntervalCommand);
            // The per-acquisition decimation setting has both a command and a query.
            flexCapScpiBulider.AddSlowIQAcqDFactorSetupCommand(SlowIQAcquisitionDFactorCommand, SlowIQAcquisitionDFactorQuery);
            // Like the other All forms, this one is registered without a query.
            flexCapScpiBulider.AddSlowIQAllDFACtorSetupCommand(SlowIQAllDFactorCommand);

            //// Active Acq Results.
            flexCapScpiBulider.AddActualAcqInstrumentGainSetupQuery(ActualAcqInstrumentGainQuery);
            // These actual-value nodes, the instrument gain above and the front-end gain here, are
            // query only.
            flexCapScpiBulider.AddActualAcqFrontEndGainSetupQuery(ActualAcqAutoFrontEndGainQuery);
            // The adapter preamp state is reported through a query only.
            flexCapScpiBulider.AddActualAcqMPAdapterPreampSetupQuery(ActualAcqMPAdapterPreampQuery);

            //// Diagnostic Queries
            flexCapScpiBulider.AddDiagnosticTimeStampStateCommand(DiagnosticTimeStampCommand, DiagnosticTimeStampQuery);
            // The time-stamp state above has a command and a query. The channel number here is
            // query only.
            flexCapScpiBulider.AddDiagnosticAcqChannelNumberQuery(DiagnosticAcqChannelNumberQuery);
            // The acquisition frequency is registered as a diagnostic query only.
            flexCapScpiBulider.AddDiagnosticAcqFrequencyQuery(DiagnosticAcqFrequencyQuery);

            ////PVT Time Offsets
            flexCapScpiBulider.AddPvtTimeOffsetsSetupCommand(PVTTimeOffsetsSetupCommand, PVTTimeOffsetsSetupQuery);

            // Initiate-resume is registered with a single command delegate.
            flexCapScpiBulider.AddInitResumeCommand(InitiateResumeCommand);
            // A single delegate is passed here, even though its name ends in Query.
            flexCapScpiBulider.AddInitArmedCommand(InitiateArmedQuery);
            // Each of the four standards gets a plain load command plus a string form with a
            // command and a query. GSM comes first.
            flexCapScpiBulider.AddLoadGsmLBerPatternCommand(LoadGsmLBerBitPatternCommand);
            // The GSM string form can be set and read back.
            flexCapScpiBulider.AddLoadGsmLBerPatternStringCommand(LoadGsmLBerBitPatternStringCommand, LoadGsmLBerBitPatternStringQuery);
            // The EDGE pattern uses the same load and string pairing as GSM.
            flexCapScpiBulider.AddLoadEdgeLBerPatternCommand(LoadEdgeLBerBitPatternCommand);
            // The EDGE string form has both a setter and a getter.
            flexCapScpiBulider.AddLoadEdgeLBerPatternStringCommand(LoadEdgeLBerBitPatternStringCommand, LoadEdgeLBerBitPatternStringQuery);
            // The WCDMA pattern is loaded with a command-only delegate.
            flexCapScpiBulider.AddLoadWcdmaLBerPatternCommand(LoadWcdmaLBerBitPatternCommand);
            // The WCDMA string form has a command and a query.
            flexCapScpiBulider.AddLoadWcdmaLBerPatternStringCommand(LoadWcdmaLBerBitPatternStringCommand, LoadWcdmaLBerBitPatternStringQuery);
            // TDSCDMA is the last of the four standards and follows the same pattern.
            flexCapScpiBulider.AddLoadTdscdmaLBerPatternCommand(LoadTdscdmaLBerBitPatternCommand);
            // The TDSCDMA string form has a command and a query.
            flexCapScpiBulider.AddLoadTdscdmaLBerPatternStringCommand(LoadTdscdmaLBerBitPatternStringCommand, LoadTdscdmaLBerBitPatternStringQuery);
            // The glitch mask type above and the time here each have a setter and a getter.
            flexCapScpiBulider.AddServiceTrigGlitchMaskTypeCommand(GlitchMaskTypeCommand, GlitchMaskTypeQuery);
            flexCapScpiBulider.AddServiceTrigGlitchMaskTimeCommand(GlitchMaskTimeCommand, GlitchMaskTimeQuery);
            // The ILPC setup is registered as a command with no query.
            flexCapScpiBulider.AddWcdmaILPCSetupCommand(WcdmaILPCSetupCommand);
            // Multiple-steps setup is the final registration, and it is command only.
            flexCapScpiBulider.AddMultipleStepsSetupCommand(MultipleStepsSetupCommand);
            #endregion
        }
    }
}
