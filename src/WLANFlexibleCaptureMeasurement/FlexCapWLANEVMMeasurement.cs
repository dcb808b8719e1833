/*
 * Copies a WLAN EVM measurement's settings from a parameter dictionary onto a WLANEVMInterface
 * object held by the base class. SetupToMac first writes fixed OFDM and DSSS defaults. It then
 * tests the mode interface's Name for each of seven substrings, and for every match it reads the
 * element at that standard's WLAN_DemodIndex slot of each parameter array and writes it onto the
 * same object. Six branches fill OFDM demodulation, tracking and limit fields. The WLAN11BG branch
 * fills DSSS fields and also reads several scalars straight from the dictionary. The tests are
 * independent if statements, so their order decides which value survives when several match, and
 * fields a branch leaves alone keep the defaults.
 */
using System;
using Keysight.SA.Data;
using Keysight.SA.Physics;
using BriroDor.Types;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC;

// This is an example measurement list submodule that is based off of the FlexCapLeasedMeasurementBase measurement.  See the documetnation on 
// this base class for what pieces need to be written for a flex cap measurement list submodule.
namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    /// <summary>
    /// Measurement-list submodule that gives the base class the name "WLANEVM" and the WLAN EVM
    /// interface object, and fills that object in SetupToMac; the mode interface is kept only so
    /// its Name can pick the standard.
    /// </summary>
    class FlexCapWLANEVMMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Mode interface whose Name selects the branches in SetupToMac. It starts null and is set
        /// only by the constructor, so a null modeInterface argument would make the Name read in
        /// SetupToMac throw NullReferenceException.
        /// </summary>
        private ModeInterfaceBase m_modeInterface = null;

        // We always need to have at least the interface object to pass to the mac as our arguemnt to the base class
        public FlexCapWLANEVMMeasurement(WLANEVMInterface wlanEVMInterface, ModeInterfaceBase modeInterface)
            : base("WLANEVM", wlanEVMInterface)
        {
            // Stored as given, with no null check; the WLANEVMInterface goes to the base
            // constructor instead of a field here, and SetupToMac reaches it again through
            // m_MacInterface.
            m_modeInterface = modeInterface;
        }

        
        /// <summary>
        /// Overrides the base hook with an empty body, so this measurement adds no work at that
        /// point and all of its configuration happens in SetupToMac.
        /// </summary>
        protected override void Initialize()
        {

        }

        /// <summary>
        /// Builds the MAC configuration in three stages: fetch every parameter handle from m_Dict
        /// by string key, write defaults that every mode starts from, then run each Name-matched
        /// branch to overwrite those defaults with that standard's slot. Nothing is returned; the
        /// result is the state left on the WLANEVMInterface object. All handles are fetched before
        /// any branch runs, so every key below is looked up on each call, even when no branch then
        /// uses it.
        /// </summary>
        public override void SetupToMac()
        {
            // The branch tests use string.Contains, which is ordinal and case-sensitive, so
            // "wlan11ag" would not match "WLAN11AG". A Name that contains none of the seven
            // substrings leaves only the defaults written before the branches.
            string arguementName = m_modeInterface.Name;
            // The as cast yields null when the base's interface object is not a WLANEVMInterface.
            // The cast itself does not throw; the first property write below would then throw
            // NullReferenceException instead.
            WLANEVMInterface macDataObject = m_MacInterface as WLANEVMInterface;

            // Set up mac object here
            WLSSpectrumType tempCheck;

            // Each array handle holds one element per standard, and a branch selects its element
            // by casting a WLAN_DemodIndex member to int. Any array a branch reads must therefore
            // reach that branch's index. The key strings must match the dictionary's keys exactly,
            // including spaces, as in "Meas Interval" and "Symbol Time Adjust".
            IIntParameterArray ResultLengthBuf = m_Dict.SafeGet<IIntParameterArray>("Meas Interval");
            // Double-valued arrays such as this one are narrowed to float when written to the MAC
            // object, so a value is rounded to the nearest float; for example, a guard interval of
            // 0.8 arrives as about 0.80000001.
            IDoubleParameterArray GuardIntervalBuf = m_Dict.SafeGet<IDoubleParameterArray>("GuardInterval");
            // Enum-typed arrays (Eq Training, Sync Training Seq, Mirror Freq) are read through
            // Value and then cast, to int or to WLSSpectrumType. The MAC side therefore receives
            // the enum's underlying number, not its name.
            IEnumParameterArray EqTrainingBuf = m_Dict.SafeGet<IEnumParameterArray>("Eq Training");
            IDoubleParameterArray SymTimeAdjBuf = m_Dict.SafeGet<IDoubleParameterArray>("Symbol Time Adjust");
            IEnumParameterArray SyncTypeBuf = m_Dict.SafeGet<IEnumParameterArray>("Sync Training Seq");
            // Boolean arrays are written straight through without conversion, one flag per
            // standard.
            IBooleanParameterArray IqNormalizeBuf = m_Dict.SafeGet<IBooleanParameterArray>("IQ Normalize");
            IBooleanParameterArray IqCompBuf = m_Dict.SafeGet<IBooleanParameterArray>("IQ Compensation");
            // Mirror Freq is not copied as it stands; each branch converts its element to
            // WLSSpectrumType and then reduces it to a bool.
            IEnumParameterArray MirrorFreqBuf = m_Dict.SafeGet<IEnumParameterArray>("Mirror Freq");
            IDoubleParameterArray SubCarrierSpacingBuf = m_Dict.SafeGet<IDoubleParameterArray>("Sub Carrier Spacing");
            // The three tracking arrays are all applied only by the OFDM branches. The WLAN11BG
            // branch reads just the phase array, and writes it to DSSSTrkPhase.
            IBooleanParameterArray TrkAmpBuf = m_Dict.SafeGet<IBooleanParameterArray>("Trk Amplitude");
            IBooleanParameterArray TrkPhaseBuf = m_Dict.SafeGet<IBooleanParameterArray>("Trk Phase");
            IBooleanParameterArray TrkTimingBuf = m_Dict.SafeGet<IBooleanParameterArray>("Trk Timing");

            // These handles differ in shape. The EVM limit test state is a single boolean shared
            // by every standard, while the frequency, symbol-clock and chip-clock limits are
            // per-standard arrays indexed like the rest.
            IBooleanParameter WlanEvmLimitOnBuf = m_Dict.SafeGet<IBooleanParameter>("EVM Limit Test State");
            IDoubleParameterArray LimitFreqErrorBuf = m_Dict.SafeGet<IDoubleParameterArray>("LimitFreqError");
            // SymbolClockError and ChipClockError are read by all seven branches, the OFDM ones
            // included, and written to LimitSymbolClockError and LimitChipClockError.
            IDoubleParameterArray SymbolClockError = m_Dict.SafeGet<IDoubleParameterArray>("LimitSymbolClockError");
            IDoubleParameterArray ChipClockError = m_Dict.SafeGet<IDoubleParameterArray>("LimitChipClockError");

            // Relative-amplitude arrays hold the per-standard IQ offset and EVM limits. Every
            // branch copies all of them, narrowed to float, whether or not its standard uses that
            // rate or modulation.
            IRelativeAmplitudeParameterArray LimitIqOffsetBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LimitIQOffset");
            // The eight rate-named EVM limits, 6M through 54M, are each copied by every branch
            // from its own index.
            IRelativeAmplitudeParameterArray Limit6MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit6MRmsEvm");
            IRelativeAmplitudeParameterArray Limit9MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit9MRmsEvm");
            IRelativeAmplitudeParameterArray Limit12MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit12MRmsEvm");
            IRelativeAmplitudeParameterArray Limit18MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit18MRmsEvm");
            IRelativeAmplitudeParameterArray Limit24MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit24MRmsEvm");
            IRelativeAmplitudeParameterArray Limit36MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit36MRmsEvm");
            IRelativeAmplitudeParameterArray Limit48MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit48MRmsEvm");
            IRelativeAmplitudeParameterArray Limit54MRmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit54MRmsEvm");
            // The coding-rate EVM limits run from BPSK rate 1/2 up to 256-QAM rate 5/6. The QPSK
            // rate 1/2 array is read twice per OFDM branch, because it also supplies LimitRmsEvm.
            IRelativeAmplitudeParameterArray LimitBpskR1B2RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LimitBpskR1B2RmsEvm");
            IRelativeAmplitudeParameterArray LimitQpskR1B2RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LimitQpskR1B2RmsEvm");
            IRelativeAmplitudeParameterArray LimitQpskR3B4RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LimitQpskR3B4RmsEvm");
            IRelativeAmplitudeParameterArray Limit16QamR1B2RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit16QamR1B2RmsEvm");
            IRelativeAmplitudeParameterArray Limit16QamR3B4RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit16QamR3B4RmsEvm");
            IRelativeAmplitudeParameterArray Limit64QamR2B3RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit64QamR2B3RmsEvm");
            IRelativeAmplitudeParameterArray Limit64QamR3B4RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit64QamR3B4RmsEvm");
            IRelativeAmplitudeParameterArray Limit64QamR5B6RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit64QamR5B6RmsEvm");
            IRelativeAmplitudeParameterArray Limit256QamR3B4RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit256QamR3B4RmsEvm");
            IRelativeAmplitudeParameterArray Limit256QamR5B6RmsEvmBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("Limit256QamR5B6RmsEvm");
            // The A and B limits come as two upper/lower pairs, and each branch copies all four
            // from its slot.
            IRelativeAmplitudeParameterArray UpperLimitABuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("UpperLimitA");
            IRelativeAmplitudeParameterArray UpperLimitBBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("UpperLimitB");
            IRelativeAmplitudeParameterArray LowerLimitABuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LowerLimitA");
            IRelativeAmplitudeParameterArray LowerLimitBBuf = m_Dict.SafeGet<IRelativeAmplitudeParameterArray>("LowerLimitB");

            // These three handles are single values, not arrays. RF carrier suppression and
            // 1000-chip EVM apply the same number to every standard, and each branch writes them
            // unchanged apart from narrowing to float.
            IRelativeAmplitudeParameter LimitRfCarrSuppressBuf = m_Dict.SafeGet<IRelativeAmplitudeParameter>("LimitRfCarrSuppress");
            // The scalar LimitRmsEvm parameter is read only by the WLAN11BG branch. The OFDM
            // branches fill the MAC's LimitRmsEvm from the QPSK rate 1/2 array instead.
            IDoubleParameter LimitRmsEvmBuf = m_Dict.SafeGet<IDoubleParameter>("LimitRmsEvm");
            IDoubleParameter Limit1000ChipsEvmBuf = m_Dict.SafeGet<IDoubleParameter>("Limit1000ChipsEvm");

            // OFDM defaults applied before any branch: automatic result length, a maximum and a
            // requested length of 60, zero offset, guard interval selector 4, automatic data
            // modulation and format 0. The OFDM branches later replace OFDMMaximumResultLength
            // with their measure interval. The WLAN11BG branch does not, so on that path 60 stays
            // in effect.
            macDataObject.OFDMResultLengthAuto = true;
            macDataObject.OFDMMaximumResultLength = 60;
            macDataObject.OFDMResLenIn = 60;
            macDataObject.OFDMMeasOffset = 0;
            // OFDMFromHTSIG is set false here and no branch changes it, so every mode runs with it
            // off.
            macDataObject.OFDMFromHTSIG = false;
            macDataObject.OFDMGuardIntervalSel = 4;
            macDataObject.OFDMDataModAuto = true;
            macDataObject.OFDMDataModFmtIn = 0;

            // DSSS defaults: zero offset, a requested result length of 2816 and a maximum of
            // 96360. Only the WLAN11BG branch changes the maximum, setting DSSSResLenMax to its
            // measure interval; every other path keeps 96360.
            macDataObject.DSSSMeasOffset = 0;
            macDataObject.DSSSResLenIn = 2816;
            macDataObject.DSSSResLenMax = 96360;

            // resultLengthAuto is a local fixed at true, so the first arm runs and
            // DSSSResultLengthAuto is set true. Changing the local to false would take the other
            // arm and turn automatic DSSS result length off.
            bool resultLengthAuto = true;
            if (resultLengthAuto)
            {
                macDataObject.DSSSResultLengthAuto = true;
            }
            else
            {
                macDataObject.DSSSResultLengthAuto = false;
            }
            macDataObject.DSSSDataModAuto = true;	//This is to set the Data Format Auto on since this is the WLAN11B/G/N measurement
            // The format enum here belongs to ModAccuracyBebopHandler, whereas the descramble and
            // filter enums in the WLAN11BG branch belong to WlanModAccuracyBebopHandler.
            macDataObject.DSSSDataModFmtIn = ModAccuracyBebopHandler.DSSSDataModFormat.modAuto;	//This is to set the Data Format Auto on since this is the WLAN11B/G/N measurement

            // WLAN11AG branch: every array is read at OFDM_11AG_INDEX and the FFT length is 64.
            // This is an if, not else-if, so a Name that also holds a later substring goes on into
            // that branch, and the later values replace these.
            if (arguementName.Contains("WLAN11AG"))
            {
                // FFT length is a constant of the branch, not a dictionary value. It is 64 here
                // and in the DSSSOFDM, 11N 20M and 11AC 20M branches, and 128 in the two 40M
                // branches.
                macDataObject.OFDMFFTLength = 64;
                // This must stay ahead of the OFDMMaximumResultLength line below, because that
                // line takes its value by reading OFDMMeasInterval back.
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // The guard interval length is narrowed from double to float.
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // The equalizer training enum is cast to int, so the MAC receives its underlying
                // number.
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // Replaces the default maximum of 60 with the interval just written, so that the
                // maximum equals the requested interval. For example, an interval of 100 gives a
                // maximum of 100.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // Sync type is passed as the enum's integer value, in the same way as equalizer
                // training.
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;

                // The IQ normalize and IQ compensation flags are copied unchanged from this
                // standard's slot.
                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;

                 // tempCheck is shared scratch storage reused by every branch. It only carries the
                 // Mirror Freq element into the comparison on the next line.
                 tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                 // OFDMMirrorFreq becomes true only when the element equals
                 // WLSSpectrumType.unInverted, and any other enum value gives false. An unInverted
                 // setting therefore switches OFDMMirrorFreq on, and every other setting switches
                 // it off.
                 macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;
               
                // Subcarrier spacing is narrowed from double to float.
                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // The amplitude, phase and timing tracking switches are copied one for one from
                // this standard's slot.
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;

                //Overall OFDM RMS EVM limit 
           
                macDataObject.LimitOFDMRmsEvm = 16;
                // LimitOFDMRmsEvm above is the literal 16 in every branch and is never read from
                // the dictionary. The per-rate limits from here on come from this standard's slot.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;

                // Each of the four A/B limits is narrowed to float from this standard's slot.
                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
           
                // LimitRmsEvm takes the QPSK rate 1/2 element from this standard's slot, which is
                // the same number already written to LimitQpskR1B2RmsEvm. The scalar LimitRmsEvm
                // parameter plays no part in this branch.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value;
                // Chip EVM, RF carrier suppression and the limit-on flag are single parameters, so
                // every branch writes identical values for them.
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // The symbol-clock and chip-clock limits are read from this standard's slot even
                // though the branch configures OFDM. The extra parentheses do not change the float
                // conversion.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.OFDM_11AG_INDEX].Value);

                

            }

            // WLANDSSSOFDM branch: it sets the same fields with the same 64-point FFT as the
            // WLAN11AG branch, but reads OFDM_DSSS_INDEX. It leaves the DSSS demodulation fields
            // at the defaults written before the branches.
            if (arguementName.Contains("WLANDSSSOFDM"))
            {
                macDataObject.OFDMFFTLength = 64;
                // As in every OFDM branch, the interval is written first and then copied into the
                // maximum result length a few lines below.
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                // The maximum result length again mirrors the interval for this standard.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;

                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;

                 // The same unInverted-to-true mapping as the other branches, applied to this
                 // standard's Mirror Freq slot.
                 tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                 macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;
               
                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;

                //Overall OFDM RMS EVM limit 
           
                macDataObject.LimitOFDMRmsEvm = 16;
                // Per-rate limits from OFDM_DSSS_INDEX; LimitOFDMRmsEvm above remains the fixed
                // 16.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;

                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
           
                // As in the other OFDM branches, LimitRmsEvm comes from the QPSK rate 1/2 slot,
                // not from the scalar LimitRmsEvm parameter.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value;
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Clock-error limits come from OFDM_DSSS_INDEX, which completes this standard's
                // limit set.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.OFDM_DSSS_INDEX].Value);

            }

            // WLAN11N20M branch: a 64-point FFT and all values read at WLAN_11N_20M_INDEX. If a
            // Name held both this text and "WLAN11AG", the earlier branch would run first and
            // these writes would then replace its values.
            if (arguementName.Contains("WLAN11N20M"))
            {
                // 64 points, as in the other 20M branches.
                macDataObject.OFDMFFTLength = 64;
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                // The maximum result length follows the interval set two lines above.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;

                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;

                 // Mirror Freq for this standard is reduced to a bool that is true only for
                 // unInverted.
                 tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                 macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;
               
                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;

                //Overall OFDM RMS EVM limit 
           
                macDataObject.LimitOFDMRmsEvm = 16;
                // All eight rate-named EVM limits are read from WLAN_11N_20M_INDEX.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;

                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
           
                // LimitRmsEvm repeats this slot's QPSK rate 1/2 value.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value;
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Clock-error limits are taken per standard, like the other arrays.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.WLAN_11N_20M_INDEX].Value);

         
                

            }

            // WLAN11N40M branch: its only difference in shape from the 20M branch is the 128-point
            // FFT, and all arrays are read at WLAN_11N_40M_INDEX.
            if (arguementName.Contains("WLAN11N40M"))
            {
                // 128 points, twice the 64 used by the 20M branches.
                macDataObject.OFDMFFTLength = 128;
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                // The maximum result length takes the 40M interval just written.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;

                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;

                 // Mirror Freq handling is identical to the other branches, using this standard's
                 // slot.
                 tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                 macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;
               
                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;

                //Overall OFDM RMS EVM limit 
           
                macDataObject.LimitOFDMRmsEvm = 16;
                // Rate-named limits from WLAN_11N_40M_INDEX.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;

                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
           
                // QPSK rate 1/2 slot reused as LimitRmsEvm.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value;
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Symbol-clock and chip-clock limits from the 40M slot.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.WLAN_11N_40M_INDEX].Value);

            }

            //5G has 2 index points - WLAN_11AC_20M_INDEX & WLAN_11AC_40M_INDEX
            if (arguementName.Contains("WLAN11AC20M"))
            {
                // WLAN11AC20M branch: a 64-point FFT with all values from WLAN_11AC_20M_INDEX.
                // Apart from the index, it sets the same fields in the same order as the
                // WLAN11N20M branch.
                macDataObject.OFDMFFTLength = 64;
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                // The maximum result length again equals the interval written above.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;

                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;

                // Mirror Freq converted through tempCheck, as in every branch.
                tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;

                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;

                //Overall OFDM RMS EVM limit 

                macDataObject.LimitOFDMRmsEvm = 16;
                // Rate-named limits from WLAN_11AC_20M_INDEX.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;

                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;

                // LimitRmsEvm comes from the QPSK rate 1/2 slot of this standard.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value;
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Clock-error limits from the 11AC 20M slot.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.WLAN_11AC_20M_INDEX].Value);

            }

            // WLAN11AC40M branch: a 128-point FFT and WLAN_11AC_40M_INDEX. It is the last OFDM
            // test, so when a Name matches this and an earlier OFDM branch, the OFDM values
            // written here are the ones left in place. Only the WLAN11BG branch after it can still
            // replace the shared limit fields.
            if (arguementName.Contains("WLAN11AC40M"))
            {
                // 128 points, matching the WLAN11N40M branch.
                macDataObject.OFDMFFTLength = 128;
                macDataObject.OFDMMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMGuardIntervalLength = (float)GuardIntervalBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMEqTraining = (int)EqTrainingBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                // The maximum result length copies the 40M interval.
                macDataObject.OFDMMaximumResultLength = macDataObject.OFDMMeasInterval;
                macDataObject.OFDMSymTimeAdj = (float)SymTimeAdjBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMSyncType = (int)SyncTypeBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;

                macDataObject.OFDMIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMIQCompensation = IqCompBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;

                // The same mirror-frequency mapping, for the 11AC 40M slot.
                tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;

                macDataObject.OFDMSubcarrierSpacing = (float)SubCarrierSpacingBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMTrkAmp = TrkAmpBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.OFDMTrkTiming = TrkTimingBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;

                //Overall OFDM RMS EVM limit 

                macDataObject.LimitOFDMRmsEvm = 16;
                // Rate-named limits from WLAN_11AC_40M_INDEX.
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //Freq Error limit
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //IQ Offset limit
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //BPSK r=1/2 limit
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //QPSK r=1/2 limit
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //QPSK r=3/4 limit
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //16-QAM r=1/2 limit
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //16-QAM r=3/4 limit
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //64-QAM r=2/3 limit
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //64-QAM r=3/4 limit
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //64-QAM r=5/6 limit
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //256-QAM r=3/4 limit
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                //256-QAM r=5/6 limit
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;

                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;

                // LimitRmsEvm comes from this slot's QPSK rate 1/2 value.
                macDataObject.LimitRmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value;
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Clock-error limits from the 11AC 40M slot.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.WLAN_11AC_40M_INDEX].Value);

            }

            // WLAN11BG branch: the only one that configures DSSS demodulation, and it reads arrays
            // at DSSS_11BG_INDEX. It sets no OFDM FFT, guard interval or tracking fields, so those
            // keep the defaults or whatever an earlier matching branch wrote. As the final test,
            // its limit writes take precedence over those of any earlier branch.
            if (arguementName.Contains("WLAN11BG"))
            {
                // DSSSMeasInterval is written first because DSSSResLenMax is set later by reading
                // it back.
                macDataObject.DSSSMeasInterval = ResultLengthBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                // The IQ normalize flag goes to the DSSS field; IQ compensation is not read in
                // this branch.
                macDataObject.DSSSIQNormalize = IqNormalizeBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;

               
                // The same unInverted-to-true mapping, written to DSSSMirrorFreq instead of
                // OFDMMirrorFreq.
                tempCheck = (WLSSpectrumType)MirrorFreqBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.DSSSMirrorFreq = tempCheck == WLSSpectrumType.unInverted ? true : false;

                // Only the phase tracking flag applies to DSSS; the amplitude and timing tracking
                // arrays are not read here.
                macDataObject.DSSSTrkPhase = TrkPhaseBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                // Replaces the default maximum of 96360 with this interval. For example, an
                // interval of 2816 makes the maximum 2816.
                macDataObject.DSSSResLenMax = macDataObject.DSSSMeasInterval;
                // Unlike the array reads, these settings are taken by name through DDUtil helpers
                // as single values with no standard index, and only when this branch runs.
                macDataObject.DSSSChipRate = (float)DDUtil.ExtractDoubleVal(m_Dict, "Chip Rate");
                // Clock adjust is narrowed to float, as chip rate is on the line above.
                macDataObject.DSSSClockAdjust = (float)DDUtil.ExtractDoubleVal(m_Dict, "Clock Adjust");
                // The equalizer filter state, alpha and length are read as a bool, a double
                // narrowed to float, and an int.
                macDataObject.DSSSEqFilt = DDUtil.ExtractBoolVal(m_Dict, "Eq Filter State");
                macDataObject.DSSSEqFiltAlpha = (float)DDUtil.ExtractDoubleVal(m_Dict, "Eq Filter Alpha");
                macDataObject.DSSSEqFiltLen = DDUtil.ExtractIntVal(m_Dict, "Eq FiltLen");
                // Dictionary enum values are cast to WlanModAccuracyBebopHandler's descramble,
                // measure filter and reference filter types. The cast keeps the integer value, so
                // the dictionary's enum numbering must match those types.
                macDataObject.DSSSDescramble = (WlanModAccuracyBebopHandler.DescrType)DDUtil.ExtractEnumVal(m_Dict, "Descramble");
                macDataObject.DSSSMeasFilter = (WlanModAccuracyBebopHandler.MeasFilterType)DDUtil.ExtractEnumVal(m_Dict, "Meas Filter Type");
                macDataObject.DSSSRefFilter = (WlanModAccuracyBebopHandler.RefFilterType)DDUtil.ExtractEnumVal(m_Dict, "Reference Filter Type");
             
                // This branch also fills the full OFDM limit set from its own slot, with
                // LimitOFDMRmsEvm fixed at 16 as elsewhere.
                macDataObject.LimitOFDMRmsEvm = 16;
                macDataObject.Limit6MRmsEvm = (float)Limit6MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit9MRmsEvm = (float)Limit9MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit12MRmsEvm = (float)Limit12MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit18MRmsEvm = (float)Limit18MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit24MRmsEvm = (float)Limit24MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit36MRmsEvm = (float)Limit36MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit48MRmsEvm = (float)Limit48MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit54MRmsEvm = (float)Limit54MRmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                // The frequency error and IQ offset limits come from the 11BG slot.
                macDataObject.LimitFreqError = (float)LimitFreqErrorBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LimitIQOffset = (float)LimitIqOffsetBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LimitBpskR1B2RmsEvm = (float)LimitBpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LimitQpskR1B2RmsEvm = (float)LimitQpskR1B2RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LimitQpskR3B4RmsEvm = (float)LimitQpskR3B4RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit16QamR1B2RmsEvm = (float)Limit16QamR1B2RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit16QamR3B4RmsEvm = (float)Limit16QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit64QamR2B3RmsEvm = (float)Limit64QamR2B3RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit64QamR3B4RmsEvm = (float)Limit64QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit64QamR5B6RmsEvm = (float)Limit64QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit256QamR3B4RmsEvm = (float)Limit256QamR3B4RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.Limit256QamR5B6RmsEvm = (float)Limit256QamR5B6RmsEvmBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                // The A/B limit pairs from the 11BG slot.
                macDataObject.UpperLimitA = (float)UpperLimitABuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LowerLimitA = (float)LowerLimitABuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.UpperLimitB = (float)UpperLimitBBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
                macDataObject.LowerLimitB = (float)LowerLimitBBuf[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value;
           
                // Here LimitRmsEvm comes from the scalar LimitRmsEvm parameter, the only place it
                // is read, instead of the QPSK rate 1/2 slot that the OFDM branches use.
                macDataObject.LimitRmsEvm = (float)(LimitRmsEvmBuf.Value);
                macDataObject.LimitChipsEvm = (float)Limit1000ChipsEvmBuf.Value;
                macDataObject.LimitRfCarrSuppress = (float)LimitRfCarrSuppressBuf.Value;
                macDataObject.WLANEvmLimitOn = WlanEvmLimitOnBuf.Value;
                // Symbol-clock and chip-clock limits from DSSS_11BG_INDEX, which completes the
                // DSSS configuration.
                macDataObject.LimitSymbolClockError = (float)(SymbolClockError[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value);
                macDataObject.LimitChipClockError = (float)(ChipClockError[(int)WLAN_DemodIndex.DSSS_11BG_INDEX].Value);
            }
       }
    }
}
