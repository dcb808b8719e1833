/*
 * Declares which per-result values the basic PSD measurement publishes remotely, and declares the
 * delegate signatures for the remote commands and queries of the partial
 * FlexibleCaptureMeasurement class. AddBasicPSDRemoteResultsInfo takes a
 * FlexCapRemoteResultManager from its caller. It builds one result definition keyed by
 * ListSequencerMeasBitMap.BasicPSD, registers it with that manager, and then fills it with power,
 * adjacent-channel and EVM result entries. A single static FlexCapBtHciCtrl is created for the
 * type. Most delegate types come in pairs: a command form takes the new value, and a query form
 * returns the current value through a ref parameter. Most are indexed by acquisition number, and
 * the analysis-step pairs also take a step number.
 */
using System.Web;









using BriroDor.Application;

using BriroDor.Graph;

using BriroDor.Measurement;


using BriroDor.PlatformDatabase;

using BriroDor.Data;



using BriroDor.Interfaces;

using BriroDor.Types;

using BriroDor.Vsa.Assets;



using BriroDor.MAC;

using BriroDor.Physics;


using BriroDor.InstInterfaces;




using System.Collections.Concurrent;






using Keysight.SA.Hooks;

using Keysight.SA.Data;

using Keysight.Ccl.Api.UI;

using Keysight.Ccl.Api.UI.Scpi;



namespace BriroDor.Measurements.FlexibleCaptureMeasurement

{
    public partial class FlexibleCaptureMeasurement :

        MeasurementBase,

        ISAMMeasurement,

        IFlexCaptureMeasurement,

        IDataContainer

