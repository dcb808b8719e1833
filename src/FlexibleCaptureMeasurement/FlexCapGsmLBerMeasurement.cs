/*
 * Translates the GSM loopback BER settings in the parent application's "PFER" sub-dictionary into
 * fields of the MAC GsmLoopbackBerInterface. UpdateMeasurement binds m_Dict before SetupToMac
 * runs. Initialize does nothing, so SetupToMac reads every value from the dictionary each time it
 * is called. Enum settings are mapped onto the integer or boolean codes the interface takes, and
 * several compute flags are forced on.
 */
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.GpsaTypes;
using BriroDor.Types;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// For Flexible Capture, we need a GSM Loopback BER class that derives from the FlexCapLeasedMeasurementBase.  The only really
    /// different part is the setup to mac, since app data and flex cap data differ.
    /// </summary>
    internal class FlexCapGsmLBerMeasurement : FlexCapLeasedMeasurementBase
    {
        private IBooleanParameter m_passedRmsPhaseErr;
        private IBooleanParameter m_passedPeakPhaseErr;
        private IBooleanParameter m_passedFreqErr;
        public const int MAX_NUM_OF_PATTERN = 4;

        /// <summary>
        /// One slot per pattern, indices 0 to 3. The slots start null, and SetupToMac hands each
        /// one to the interface as it stands.
        /// </summary>
        private bool[][] m_BitPattern = new bool[MAX_NUM_OF_PATTERN][];

        /// <summary>
        /// Returns a list of bool arrays
        /// </summary>
        public bool[][] BitPattern
        {
            get
            {
                return m_BitPattern;
            }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lberInterface">GSM Loopback BER mode interface</param>
        public FlexCapGsmLBerMeasurement(GsmLoopbackBerInterface lberInterface)
            : base("LBER", "PFER", lberInterface)
        {

        }

        /// <summary>
        /// Nothing is cached here, because SetupToMac reads each value straight from m_Dict. That
        /// means m_Dict must already be bound by UpdateMeasurement.
        /// </summary>
        protected override void Initialize()
        {
        }

        /// <summary>
        /// This function copies the parameters from the default, canned DataDictionary into a 
        /// config for the Mac Interface.
        /// </summary>
        public override void SetupToMac()
        {
            // The as cast gives null if the interface passed to the constructor is not a
            // GsmLoopbackBerInterface.
            GsmLoopbackBerInterface macGsmLBerInterface = m_MacInterface as GsmLoopbackBerInterface;
            m_passedRmsPhaseErr = m_Dict.SafeGet("PassFailRmsPhaseErr") as IBooleanParameter;
            m_passedPeakPhaseErr = m_Dict.SafeGet("PassFailPeakPhaseErr") as IBooleanParameter;
            m_passedFreqErr = m_Dict.SafeGet("PassFailFreqErr") as IBooleanParameter;

            macGsmLBerInterface.AutoSync = DDUtil.ExtractBoolVal(m_Dict, "TSCStateAutoDet");

            GsmBurstSyncType burstSync = (GsmBurstSyncType)DDUtil.ExtractEnumVal(m_Dict, "Burst Sync");
            // FIND_FRAME maps to SyncMode 1, and every other burst sync value maps to 0.
            if (burstSync == GsmBurstSyncType.FIND_FRAME)
                macGsmLBerInterface.SyncMode = 1;       // find frame   
            else    // find burst
                macGsmLBerInterface.SyncMode = 0;

            GsmCarrier carrier = (GsmCarrier)DDUtil.ExtractEnumVal(m_Dict, "Carrier");
            // Only GsmCarrier.Multi gives CarrierMode 1; any other carrier gives 0.
            if (carrier == GsmCarrier.Multi)
                macGsmLBerInterface.CarrierMode = 1;
            else
                macGsmLBerInterface.CarrierMode = 0;

            GsmBurstAlign burstAlign = (GsmBurstAlign)DDUtil.ExtractEnumVal(m_Dict, "BurstAlign");
            if (burstAlign == GsmBurstAlign.Half_Bit)
                macGsmLBerInterface.BurstAlignGsmHalfBitOffsetFlag = true;
            else
                macGsmLBerInterface.BurstAlignGsmHalfBitOffsetFlag = false;

            // Demodulated bits, IQ constellation and IQ offset are always requested, whatever the
            // dictionary holds.
            macGsmLBerInterface.DemodBitsComputeFlag = true;
            macGsmLBerInterface.IqConstellationComputeFlag = true;
            macGsmLBerInterface.IqOffsetComputeFlag = true;
            macGsmLBerInterface.TimeSlotNo = DDUtil.ExtractIntVal(m_Dict, "TimeSlot");

            bool ts0on = DDUtil.ExtractBoolVal(m_Dict, "TimeSlotStateOn");
            macGsmLBerInterface.TimeSlotOnFlag = ts0on;
            macGsmLBerInterface.PreTriggerPoints = 0;
            GsmBurstType burstType = (GsmBurstType)DDUtil.ExtractEnumVal(m_Dict, "BurstType");
            // The three TSC-based burst types pass the dictionary's TSC number as TimeSlotType, so
            // a Normal burst with TSC 5 sends 5. FcchOnly sends 8, and any other burst type sends
            // 9.
            switch (burstType)
            {
                case GsmBurstType.Normal:
                case GsmBurstType.ExtendedTail:
                case GsmBurstType.ShortGuard:
                    macGsmLBerInterface.TimeSlotType = DDUtil.ExtractIntVal(m_Dict, "TSC");
                    break;
                case GsmBurstType.FcchOnly:
                    macGsmLBerInterface.TimeSlotType = 8; // set to special TimeSlot only mode
                    break;
                default:
                    macGsmLBerInterface.TimeSlotType = 9; // set to special TimeSlot only mode
                    break;
            }

            GsmCarrierBandpassFilter bpf = (GsmCarrierBandpassFilter)DDUtil.ExtractEnumVal(m_Dict, "CarrierBandpassFilter");
            // Only MT_BBPF turns the multi-carrier tolerant filter on; every other filter choice
            // turns it off.
            if (bpf == GsmCarrierBandpassFilter.MT_BBPF)
                macGsmLBerInterface.MultiCarrierTolerantFilterOnFlag = true;
            else
                macGsmLBerInterface.MultiCarrierTolerantFilterOnFlag = false;

            // Indices 0 to 3 cover all MAX_NUM_OF_PATTERN slots of the array.
            macGsmLBerInterface.BitPatternID1 = m_BitPattern[0];
            macGsmLBerInterface.BitPatternID2 = m_BitPattern[1];
            macGsmLBerInterface.BitPatternID3 = m_BitPattern[2];
            macGsmLBerInterface.BitPatternID4 = m_BitPattern[3];
        }
    }
}
