/*
 * Copies a set of named measurement settings onto an EDGE loopback bit-error-rate interface
 * object. Initialize binds each setting from the shared dictionary m_Dict into a typed parameter
 * field. SetupToMac later reads those fields, plus an "Edge Evo Enable" switch it binds itself,
 * and writes the interface in one pass: filter, droop, frequency estimate method, slot and burst
 * sync modes, tail bits, demodulation slot flags, selective-sync flags, pulse shape, code word
 * length and four bit patterns. SetupToMac dereferences the bound fields, so Initialize must have
 * run before it. Several interface properties are written only under certain settings, and in
 * other cases they keep whatever value the interface already held.
 */
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Xml.Schema;
using BriroDor.MAC.Sequencer;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.EvdoEnums;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Holds the typed setting handles for one EDGE loopback BER measurement and pushes them onto
    /// the loopback interface that the constructor hands to the base class together with two short
    /// codes.
    /// </summary>
    class FlexCapEdgeLBerMeasurement : FlexCapLeasedMeasurementBase
    {
        #region Constants
        /// <summary>
        /// Number of bit pattern slots. It sizes m_BitPattern and matches the four BitPatternID
        /// properties that SetupToMac fills from indices 0 to 3, so raising it alone would leave
        /// any extra slot unsent.
        /// </summary>
        public const int MAX_NUM_OF_PATTERN = 4;
        #endregion

        #region Member Variables

        //Private member variables
        private Hashtable m_platformDB = null;

        //SA-only
        private IEnumParameter m_carrierBandpassFilter;    // Filter type selection
        private IBooleanParameter m_droopComp;             // Droop compensation On/Off
        private IEnumParameter m_freqErrTolRange;              // MEO or MEC frequency error estimate

        private IEnumParameter m_carrier;                 // CCH or ECCH carrier selection
        private IBooleanParameter m_timeSlotStateOn;      // ON for Time Slot of interest, OFF to auto find the time slot
        private IIntParameter m_timeSlot;                 // Time Slot  

        /// <summary>
        /// Although marked as a dummy, its value is still cast to double and sent by SetupToMac as
        /// the burst threshold in dB.
        /// </summary>
        private IRelativeAmplitudeParameter m_burstSearchThreshold;  // Dummy
        private IEnumParameter m_burstSync;            // burst synchronization type
        private IBooleanParameter m_tscStateAutoDet;      // TSC ON for Training Sequence Code of interest, OFF to auto find TSC
        private IIntParameter m_tsc;                      // Training Sequence Code    
        private IBooleanParameter m_polarModAlign;        // Polar modulation alignment On/Off

        private IStringParameter m_normal16qamTailBits1;  // Normal 16QAM tail bits 1 for Training Sequence
        private IStringParameter m_normal16qamTailBits2;  // Normal 16QAM tail bits 2 for Sync Sequence

        private IStringParameter m_normal32qamTailBits1;  // Normal 32QAM tail bits 1 for Training Sequence
        private IStringParameter m_normal32qamTailBits2;  // Normal 32QAM tail bits 2 for Sync Sequence

        private IStringParameter m_hsrQpskTailBits1;      // HSR QPSK tail bits 1 for Tail Sequence
        private IStringParameter m_hsrQpskTailBits2;      // HSR QPSK tail bits 2 for Tail Sequence

        private IStringParameter m_hsr16qamTailBits1;     // HSR 16QAM tail bits 1 for Tail Sequence
        private IStringParameter m_hsr16qamTailBits2;     // HSR 16QAM tail bits 2 for Tail Sequence

        private IStringParameter m_hsr32qamTailBits1;     // HSR 32QAM tail bits 1 for Tail Sequence
        private IStringParameter m_hsr32qamTailBits2;     // HSR 32QAM tail bits 2 for Tail Sequence

        /// <summary>
        /// Its value decides which demodulation, selective-sync and code-word branches in
        /// SetupToMac apply, and the mixed burst types pass through more than one of them.
        /// </summary>
        private IEnumParameter m_burstType;               // GSM/HSR GSM burst type
        private IEnumParameter m_manualMethod;            // Manual mode search: manual method
        private IBooleanParameter m_modSchemeAuto;        // Auto Modulation scheme: True/False
        private IEnumParameter m_modScheme;               // GSM/ECGSM modulation scheme
        private IBooleanParameter m_modSchemeHsrAuto;     // Auto HSR Modulation scheme: True/False
        private IEnumParameter m_modSchemeHsr;            // HSR modulation scheme
        private IEnumParameter m_hsrPulseShapeFilter;     // HSR Pulse shape filter selection: broad/narrow

        /// <summary>
        /// Only the outer array is created here. Each of the four inner arrays stays null until
        /// code holding BitPattern assigns it, and SetupToMac forwards the slots as they are, null
        /// included.
        /// </summary>
        private bool[][] m_BitPattern = new bool[MAX_NUM_OF_PATTERN][];          // KeepBitPattern data[1][120b] [2][15b] [3][8b] [4][16b]

        //Public member variables
        // KeepBitPattern data[1][120b] [2][15b] [3][8b] [4][16b]
        public bool[][] BitPattern
        {
            // Returns the field itself rather than a copy, so callers assign the inner arrays in
            // place and those arrays are what SetupToMac later forwards.
            get
            {
                return m_BitPattern;
            }
        }
        #endregion

        //Constructor
        public FlexCapEdgeLBerMeasurement(EdgeLoopbackBerInterface lberInterface, Hashtable platformDB)
            : base("ELBER", "EEVM", lberInterface)
        {
            // do some initialization here:
            m_platformDB = platformDB;
        }

        //Member functions
        protected override void Initialize()
        {
            // Each SafeBind call takes one setting from m_Dict by its exact key and casts the
            // result to the requested parameter interface. The keys must match the dictionary's
            // names character for character; for example, "Burst Sync" contains a space while most
            // other keys here do not.
            m_carrierBandpassFilter = (IEnumParameter)DicUtil.SafeBind(m_Dict, "CarrierBandpassFilter", typeof(IEnumParameter));
            m_droopComp = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "DroopComp", typeof(IBooleanParameter));
            m_freqErrTolRange = (IEnumParameter)DicUtil.SafeBind(m_Dict, "FreqErrorTolRange", typeof(IEnumParameter));

            m_carrier = (IEnumParameter)DicUtil.SafeBind(m_Dict, "Carrier", typeof(IEnumParameter));                      // CCH or ECCH carrier selection
            m_timeSlotStateOn = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "TimeSlotStateOn", typeof(IBooleanParameter));    // ON for Time Slot of interest, OFF to auto find the time slot
            // The slot number is read only when TimeSlotStateOn is true, so in auto mode its value
            // does not reach the interface.
            m_timeSlot = (IIntParameter)DicUtil.SafeBind(m_Dict, "TimeSlot", typeof(IIntParameter));                 // Time Slot                 

            m_burstSearchThreshold = (IRelativeAmplitudeParameter)DicUtil.SafeBind(m_Dict, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter)); // Dummy
            m_burstSync = (IEnumParameter)DicUtil.SafeBind(m_Dict, "Burst Sync", typeof(IEnumParameter));                             // burst synchronization type
            m_tscStateAutoDet = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "TSCStateAutoDet", typeof(IBooleanParameter));    // TSC ON for Training Sequence Code of interest, OFF to auto find TSC
            // The TSC value is read only when automatic TSC detection is off and the burst sync
            // type is TSC or polar time difference.
            m_tsc = (IIntParameter)DicUtil.SafeBind(m_Dict, "TSC", typeof(IIntParameter));                               // Training Sequence Code                     
            m_polarModAlign = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "PolarModAlign", typeof(IBooleanParameter));       // Polar modulation alignment On/Off   

            // Tail-bit strings are stored here as plain string parameters. SetupToMac arranges
            // them into interface form using a length that depends on the burst format and
            // modulation.
            m_normal16qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal16qamTailBits1", typeof(IStringParameter)); // Normal 16QAM tail bits 1 for Training Sequence
            m_normal16qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal16qamTailBits2", typeof(IStringParameter)); // Normal 16QAM tail bits 2 for Sync Sequence

            m_normal32qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal32qamTailBits1", typeof(IStringParameter)); // Normal 32QAM tail bits 1 for Training Sequence
            m_normal32qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Normal32qamTailBits2", typeof(IStringParameter)); // Normal 32QAM tail bits 2 for Sync Sequence

            m_hsrQpskTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "HsrQpskTailBits1", typeof(IStringParameter));        // HSR tail bits 1 for Tail Sequence
            m_hsrQpskTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "HsrQpskTailBits2", typeof(IStringParameter));        // HSR tail bits 2 for Tail Sequence

            m_hsr16qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits1", typeof(IStringParameter));      // HSR tail bits 1 for Tail Sequence
            m_hsr16qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr16qamTailBits2", typeof(IStringParameter));      // HSR tail bits 2 for Tail Sequence

            m_hsr32qamTailBits1 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits1", typeof(IStringParameter));      // HSR tail bits 1 for Tail Sequence
            m_hsr32qamTailBits2 = (IStringParameter)DicUtil.SafeBind(m_Dict, "Hsr32qamTailBits2", typeof(IStringParameter));      // HSR tail bits 2 for Tail Sequence

            m_burstType = (IEnumParameter)DicUtil.SafeBind(m_Dict, "BurstType", typeof(IEnumParameter));

            m_manualMethod = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ManualMethod", typeof(IEnumParameter));            // Manual mode search: manual method

            // ModSchemeAuto and ModScheme govern normal-rate and GMSK bursts, and the Hsr pair
            // governs high-symbol-rate bursts. In the demodulation and selective-sync blocks the
            // auto flag is checked first, and the scheme is read only when the auto flag is off.
            m_modSchemeAuto = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "ModSchemeAuto", typeof(IBooleanParameter));        // Auto Modulation scheme: True/False
            m_modScheme = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ModScheme", typeof(IEnumParameter));                   // GSM/ECGSM modulation scheme
            m_modSchemeHsrAuto = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "ModSchemeHsrAuto", typeof(IBooleanParameter));   // Auto HSR Modulation scheme: True/False
            m_modSchemeHsr = (IEnumParameter)DicUtil.SafeBind(m_Dict, "ModSchemeHsr", typeof(IEnumParameter));              // HSR modulation scheme

            // SetupToMac treats only the Broad value specially; any other value is sent as Narrow.
            m_hsrPulseShapeFilter = (IEnumParameter)DicUtil.SafeBind(m_Dict, "HsrPulseShapeFilter", typeof(IEnumParameter)); // HSR Pulse shape filter selection: broad/narrow
        }

        /// <summary>
        /// Reads every bound setting fresh on each call and writes the interface in a single pass.
        /// The `as` cast below yields null if m_MacInterface is another type, and the first
        /// property write would then throw.
        /// </summary>
        public override void SetupToMac()
        {
            //Setup to MacInterface

            // Get references to injected measurement-specific LBER MAC Interface object
            EdgeLoopbackBerInterface lberInterface = this.m_MacInterface as EdgeLoopbackBerInterface;

            // Both locals take the same Edge Evo Enable value below, so in this method 32QAM
            // availability always equals the general evolution switch.
            bool evoElementAvailable = false;
            bool evo32qamAvailable = false;

            // This setting is bound on every call instead of in Initialize; its key "Edge Evo
            // Enable" contains spaces.
            IParameter<bool> edgeEvoEnable = (IBooleanParameter)DicUtil.SafeBind(m_Dict, "Edge Evo Enable", typeof(IBooleanParameter));
            evoElementAvailable = edgeEvoEnable.Value;
            evo32qamAvailable = edgeEvoEnable.Value;
            // Every later choice that involves 16QAM, 32QAM, OscDL or HSR slots reads these two
            // locals. Turning the switch off therefore removes those modulations from the
            // automatic selections, and manual non-GMSK normal schemes fall back to 8PSK.
            lberInterface.EnableEvoFeatures = evoElementAvailable;


            //Carrier Bandpass Filter
            if ((GsmCarrierBandpassFilter)m_carrierBandpassFilter.Value == GsmCarrierBandpassFilter.MultiTolerant2p4MHz)
            {
                // Only the 2.4 MHz multi-carrier tolerant selection turns this flag on; every
                // other filter value turns it off.
                lberInterface.MultiCarrierTolerantFilterOnFlag = true;
            }
            else
            {
                lberInterface.MultiCarrierTolerantFilterOnFlag = false;
            }

            //Droop compensation
            lberInterface.CompensateDroop = m_droopComp.Value;

            //Freq Err Tolerance Range
            if ((FreqErrorTolRange)m_freqErrTolRange.Value == FreqErrorTolRange.Narrow)
            {
                // The Narrow (small) tolerance uses the closed-form frequency estimate. Any other range
                // uses the binary frequency-to-amplitude method.
                lberInterface.FreqEstMethodInTscSyncBlock = (int)MEOMethod.ClosedForm;
            }
            else
            {
                lberInterface.FreqEstMethodInTscSyncBlock = (int)MEOMethod.BinaryFreqToAmplitude;
            }

            // Example: an ECCH carrier with a manual slot of 3 gives ManualSlot_16BitSync,
            // ManualSlotIndex 3 and a delay of 0. Any other carrier with an automatic slot gives
            // NonHopAuto_30BitSync and a delay of 30.
            int slotSyncMode = 0;
            int manualSymbolDelay = 0;

            //Time Slot control            
            if ((GsmCarrier)m_carrier.Value == GsmCarrier.ECCH)
            {
                if (!m_timeSlotStateOn.Value)         // Time Slot = Auto
                {
                    slotSyncMode = (int)GsmSlotSyncMode.NonHopAuto_16BitSync;
                }
                else
                {
                    slotSyncMode = (int)GsmSlotSyncMode.ManualSlot_16BitSync;
                    // ManualSlotIndex is written only when the slot is chosen by hand, so in auto
                    // mode the interface keeps its previous index.
                    lberInterface.ManualSlotIndex = m_timeSlot.Value;  // Set time slot = setting value
                }
            }
            else
            {
                // Any carrier other than ECCH, not just one particular value, takes this 30-bit
                // sync branch.
                if (!m_timeSlotStateOn.Value)         // Time Slot = Auto
                {
                    slotSyncMode = (int)GsmSlotSyncMode.NonHopAuto_30BitSync;
                    // Both 30-bit modes set the symbol delay to 30, whether the slot is automatic
                    // or manual. The ECCH branch leaves the delay at 0.
                    manualSymbolDelay = 30;
                }
                else
                {
                    slotSyncMode = (int)GsmSlotSyncMode.ManualSlot_30BitSync;
                    lberInterface.ManualSlotIndex = m_timeSlot.Value;  // Set time slot = setting value
                    manualSymbolDelay = 30;
                }
            }
            // Written after the branches, so both properties are set on every call.
            lberInterface.SlotSyncMode = slotSyncMode;
            lberInterface.ManualSymbolDelay = manualSymbolDelay;

            // Dummy item
            lberInterface.BurstThresholdInDB = (double)m_burstSearchThreshold.Value;

            // Burst Sync. control
            int burstSyncMethod = 0;
            // Training sequence and polar time difference sync share the same TSC handling.
            // SyncBits maps to the non-TSC mode and Ramping maps to the edge-only mode. Any other
            // sync type leaves burstSyncMethod at 0, and that 0 is what gets sent.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.TrainingSequenceCode || (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.PolarTimeDifference)
            {
                if (m_tscStateAutoDet.Value)                // TSC = Auto
                {
                    burstSyncMethod = (int)GsmTscSyncMode.NonHopAuto;
                }
                else                                   // TSC = manually selected
                {
                    burstSyncMethod = (int)GsmTscSyncMode.ManualSlot;
                    // The manual TSC index is sent only in this branch; automatic detection leaves
                    // the interface's previous index untouched.
                    lberInterface.ManualTscIndex = m_tsc.Value;
                }
            }
            else if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SyncBits)
            {
                burstSyncMethod = (int)GsmTscSyncMode.NonTscSync;
            }
            else if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Ramping)
            {
                burstSyncMethod = (int)GsmTscSyncMode.EdgeOnly;
            }

            lberInterface.TscSyncMode = burstSyncMethod;

            // Polar modulation alignment control
            bool alignPolarityFlag = false;
            // Alignment requires both conditions. With TSC sync and the alignment switch on, for
            // example, the flag stays false.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.PolarTimeDifference && m_polarModAlign.Value)
            {
                alignPolarityFlag = true;
            }
            // Unlike the selective-sync flags further down, this flag is written on every call.
            lberInterface.CompensatePolarTimeSkew = alignPolarityFlag;


            //Trained TSC
            lberInterface.TailBitsNB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits1.Value.ToString(), 12);
            // Each pair shares one length argument: 12 for normal 16QAM, 15 for normal 32QAM, 8
            // for HSR QPSK, 16 for HSR 16QAM and 20 for HSR 32QAM. Each parameter's Value is
            // turned into a string with ToString before it is arranged.
            lberInterface.TailBitsNB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal16qamTailBits2.Value.ToString(), 12);

            lberInterface.TailBitsNB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits1.Value.ToString(), 15);
            lberInterface.TailBitsNB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_normal32qamTailBits2.Value.ToString(), 15);

            lberInterface.TailBitsHBQPSK_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits1.Value.ToString(), 8);
            lberInterface.TailBitsHBQPSK_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsrQpskTailBits2.Value.ToString(), 8);

            lberInterface.TailBitsHB16QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits1.Value.ToString(), 16);
            lberInterface.TailBitsHB16QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr16qamTailBits2.Value.ToString(), 16);

            lberInterface.TailBitsHB32QAM_1 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits1.Value.ToString(), 20);
            lberInterface.TailBitsHB32QAM_2 = GsmCommonUtilities.ArrangeTailBitsStrings(m_hsr32qamTailBits2.Value.ToString(), 20);


            // All GSM BurstType controls
            lberInterface.HighSymbolRateModeFlag = (GsmBurstType)m_burstType.Value == GsmBurstType.HSR && evoElementAvailable;  // Only use this for HSR mode.


            // Modulation type setting control
            // For non edge and normal/mix
            if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Automatic)
            {
                // Clear all first
                lberInterface.DemodEdgeNb8PskSlot = false;
                // All ten demodulation flags are cleared before any is set, because the branches
                // below only turn flags on. Without the clear, flags from an earlier call would
                // survive into this one.
                lberInterface.DemodEdgeNb16QamSlot = false;
                lberInterface.DemodEdgeNb32QamSlot = false;
                lberInterface.DemodEdgeHbQpskSlot = false;
                lberInterface.DemodEdgeHb16QamSlot = false;
                lberInterface.DemodEdgeHb32QamSlot = false;
                lberInterface.DemodOscDLSlotFlag = false;
                lberInterface.DemodGsmNormalSlot = false;
                lberInterface.DemodGsmAccessSlot = false;
                lberInterface.DemodGsmSyncSlot = false;

                // Set true only for necessary
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.NormalAndMixed ||
                    (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)    // This is "NormalAndMixed" and "NsrAndHsrMixed" measurements
                {
                    // With auto scheme, the 8PSK and GSM normal slots are enabled outright, and
                    // 16QAM, 32QAM and OscDL follow the evolution switch. For example, with the
                    // switch off only the 8PSK and GSM normal slots are demodulated.
                    if (m_modSchemeAuto.Value)
                    {
                        lberInterface.DemodEdgeNb8PskSlot = true;
                        lberInterface.DemodEdgeNb16QamSlot = evoElementAvailable;
                        lberInterface.DemodEdgeNb32QamSlot = evo32qamAvailable;
                        lberInterface.DemodGsmNormalSlot = true;
                        lberInterface.DemodOscDLSlotFlag = evoElementAvailable;
                    }
                    else
                    {
                        // With evolution features on, the chosen scheme enables exactly one
                        // normal-burst slot; a scheme not listed in the switch enables none.
                        if (evoElementAvailable)
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.PSK8:
                                    lberInterface.DemodEdgeNb8PskSlot = true;
                                    break;
                                case GsmModSchemeType.QAM16:
                                    lberInterface.DemodEdgeNb16QamSlot = true;
                                    break;
                                case GsmModSchemeType.QAM32:
                                    lberInterface.DemodEdgeNb32QamSlot = true;
                                    break;
                                case GsmModSchemeType.GMSK:
                                    lberInterface.DemodGsmNormalSlot = true;
                                    break;
                                default:
                                    // Ignore all other values
                                    break;
                            }
                        }
                        else
                        {
                            // Without evolution features only GMSK and 8PSK remain, so a 16QAM or
                            // 32QAM selection falls back to the 8PSK slot.
                            if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK)
                            {
                                lberInterface.DemodGsmNormalSlot = true;
                            }
                            else
                            {
                                lberInterface.DemodEdgeNb8PskSlot = true;
                            }
                        }
                    }
                }

                // Set true only for necessary
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR ||
                    (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)    //This is "HSR" "and "NsrAndHsrMixed" measurements
                {
                    // HsrAndNormalMixed passes through both this block and the normal-burst block
                    // above, so its normal and HSR flags add up.
                    if (m_modSchemeHsrAuto.Value)
                    {
                        lberInterface.DemodEdgeHbQpskSlot = evoElementAvailable;
                        lberInterface.DemodEdgeHb16QamSlot = evoElementAvailable;
                        lberInterface.DemodEdgeHb32QamSlot = evo32qamAvailable;
                    }
                    else
                    {
                        // A manual HSR scheme is honoured only when evolution features are on.
                        // Otherwise no HSR slot is enabled, and in auto mode the three HSR slots
                        // simply take the switch's value.
                        if (evoElementAvailable)
                        {
                            switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                            {
                                case GsmHsrModSchemeType.QPSK:
                                    lberInterface.DemodEdgeHbQpskSlot = true;
                                    break;
                                case GsmHsrModSchemeType.QAM16:
                                    lberInterface.DemodEdgeHb16QamSlot = true;
                                    break;
                                case GsmHsrModSchemeType.QAM32:
                                    lberInterface.DemodEdgeHb32QamSlot = true;
                                    break;
                                default:
                                    // Ignore all other values
                                    break;
                            }
                        }
                    }
                }

                // Set true only for necessary
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskNorm ||   // This is "Normal" and "Access" measurements
                    (GsmBurstType)m_burstType.Value == GsmBurstType.GmskSync)        // This is "Sync" measurements
                {
                    // For the two GMSK burst types, auto scheme enables the GSM normal slot. A
                    // manual scheme instead enables one slot chosen by burst type, and the scheme
                    // value itself is not read.
                    if (m_modSchemeAuto.Value)
                    {
                        lberInterface.DemodGsmNormalSlot = true;
                    }
                    else
                    {
                        if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskNorm)
                        {
                            lberInterface.DemodGsmSyncSlot = true;
                        }
                        if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskSync)
                        {
                            lberInterface.DemodGsmAccessSlot = true;
                        }
                    }
                }
            }
            else
            {
                // Any method other than Automatic reaches this branch, and the debug assertion
                // checks that it is Manual.
                AssertUtil.DebugAssert("SequenceAnalyzer",
                    (GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Manual,
                    "Manual Method is out of range.");

                // In the manual method the modulation scheme settings are not read. After the same
                // full clear as the automatic path, the burst type alone picks the slots.
                lberInterface.DemodEdgeNb8PskSlot = false;
                lberInterface.DemodEdgeNb16QamSlot = false;
                lberInterface.DemodEdgeNb32QamSlot = false;
                lberInterface.DemodEdgeHbQpskSlot = false;
                lberInterface.DemodEdgeHb16QamSlot = false;
                lberInterface.DemodEdgeHb32QamSlot = false;
                lberInterface.DemodOscDLSlotFlag = false;
                lberInterface.DemodGsmNormalSlot = false;
                lberInterface.DemodGsmAccessSlot = false;
                lberInterface.DemodGsmSyncSlot = false;

                // Normal and Mixed burst mode
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.NormalAndMixed ||
                    (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                {
                    // This is the same set the automatic path picks with auto scheme: GSM normal
                    // and 8PSK always, and the rest following the evolution switch.
                    lberInterface.DemodGsmNormalSlot = true;
                    lberInterface.DemodEdgeNb8PskSlot = true;
                    lberInterface.DemodEdgeNb16QamSlot = evoElementAvailable;
                    lberInterface.DemodEdgeNb32QamSlot = evo32qamAvailable;
                    lberInterface.DemodOscDLSlotFlag = evoElementAvailable;
                }
                // Access burst mode
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskSync)
                {
                    lberInterface.DemodGsmAccessSlot = true;
                }
                // Sync burst mode
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskNorm)
                {
                    lberInterface.DemodGsmSyncSlot = true;
                }
                // HSR burst mode
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR ||
                    (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                {
                    // HSR slots follow the evolution switch here. HsrAndNormalMixed has already
                    // received the normal-burst slots above as well.
                    lberInterface.DemodEdgeHbQpskSlot = evoElementAvailable;
                    lberInterface.DemodEdgeHb16QamSlot = evoElementAvailable;
                    lberInterface.DemodEdgeHb32QamSlot = evo32qamAvailable;
                }
            }

            // Manual method related control
            lberInterface.SelectiveSyncForTscSyncFlag = false;
            // The selective-sync flag is reset on every call and raised again only for TSC-based
            // sync combined with the manual method. The SSyncTsc flags are written only in that
            // case and otherwise keep their previous values.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.TrainingSequenceCode ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.PolarTimeDifference)
            {
                if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Manual)
                {
                    // Sync block parameters for manual method selection
                    lberInterface.SelectiveSyncForTscSyncFlag = true;

                    // All ten TSC selective-sync flags are cleared before the burst-type blocks
                    // below turn the chosen ones on.
                    lberInterface.SSyncTsc_selectNbGmskSlotFlag = false;
                    lberInterface.SSyncTsc_selectNb8PskSlotFlag = false;
                    lberInterface.SSyncTsc_selectNb16QamSlotFlag = false;
                    lberInterface.SSyncTsc_selectNb32QamSlotFlag = false;
                    lberInterface.SSyncTsc_selectHbQpskSlotFlag = false;
                    lberInterface.SSyncTsc_selectHb16QamSlotFlag = false;
                    lberInterface.SSyncTsc_selectHb32QamSlotFlag = false;
                    lberInterface.SSyncTsc_selectNbOscDLSlotFlag = false;
                    lberInterface.SSyncTsc_selectSyncGmskSlotFlag = false;
                    lberInterface.SSyncTsc_selectAccessGmskSlotFlag = false;

                    // Normal and Mixed burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.NormalAndMixed ||
                        (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                    {
                        // This mirrors the automatic-method demodulation choice for normal bursts.
                        // Auto scheme selects GMSK and 8PSK, with 16QAM, 32QAM and OscDL following
                        // the evolution switch.
                        if (m_modSchemeAuto.Value)
                        {
                            lberInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                            lberInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                            lberInterface.SSyncTsc_selectNb16QamSlotFlag = evoElementAvailable;
                            lberInterface.SSyncTsc_selectNb32QamSlotFlag = evo32qamAvailable;
                            lberInterface.SSyncTsc_selectNbOscDLSlotFlag = evoElementAvailable;
                        }
                        else
                        {
                            if (evoElementAvailable)
                            {
                                switch ((GsmModSchemeType)m_modScheme.Value)
                                {
                                    case GsmModSchemeType.PSK8:
                                        lberInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                                        break;
                                    case GsmModSchemeType.QAM16:
                                        lberInterface.SSyncTsc_selectNb16QamSlotFlag = true;
                                        break;
                                    case GsmModSchemeType.QAM32:
                                        lberInterface.SSyncTsc_selectNb32QamSlotFlag = true;
                                        break;
                                    case GsmModSchemeType.GMSK:
                                        lberInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                                        break;
                                    default:
                                        // Ignore all other values
                                        break;
                                }
                            }
                            else
                            {
                                // With evolution features off, GMSK keeps its own flag and every
                                // other scheme maps to the 8PSK flag.
                                if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK)
                                {
                                    lberInterface.SSyncTsc_selectNbGmskSlotFlag = true;
                                }
                                else
                                {
                                    lberInterface.SSyncTsc_selectNb8PskSlotFlag = true;
                                }
                            }
                        }
                    }

                    // HSR burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR ||
                        (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                    {
                        // In auto mode all three HSR flags, 32QAM included, take
                        // evoElementAvailable. The manual HSR scheme below is honoured only when
                        // evolution features are on.
                        if (m_modSchemeHsrAuto.Value)
                        {
                            lberInterface.SSyncTsc_selectHbQpskSlotFlag = evoElementAvailable;
                            lberInterface.SSyncTsc_selectHb16QamSlotFlag = evoElementAvailable;
                            lberInterface.SSyncTsc_selectHb32QamSlotFlag = evoElementAvailable;
                        }
                        else
                        {
                            if (evoElementAvailable)
                            {
                                switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                                {
                                    case GsmHsrModSchemeType.QPSK:
                                        lberInterface.SSyncTsc_selectHbQpskSlotFlag = true;
                                        break;
                                    case GsmHsrModSchemeType.QAM16:
                                        lberInterface.SSyncTsc_selectHb16QamSlotFlag = true;
                                        break;
                                    case GsmHsrModSchemeType.QAM32:
                                        lberInterface.SSyncTsc_selectHb32QamSlotFlag = true;
                                        break;
                                    default:
                                        // Ignore all other values
                                        break;
                                }
                            }
                        }
                    }

                    // Access burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskSync)
                    {
                        // For GmskSync bursts, a manual scheme counts only if it is GMSK; any
                        // other scheme leaves the flag off.
                        if (m_modSchemeAuto.Value)
                        {
                            lberInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    lberInterface.SSyncTsc_selectAccessGmskSlotFlag = true;
                                    break;
                                default:
                                    // Ignore all other values
                                    break;
                            }
                        }
                    }

                    // Sync burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskNorm)
                    {
                        // GmskNorm follows the same rule with its own GMSK flag.
                        if (m_modSchemeAuto.Value)
                        {
                            lberInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    lberInterface.SSyncTsc_selectSyncGmskSlotFlag = true;
                                    break;
                                default:
                                    // Ignore all other values
                                    break;
                            }
                        }
                    }
                }
            }

            // Other burst type
            lberInterface.SelectiveSyncForNonTscSyncFlag = false;
            // This mirrors the TSC block for Ramping and SyncBits sync. Its flag is reset on every
            // call and raised only with the manual method, and the SSyncNonTsc flags are written
            // only in that case.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Ramping ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SyncBits)
            {
                if ((GsmManualMethod)m_manualMethod.Value == GsmManualMethod.Manual)
                {
                    // Sync block parameters for manual method selection
                    lberInterface.SelectiveSyncForNonTscSyncFlag = true;

                    // Every selective-sync flag is cleared first, because the branches below
                    // only set them to true.
                    lberInterface.SSyncNonTsc_selectNsrGmskFlag = false;
                    lberInterface.SSyncNonTsc_selectNsr8PskFlag = false;
                    lberInterface.SSyncNonTsc_selectNsr16QamFlag = false;
                    lberInterface.SSyncNonTsc_selectNsr32QamFlag = false;
                    lberInterface.SSyncNonTsc_selectNsrOscDlFlag = false;
                    lberInterface.SSyncNonTsc_selectHsrQpskFlag = false;
                    lberInterface.SSyncNonTsc_selectHsr16QamFlag = false;
                    lberInterface.SSyncNonTsc_selectHsr32QamFlag = false;

                    // Normal and Mixed burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.NormalAndMixed ||
                        (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                    {
                        // Auto scheme selects the normal-rate GMSK and 8PSK flags, with 16QAM,
                        // 32QAM and OscDL following the evolution switch.
                        if (m_modSchemeAuto.Value)
                        {
                            lberInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                            lberInterface.SSyncNonTsc_selectNsr8PskFlag = true;
                            lberInterface.SSyncNonTsc_selectNsr16QamFlag = evoElementAvailable;
                            lberInterface.SSyncNonTsc_selectNsr32QamFlag = evo32qamAvailable;
                            lberInterface.SSyncNonTsc_selectNsrOscDlFlag = evoElementAvailable;
                        }
                        else
                        {
                            if (evoElementAvailable)
                            {
                                switch ((GsmModSchemeType)m_modScheme.Value)
                                {
                                    case GsmModSchemeType.PSK8:
                                        lberInterface.SSyncNonTsc_selectNsr8PskFlag = true;
                                        break;
                                    case GsmModSchemeType.QAM16:
                                        lberInterface.SSyncNonTsc_selectNsr16QamFlag = true;
                                        break;
                                    case GsmModSchemeType.QAM32:
                                        lberInterface.SSyncNonTsc_selectNsr32QamFlag = true;
                                        break;
                                    case GsmModSchemeType.GMSK:
                                        lberInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                                        break;
                                    default:
                                        // Ignore all other values
                                        break;
                                }
                            }
                            else
                            {
                                // With evolution features off, GMSK keeps its own flag and every
                                // other scheme maps to 8PSK.
                                if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK)
                                {
                                    lberInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                                }
                                else
                                {
                                    lberInterface.SSyncNonTsc_selectNsr8PskFlag = true;
                                }
                            }
                        }
                    }

                    // HSR burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR ||
                        (GsmBurstType)m_burstType.Value == GsmBurstType.HsrAndNormalMixed)
                    {
                        // HSR flags follow the evolution switch in auto mode; a manual HSR scheme
                        // sets one flag only when evolution features are on.
                        if (m_modSchemeHsrAuto.Value)
                        {
                            lberInterface.SSyncNonTsc_selectHsrQpskFlag = evoElementAvailable;
                            lberInterface.SSyncNonTsc_selectHsr16QamFlag = evoElementAvailable;
                            lberInterface.SSyncNonTsc_selectHsr32QamFlag = evo32qamAvailable;
                        }
                        else
                        {
                            if (evoElementAvailable)
                            {
                                switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                                {
                                    case GsmHsrModSchemeType.QPSK:
                                        lberInterface.SSyncNonTsc_selectHsrQpskFlag = true;
                                        break;
                                    case GsmHsrModSchemeType.QAM16:
                                        lberInterface.SSyncNonTsc_selectHsr16QamFlag = true;
                                        break;
                                    case GsmHsrModSchemeType.QAM32:
                                        lberInterface.SSyncNonTsc_selectHsr32QamFlag = true;
                                        break;
                                    default:
                                        // Ignore all other values
                                        break;
                                }
                            }
                        }
                    }

                    // Access and Sync burst mode
                    if ((GsmBurstType)m_burstType.Value == GsmBurstType.GmskSync ||
                        (GsmBurstType)m_burstType.Value == GsmBurstType.GmskNorm)
                    {
                        // GmskSync and GmskNorm share the single normal-rate GMSK flag here,
                        // because this set has no separate access or sync flags. A manual scheme
                        // other than GMSK sets nothing.
                        if (m_modSchemeAuto.Value)
                        {
                            lberInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                        }
                        else
                        {
                            switch ((GsmModSchemeType)m_modScheme.Value)
                            {
                                case GsmModSchemeType.GMSK:
                                    lberInterface.SSyncNonTsc_selectNsrGmskFlag = true;
                                    break;
                                default:
                                    // Ignore all other values
                                    break;
                            }
                        }
                    }
                }
            }

            // HSR pulse shpae control
            if ((GsmHsrPulseShapeFilter)m_hsrPulseShapeFilter.Value == GsmHsrPulseShapeFilter.Broad)
            {
                // The enum is converted to int for the interface. Any stored value other than
                // Broad is sent as Narrow, not only the Narrow value.
                lberInterface.HsrPulseShapeFilter = (int)GsmHsrPulseShapeFilter.Broad;
            }
            else
            {
                lberInterface.HsrPulseShapeFilter = (int)GsmHsrPulseShapeFilter.Narrow;
            }

            // Unknow modulation control
            int codeWordLen = (int)EdgeCodeWordLen.Qpsk;
            // Code word length starts at Qpsk and changes only for SyncBits or Ramping sync, so
            // TSC-based sync always sends Qpsk.
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SyncBits ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Ramping)
            {
                // HSR burst
                if ((GsmBurstType)m_burstType.Value == GsmBurstType.HSR)
                {
                    // Only the pure HSR burst type reads the HSR scheme. HsrAndNormalMixed goes to
                    // the normal-burst branch below and uses the normal scheme. An HSR scheme not
                    // listed here keeps Qpsk.
                    switch ((GsmHsrModSchemeType)m_modSchemeHsr.Value)
                    {
                        case GsmHsrModSchemeType.QPSK:
                            codeWordLen = (int)EdgeCodeWordLen.NarrowedQpsk;
                            break;
                        case GsmHsrModSchemeType.QAM16:
                            codeWordLen = (int)EdgeCodeWordLen.NarrowedQam16;
                            break;
                        case GsmHsrModSchemeType.QAM32:
                            codeWordLen = (int)EdgeCodeWordLen.NarrowedQam32;
                            break;
                        default:
                            // Ignore all other values
                            break;
                    }
                }
                // Normal burst
                else
                {
                    // Example: SyncBits sync, NormalAndMixed and evolution on with QAM32 gives
                    // NarrowedQam32. With evolution off the same QAM32 choice gives Qpsk, and GMSK
                    // gives NoEdge either way.
                    if (evoElementAvailable)
                    {
                        switch ((GsmModSchemeType)m_modScheme.Value)
                        {
                            case GsmModSchemeType.PSK8:
                                codeWordLen = (int)EdgeCodeWordLen.Qpsk;
                                break;
                            case GsmModSchemeType.QAM16:
                                codeWordLen = (int)EdgeCodeWordLen.NarrowedQam16;
                                break;
                            case GsmModSchemeType.QAM32:
                                codeWordLen = (int)EdgeCodeWordLen.NarrowedQam32;
                                break;
                            case GsmModSchemeType.GMSK:
                                codeWordLen = (int)EdgeCodeWordLen.NoEdge;
                                break;
                            default:
                                // Ignore all other values
                                break;
                        }
                    }
                    else
                    {
                        if ((GsmModSchemeType)m_modScheme.Value == GsmModSchemeType.GMSK)
                        {
                            codeWordLen = (int)EdgeCodeWordLen.NoEdge;
                        }
                        else
                        {
                            codeWordLen = (int)EdgeCodeWordLen.Qpsk;
                        }
                    }
                }
            }
            // Always written, so the default Qpsk reaches the interface whenever the branches
            // above did not change it.
            lberInterface.CodeWordLength = codeWordLen;

            // Auto burst mode
            if ((GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.SyncBits ||
                (GsmBurstSyncType)m_burstSync.Value == GsmBurstSyncType.Ramping)
            {
                // This flag is written only for SyncBits or Ramping sync and otherwise keeps its
                // previous value. It becomes true for NormalAndMixed with auto scheme or for HSR
                // with auto HSR scheme; HsrAndNormalMixed never sets it.
                bool autoModFmtNonTscSync = false;
                if (m_modSchemeAuto.Value && (GsmBurstType)m_burstType.Value == GsmBurstType.NormalAndMixed)
                {
                    autoModFmtNonTscSync = true;
                }
                if (m_modSchemeHsrAuto.Value && (GsmBurstType)m_burstType.Value == GsmBurstType.HSR)
                {
                    autoModFmtNonTscSync = true;
                }
                lberInterface.AutoModFmt_NonTscSync = autoModFmtNonTscSync;
            }

            // Check bitPattern data and assign to LBER mac interface
            // Need to fit the KeepBitPattern data structure to the LBER Interface data structure
            lberInterface.BitPatternID1 = m_BitPattern[0];
            // Slot i of m_BitPattern goes to BitPatternID numbered i plus one. The inner array
            // references are handed over as they are, and a slot never assigned reaches the
            // interface as null.
            lberInterface.BitPatternID2 = m_BitPattern[1];
            lberInterface.BitPatternID3 = m_BitPattern[2];
            lberInterface.BitPatternID4 = m_BitPattern[3];
        }
    }
}