    {

        #region "Radio dependent remote results"



        /// <summary>
        /// Builds and registers the BasicPSD result definition. The definition is passed to
        /// AddRemoteResultDefinition first, and its entries are added afterwards. The method makes
        /// 75 Add calls, each naming a different ListSequencerBasicPSDResults member, and every
        /// call passes false as the second argument. Because the method is private, only code
        /// inside FlexibleCaptureMeasurement, including its other partial parts, can call it.
        /// </summary>
        private void AddBasicPSDRemoteResultsInfo( FlexCapRemoteResultManager remoteResultMgr )

        {

            // The generic argument ties this definition to the ListSequencerBasicPSDResults enum,
            // so only members of that enum can be added below. The definition is keyed by the
            // BasicPSD bit of ListSequencerMeasBitMap. The second constructor argument is 75, the
            // same figure as the number of Add calls in this method.
            var psd = new FlexCapRemoteResultDefinition<ListSequencerBasicPSDResults>( ListSequencerMeasBitMap.BasicPSD, 75 );

            // Registration happens before any entry is added. Code that later reads the manager
            // for BasicPSD goes through this definition object, not through a list built here.
            remoteResultMgr.AddRemoteResultDefinition( psd );



            // This first block of ten holds the scalar results: time stamp, occupied-bandwidth
            // spacing and channel bandwidth, two ACP status values, channel power, spectral
            // density, ACP noise floor, and peak and average power.
            psd.Add( ListSequencerBasicPSDResults.TimeStampSeconds, false );

            psd.Add( ListSequencerBasicPSDResults.OBWFreeSpacing, false );

            psd.Add( ListSequencerBasicPSDResults.OBWChannelBW, false );

            psd.Add( ListSequencerBasicPSDResults.ACPMeasStatus, false );

            psd.Add( ListSequencerBasicPSDResults.AltACPMeasStatus, false );

            psd.Add( ListSequencerBasicPSDResults.ChannelPwr, false );

            psd.Add( ListSequencerBasicPSDResults.PwrSpecDensity, false );

            psd.Add( ListSequencerBasicPSDResults.ACPMinimumNoise, false );

            psd.Add( ListSequencerBasicPSDResults.PeakPower, false );

            psd.Add( ListSequencerBasicPSDResults.AveragePower, false );



            // These three single EVM values are added apart from the grouped EVM blocks further
            // down. EvmHeaderPeakPower appears only here, while EvmHeaderPeakEvm and
            // EvmHeaderPeakEvmSym are added in the header block below.
            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPeakPower, false );

            psd.Add( ListSequencerBasicPSDResults.EvmPeakEvm, false );

            psd.Add( ListSequencerBasicPSDResults.EvmPeakEvmSym, false );



            // CF stands alone between the EVM singles and the adjacent-power groups.
            psd.Add( ListSequencerBasicPSDResults.CF, false );



            // This block of eight pairs each quantity as Upper then Lower. It covers the plain
            // value followed by Avg, Max and Min variants. The total-power block below follows the
            // same order, so a new statistic belongs in both blocks in the same position.
            psd.Add( ListSequencerBasicPSDResults.AltAdjUpperPower, false );

            psd.Add( ListSequencerBasicPSDResults.AltAdjLowerPower, false );

            psd.Add( ListSequencerBasicPSDResults.AvgAltAdjUpperPower, false );

            psd.Add( ListSequencerBasicPSDResults.AvgAltAdjLowerPower, false );

            psd.Add( ListSequencerBasicPSDResults.MaxAltAdjUpperPower, false );

            psd.Add( ListSequencerBasicPSDResults.MaxAltAdjLowerPower, false );

            psd.Add( ListSequencerBasicPSDResults.MinAltAdjUpperPower, false );

            psd.Add( ListSequencerBasicPSDResults.MinAltAdjLowerPower, false );



            // The adjacent total-power entries mirror the AltAdj block above: plain, Avg, Max,
            // Min, each as Upper then Lower.
            psd.Add( ListSequencerBasicPSDResults.AdjUpperTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.AdjLowerTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.AvgAdjUpperTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.AvgAdjLowerTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.MaxAdjUpperTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.MaxAdjLowerTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.MinAdjUpperTotalPower, false );

            psd.Add( ListSequencerBasicPSDResults.MinAdjLowerTotalPower, false );



            // These four alternate EVM values list average, maximum and minimum before the
            // all-symbols entry. The grouped EVM blocks below list them as Average, Minimum,
            // Maximum instead.
            psd.Add( ListSequencerBasicPSDResults.AltEvmAvgSpeAll, false );

            psd.Add( ListSequencerBasicPSDResults.AltEvmMaxSpeAll, false );

            psd.Add( ListSequencerBasicPSDResults.AltEvmMinSpeAll, false );

            psd.Add( ListSequencerBasicPSDResults.AltEvmAllSyms, false );



            // The "All" EVM family starts here. Each quantity is added as Average, Minimum,
            // Maximum in that order, followed by the vs-symbol-count entries and the peak pair.
            // The Header and Data families below use the same quantity names, so a result added to
            // one family usually needs matching lines in the others.
            psd.Add( ListSequencerBasicPSDResults.EvmAllPowerAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllPowerMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllPowerMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsSymAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsSymMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllRmsSymMaximum, false );



            // The vs-symbol entries step through one, two, four and eight symbols. The Header
            // family repeats this set, but the Data family has no vs-symbol entries.
            psd.Add( ListSequencerBasicPSDResults.EvmAllVsOneSymbol, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllVsTwoSymbols, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllVsFourSymbols, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllVsEightSymbols, false );



            // The peak EVM value is followed by the symbol it occurred on. The Header and Data
            // families end with the same pair.
            psd.Add( ListSequencerBasicPSDResults.EvmAllPeakEvm, false );

            psd.Add( ListSequencerBasicPSDResults.EvmAllPeakEvmSym, false );



            // The Header family repeats the All layout: power, RMS and RMS-per-symbol triples, the
            // vs-symbol set, then the peak pair.
            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPowerAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPowerMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPowerMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsSymAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsSymMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderRmsSymMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmHeaderVsOneSymbol, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderVsTwoSymbols, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderVsFourSymbols, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderVsEightSymbols, false );



            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPeakEvm, false );

            psd.Add( ListSequencerBasicPSDResults.EvmHeaderPeakEvmSym, false );



            // The Data family has power, RMS and RMS-per-symbol triples but no vs-symbol entries,
            // so it has three fewer groups than the All and Header families.
            psd.Add( ListSequencerBasicPSDResults.EvmDataPowerAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataPowerMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataPowerMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsMaximum, false );



            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsSymAverage, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsSymMinimum, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataRmsSymMaximum, false );



            // These are the last two entries of the definition, bringing the total to 75.
            psd.Add( ListSequencerBasicPSDResults.EvmDataPeakEvm, false );

            psd.Add( ListSequencerBasicPSDResults.EvmDataPeakEvmSym, false );

        }



        #endregion



        /// <summary>
        /// This is a static field, so one FlexCapBtHciCtrl is created when the type is initialised
        /// and is shared by every FlexibleCaptureMeasurement instance. The field is public and not
        /// readonly, so an assignment anywhere replaces it for all instances at once.
        /// </summary>
        public static FlexCapBtHciCtrl BtHciCtrl = new FlexCapBtHciCtrl();



        #region "Remote command delegates"



        /// <summary>
        /// These delegate types are private nested types, usable only inside
        /// FlexibleCaptureMeasurement. Command delegates take the new value by value. Query
        /// delegates take the same value as a ref parameter, so a caller must pass a definitely
        /// assigned variable and reads the result from it after the call.
        /// </summary>
        private delegate void AcquisitionSetupAverageNumberCommandDelegate( int acqNumber, int avgNum );

        private delegate void AcquisitionSetupAverageNumberQueryDelegate( int acqNumber, ref int avgNum );

        private delegate void AcquisitionSetupChannelFrequencyCommandDelegate( int acqNumber, double chFreq );

        private delegate void AcquisitionSetupChannelFrequencyQueryDelegate( int acqNumber, ref double chFreq );

        private delegate void AcquisitionSetupChannelNumberCommandDelegate( int acqNumber, int channel );

        private delegate void AcquisitionSetupChannelNumberQueryDelegate( int acqNumber, ref int channel );

        /// <summary>
        /// This signature carries the full acquisition setup in one call: acquisition number plus
        /// eighteen settings, from radio standard through to signal input port. Each setting also
        /// has its own per-field command and query pair in this region.
        /// </summary>
        private delegate void AcquisitionSetupCmdDelegate( int acqNumber, ListSequencerRadioStandard radioStandard, ListSequencerRadioBand radioBand, RadioDevice radioDevice, double frequency, int averageNumber, double peakPower, ListSequencerInstrumentGain instrumentGain, double transitionTime, double duration, ListSequencerTriggerInput inputTrigger, double inputTriggerLevel, double inputTriggerDelay, ListSequencerTriggerOutput outputTrigger, double elecAtten, MultiportAdapterInputPort mpAdapterInputPort, bool mpAdapterInputPreamp, ListSequencerCooperationType cooperationType, RfInputPort acqSignalInputPort );

        private delegate void AcquisitionSetupCooperationTypeCommandDelegate( int acqNumber, ListSequencerCooperationType cooperationType );

        private delegate void AcquisitionSetupCooperationTypeQueryDelegate( int acqNumber, ref ListSequencerCooperationType cooperationType );

        private delegate void AcquisitionSetupDurationTimeCommandDelegate( int acqNumber, double duration );

        private delegate void AcquisitionSetupDurationTimeQueryDelegate( int acqNumber, ref double duration );

        private delegate void AcquisitionSetupElecAttenCommandDelegate( int acqNumber, double elecAtten );

        private delegate void AcquisitionSetupElecAttenQueryDelegate( int acqNumber, ref double elecAtten );

        private delegate void AcquisitionSetupFrequencyCommandDelegate( int acqNumber, double frequency );

        private delegate void AcquisitionSetupFrequencyQueryDelegate( int acqNumber, ref double frequency );

        private delegate void AcquisitionSetupIfGainCommandDelegate( int acqNumber, ListSequencerInstrumentGain ifGain );

        private delegate void AcquisitionSetupIfGainQueryDelegate( int acqNumber, ref ListSequencerInstrumentGain ifGain );

        private delegate void AcquisitionSetupInputTriggerDelayCommandDelegate( int acqNumber, double inputTriggerDelay );

        private delegate void AcquisitionSetupInputTriggerDelayQueryDelegate( int acqNumber, ref double inputTriggerDelay );

        private delegate void AcquisitionSetupInputTriggerLevelCommandDelegate( int acqNumber, double inputTriggerLevel );

        private delegate void AcquisitionSetupInputTriggerLevelQueryDelegate( int acqNumber, ref double inputTriggerLevel );

        private delegate void AcquisitionSetupInputTriggerTypeCommandDelegate( int acqNumber, ListSequencerTriggerInput inputTriggerType );

        private delegate void AcquisitionSetupInputTriggerTypeQueryDelegate( int acqNumber, ref ListSequencerTriggerInput inputTriggerType );

        private delegate void AcquisitionSetupMPAdapterGainCommandDelegate( int acqNumber, bool mpaGain );

        private delegate void AcquisitionSetupMPAdapterGainQueryDelegate( int acqNumber, ref bool mpaGain );

        private delegate void AcquisitionSetupMPAdapterInputCommandDelegate( int acqNumber, MultiportAdapterInputPort mpaIputPort );

        private delegate void AcquisitionSetupMPAdapterInputQueryDelegate( int acqNumber, ref MultiportAdapterInputPort mpaIputPort );

        private delegate void AcquisitionSetupOutputTriggerTypeCommandDelegate( int acqNumber, ListSequencerTriggerOutput outputTriggerType );

        private delegate void AcquisitionSetupOutputTriggerTypeQueryDelegate( int acqNumber, ref ListSequencerTriggerOutput outputTriggerType );

        /// <summary>
        /// The parameter-list pairs swap a whole list at once. Their command forms take a ListValue
        /// and their query forms return one directly, instead of through a ref parameter. This pair
        /// and the analysis-step batch pair take no acquisition number, while the analysis-step
        /// list pair does.
        /// </summary>
        private delegate void AcquisitionSetupParameterListCommandDelegate( ListValue parameterList );

        private delegate ListValue AcquisitionSetupParameterListQueryDelegate();

        private delegate void AcquisitionSetupPeakPowerCommandDelegate( int acqNumber, double peakPower );

        private delegate void AcquisitionSetupPeakPowerQueryDelegate( int acqNumber, ref double peakPower );

        /// <summary>
        /// This query mirrors AcquisitionSetupCmdDelegate: it has the same eighteen settings in the
        /// same order, each as ref, while acqNumber stays a value parameter. Reordering one
        /// signature without the other would misalign the fields.
        /// </summary>
        private delegate void AcquisitionSetupQueryDelegate( int acqNumber, ref ListSequencerRadioStandard radioStandard, ref ListSequencerRadioBand radioBand, ref RadioDevice radioDevice, ref double frequency, ref int averageNumber, ref double peakPower, ref ListSequencerInstrumentGain instrumentGain, ref double transitionTime, ref double duration, ref ListSequencerTriggerInput inputTrigger, ref double inputTriggerLevel, ref double inputTriggerDelay, ref ListSequencerTriggerOutput outputTrigger, ref double elecAtten, ref MultiportAdapterInputPort mpAdapterInputPort, ref bool mpAdapterInputPreamp, ref ListSequencerCooperationType cooperationType, ref RfInputPort acqSignalInputPort );

        private delegate void AcquisitionSetupRadioBandCommandDelegate( int acqNumber, ListSequencerRadioBand radioBand );

        private delegate void AcquisitionSetupRadioBandQueryDelegate( int acqNumber, ref ListSequencerRadioBand radioBand );

        private delegate void AcquisitionSetupRadioDeviceCommandDelegate( int acqNumber, RadioDevice radioDevice );

        private delegate void AcquisitionSetupRadioDeviceQueryDelegate( int acqNumber, ref RadioDevice radioDevice );

        private delegate void AcquisitionSetupRadioStandardCommandDelegate( int acqNumber, ListSequencerRadioStandard radioStandard );

        private delegate void AcquisitionSetupRadioStandardQueryDelegate( int acqNumber, ref ListSequencerRadioStandard radioStandard );

        private delegate void AcquisitionSetupSignalInputCommandDelegate( int acqNumber, RfInputPort acqSignalIputPort );

        private delegate void AcquisitionSetupSignalInputQueryDelegate( int acqNumber, ref RfInputPort acqSignalIputPort );

        private delegate void AcquisitionSetupTransTimeCommandDelegate( int acqNumber, double transTime );

        private delegate void AcquisitionSetupTransTimeQueryDelegate( int acqNumber, ref double transTime );

        /// <summary>
        /// The Actual* queries have no matching command. They only report values for an
        /// acquisition, with gains returned as double rather than as the
        /// ListSequencerInstrumentGain type used by the setup delegates.
        /// </summary>
        private delegate void ActualAcqAutoFrontEndGainQueryDelegate( int acqNumber, ref double actualAcqFrontEndGain );

        private delegate void ActualAcqInstrumentGainQueryDelegate( int acqNumber, ref double actualAcqInstrumentGain );

        /// <summary>
        /// The multiport adapter preamp state is reported here as a string, while the MPAdapterGain
        /// command and query use bool.
        /// </summary>
        private delegate void ActualAcqMPAdapterPreampQueryDelegate( int acqNumber, ref string actualAcqMPAdapterPreamp );

        private delegate void AnalysisStepBatchSetupParameterListCommandDelegate( ListValue parameterList );

        private delegate ListValue AnalysisStepBatchSetupParameterListQueryDelegate();

        /// <summary>
        /// An analysis step is addressed by acquisition number and step number together. The
        /// measurement bitmap is an int here and in the MeasBitmap pair.
        /// </summary>
        private delegate void AnalysisStepSetupCmdDelegate( int acqNumber, int stepNumber, double offset, double interval, int measBitmap, double expectedPower );

        private delegate void AnalysisStepSetupExpectedPowerCommandDelegate( int acqNumber, int stepNumber, double expectedPower );

        private delegate void AnalysisStepSetupExpectedPowerQueryDelegate( int acqNumber, int stepNumber, ref double expectedPower );

        private delegate void AnalysisStepSetupIntervalCommandDelegate( int acqNumber, int stepNumber, double interval );

        private delegate void AnalysisStepSetupIntervalQueryDelegate( int acqNumber, int stepNumber, ref double interval );

        /// <summary>
        /// Unlike the fetch delegate below, which takes a ListSequencerMeasBitMap, this pair passes
        /// the measurement bitmap as a plain int.
        /// </summary>
        private delegate void AnalysisStepSetupMeasBitmapCommandDelegate( int acqNumber, int stepNumber, int measBitmap );

        private delegate void AnalysisStepSetupMeasBitmapQueryDelegate( int acqNumber, int stepNumber, ref int measBitmap );

        private delegate void AnalysisStepSetupOffsetCommandDelegate( int acqNumber, int stepNumber, double offset );

        private delegate void AnalysisStepSetupOffsetQueryDelegate( int acqNumber, int stepNumber, ref double offset );

        /// <summary>
        /// The analysis-step list is scoped to one acquisition. The command takes acqNumber and a
        /// ListValue, and the query returns the list for that acquisition.
        /// </summary>
        private delegate void AnalysisStepSetupParameterListCommandDelegate( int acqNumber, ListValue parameterList );

        private delegate ListValue AnalysisStepSetupParameterListQueryDelegate( int acqNumber );

        private delegate void AnalysisStepSetupQueryDelegate( int acqNumber, int stepNumber, ref double offset, ref double interval, ref int measBitmap, ref double expectedPower );

        /// <summary>
        /// The fetch delegates return SAListValue directly. There are three forms: one narrowed by
        /// acquisition and step, one by acquisition alone, and one that adds a bitmap and result
        /// name to select a single result.
        /// </summary>
        private delegate SAListValue AsyncFetchAcqAndStepResultsDelegate( int acqNumber, int stepNumber );

        private delegate SAListValue AsyncFetchAcqResultsDelegate( int acqNumber );

        private delegate SAListValue AsynchFetchAcqAndStepSpecifiedResultsQueryDelegate( int acqNumber, int stepNumber, ListSequencerMeasBitMap measBitmap, string resultName );

        /// <summary>
        /// This query reports a result state for one acquisition through a ref bool, separately
        /// from the fetches that return data.
        /// </summary>
        private delegate void AsynchFetchAcquisitionResultsStateQueryDelegate( int acqNumber, ref bool resultState );

        /// <summary>
        /// The configuration-set clear command takes no arguments, and the save command takes a
        /// radio standard with a name. Setup and its query link a named configuration to an
        /// acquisition number.
        /// </summary>
        private delegate void ConfigurationsetClearCommandDelegate();

        private delegate void ConfigurationsetSaveCommandDelegate( ListSequencerRadioStandard radioStandard, string configName );

        private delegate void ConfigurationsetSetupCommandDelegate( int acqNumber, string configName );

        private delegate void ConfigurationsetSetupQueryDelegate( int acqNumber, ref string configname );

        private delegate void DiagnosticAcqChannelNumberQueryDelegate( int acqNumber, ref int channelNumber );

        private delegate void DiagnosticAcqFrequencyQueryDelegate( int acqNumber, ref double frequency );

        /// <summary>
        /// The time-stamp diagnostic level is set and read as an int without any acquisition
        /// number.
        /// </summary>
        private delegate void DiagnosticTimeStampCommandDelegate( int level );

        private delegate void DiagnosticTimeStampQueryDelegate( ref int level );

        private delegate void GlitchMaskTimeCommandDelegate( double glitchMaskTime );

        private delegate void GlitchMaskTimeQueryDelegate( ref double glitchMaskTime );

        private delegate void GlitchMaskTypeCommandDelegate( ListSequencerTrigGlitchMaskType glitchMaskType );

        private delegate void GlitchMaskTypeQueryDelegate( ref ListSequencerTrigGlitchMaskType glitchMaskType );

        /// <summary>
        /// The armed query reports through a ref bool, while the resume command takes no arguments
        /// and returns nothing.
        /// </summary>
        private delegate void InitiateArmedQueryDelegate( ref bool initSuccessful );

        private delegate void InitiateResumeCommandDelegate();

        /// <summary>
        /// There are four ways to load a bit pattern. The generic form takes a file path, the
        /// indexed string form stores a pattern per index, and the TD-SCDMA and WCDMA string forms
        /// each hold a single pattern. Their query forms return the string directly.
        /// </summary>
        private delegate void LoadLBerBitPatternCommandDelegate( string patternPath );

        private delegate void LoadLBerBitPatternStringCommandDelegate( int patternIndex, string patternString );

        private delegate string LoadLBerBitPatternStringQueryDelegate( int patternIndex );

        private delegate void LoadTdscdmaLBerBitPatternStringCommandDelegate( string patternString );

        private delegate string LoadTdscdmaLBerBitPatternStringQueryDelegate();

        private delegate void LoadWcdmaLBerBitPatternStringCommandDelegate( string patternString );

        private delegate string LoadWcdmaLBerBitPatternStringQueryDelegate();

        /// <summary>
        /// This delegate sets up several analysis steps in one call using a start power and a power
        /// step. Its final bool is named append, as in WcdmaILPCSetupCommandDelegate. The
        /// acquisition is passed as acqIndex rather than acqNumber.
        /// </summary>
        private delegate void MultipleStepsSetupCommandDelegate( int acqIndex, int analysisStepNumber, double analysisOffset, double analysisInterval, double stepInterval, double startPower, double powerStep, int measBitMap, bool append );

        private delegate void NumberAnalysisStepsCmdDelegate( int index, int numberAnalysisSteps );

        private delegate void NumberAnalysisStepsQueryDelegate( int index, ref int numberAnalysisSteps );

        /// <summary>
        /// The PVT time-offset and phase-calibration-time pairs exchange a whole ListValue, with no
        /// acquisition number.
        /// </summary>
        private delegate void PVTTimeOffsetsSetupCommandDelegate( ListValue timelist );

        private delegate ListValue PVTTimeOffsetsSetupQueryDelegate();

        private delegate void PhaseCalibrationTimeSetupCommandDelegate( ListValue timeList );

        private delegate ListValue PhaseCalibrationTimeSetupQueryDelegate();

        /// <summary>
        /// The slow IQ point-count and actual-sample-rate delegates are query-only, while
        /// decimation factor, IF bandwidth and sample interval each have a command and query pair
        /// per acquisition.
        /// </summary>
        private delegate void SlowIQAcqPointsQueryDelegate( int acqNumber, ref int acqIQPoints );

        private delegate void SlowIQAcquisitionDFactorCommandDelegate( int acqNumber, int acqDFactor );

        private delegate void SlowIQAcquisitionDFactorQueryDelegate( int acqNumber, ref int acqDFactor );

        private delegate void SlowIQAcquisitionIFBWCommandDelegate( int acqNumber, double acqIFBW );

        private delegate void SlowIQAcquisitionIFBWQueryDelegate( int acqNumber, ref double acqIFBW );

        private delegate void SlowIQAcquisitionSampleIntervalCommandDelegate( int acqNumber, double acqSampleInterval );

        private delegate void SlowIQAcquisitionSampleIntervalQueryDelegate( int acqNumber, ref double acqSampleInterval );

        private delegate void SlowIQActualSampleRateQueryDelegate( int acqNumber, ref double acqSampleRate );

        /// <summary>
        /// The SlowIQAll commands take a single value with no acquisition number, unlike the
        /// per-acquisition slow IQ delegates above. None of the three has a query form.
        /// </summary>
        private delegate void SlowIQAllDFactorCommandDelegate( int acqDFactor );

        private delegate void SlowIQAllIFBWCommandDelegate( double acqIFBW );

        private delegate void SlowIQAllSampleIntervalCommandDelegate( double acqSampleInterval );

        /// <summary>
        /// The ILPC setup takes a frequency and peak power, a step count, size and interval, a
        /// FlexCapEnums.FlexCapILPCPattern, a fastPower flag and an append flag, in that order.
        /// </summary>
        private delegate void WcdmaILPCSetupCommandDelegate( double frequency, double peakPower, int stepCount, double stepSize, double stepInterval, FlexCapEnums.FlexCapILPCPattern pattern, bool fastPower, bool append );



        #endregion
    }
}
