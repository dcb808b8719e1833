/*
 * Transfers phase and frequency error limits and burst analysis options from the parameter
 * dictionary to the GsmPferInterface. Initialize binds the limit parameters once; SetupToMac
 * copies their current values and then reads the remaining options straight from the dictionary.
 * Several enum settings are mapped to integer codes or flags that the interface expects rather
 * than passed through as they stand. Some analysis outputs are forced on, and the pre-trigger
 * count is fixed, whatever the dictionary holds. Initialize must run before SetupToMac, because
 * SetupToMac dereferences the bound limit fields.
 */
using System;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapPferMeasurement : FlexCapLeasedMeasurementBase
    {
        private IBooleanParameter m_limitTestState;
        private IDoubleParameter m_limitRmsPhaseErrBts;
        private IDoubleParameter m_limitRmsPhaseErrMs;
        private IDoubleParameter m_limitPeakPhaseErrBts;
        private IDoubleParameter m_limitPeakPhaseErrMs;
        private IDoubleParameter m_limitFreqErrBts;
        private IDoubleParameter m_limitFreqErrMBts;
        private IDoubleParameter m_limitFreqErrPBts;
        private IDoubleParameter m_limitFreqErrMs;

        private IBooleanParameter m_passedRmsPhaseErr;
        private IBooleanParameter m_passedPeakPhaseErr;
        private IBooleanParameter m_passedFreqErr;

        public FlexCapPferMeasurement(GsmPferInterface pferInterface)
            : base("PFER", pferInterface)
        {
        }

        /// <summary>
        /// Binds only the limit parameters; the pass/fail parameters are bound later, in
        /// SetupToMac. Each direct cast throws InvalidCastException if a non-null entry has a
        /// different parameter type.
        /// </summary>
        protected override void Initialize()
        {
            m_limitTestState = (IBooleanParameter)m_Dict.SafeGet("Limit Test");
            m_limitRmsPhaseErrBts = (IDoubleParameter)m_Dict.SafeGet("RMS Phase Error Limit for BTS");
            m_limitRmsPhaseErrMs = (IDoubleParameter)m_Dict.SafeGet("RMS Phase Error Limit for MS");
            m_limitPeakPhaseErrBts = (IDoubleParameter)m_Dict.SafeGet("Peak Phase Error Limit for BTS");
            m_limitPeakPhaseErrMs = (IDoubleParameter)m_Dict.SafeGet("Peak Phase Error Limit for MS");
            m_limitFreqErrBts = (IDoubleParameter)m_Dict.SafeGet("Frequency Error Limit for BTS");
            m_limitFreqErrMBts = (IDoubleParameter)m_Dict.SafeGet("Frequency Error Limit for mBTS");
            m_limitFreqErrPBts = (IDoubleParameter)m_Dict.SafeGet("Frequency Error Limit for pBTS");
            m_limitFreqErrMs = (IDoubleParameter)m_Dict.SafeGet("Frequency Error Limit for MS");
        }

        public override void SetupToMac()
        {
            // The as cast yields null if m_MacInterface is not a GsmPferInterface, and the next
            // line would then throw a NullReferenceException.
            GsmPferInterface macInterface = m_MacInterface as GsmPferInterface;

            macInterface.LimitTestState = m_limitTestState.Value;
            macInterface.LimitRmsPhaseErrBts = m_limitRmsPhaseErrBts.Value;
            macInterface.LimitRmsPhaseErrMs = m_limitRmsPhaseErrMs.Value;
            macInterface.LimitPeakPhaseErrBts = m_limitPeakPhaseErrBts.Value;
            macInterface.LimitPeakPhaseErrMs = m_limitPeakPhaseErrMs.Value;
            macInterface.LimitFreqErrBts = m_limitFreqErrBts.Value;
            macInterface.LimitFreqErrMBts = m_limitFreqErrMBts.Value;
            macInterface.LimitFreqErrPBts = m_limitFreqErrPBts.Value;
            macInterface.LimitFreqErrMs = m_limitFreqErrMs.Value;

            // The pass/fail parameter objects are looked up again on every SetupToMac call rather
            // than cached in Initialize.
            m_passedRmsPhaseErr = (IBooleanParameter)m_Dict.SafeGet("PassFailRmsPhaseErr");
            m_passedPeakPhaseErr = (IBooleanParameter)m_Dict.SafeGet("PassFailPeakPhaseErr");
            m_passedFreqErr = (IBooleanParameter)m_Dict.SafeGet("PassFailFreqErr");


            // Auto Synchronization
            macInterface.AutoSync = DDUtil.ExtractBoolVal(m_Dict, "TSCStateAutoDet");

            // Sync Mode 
            GsmBurstSyncType syncMode = (GsmBurstSyncType)DDUtil.ExtractEnumVal(m_Dict, "Burst Sync");
            // The sync code is inverted relative to the setting: Burst Sync Off sends 1, and any
            // other sync type sends 0.
            if (syncMode == GsmBurstSyncType.Off)
            {
                macInterface.SyncMode = 1;
            }
            else
            {
                macInterface.SyncMode = 0;
            }

            // Carrier Mode
            GsmCarrier carrier = (GsmCarrier)DDUtil.ExtractEnumVal(m_Dict, "Carrier");
            // Multi carrier sends 1; every other carrier setting sends 0.
            if (carrier == GsmCarrier.Multi)
            {
                macInterface.CarrierMode = 1;
            }
            else
            {
                macInterface.CarrierMode = 0;
            }

            // Burst Align
            GsmBurstAlign burstAlign = (GsmBurstAlign)DDUtil.ExtractEnumVal(m_Dict, "BurstAlign");
            // Only the Half alignment sets the half-bit offset flag; any other alignment clears
            // it.
            if (burstAlign == GsmBurstAlign.Half)
            {
                macInterface.BurstAlignGsmHalfBitOffsetFlag = true;
            }
            else
            {
                macInterface.BurstAlignGsmHalfBitOffsetFlag = false;
            }

            // Vsm5 Mk1 does not have iqConstFlag in FIRArrayAnalysisData.
            // Set it to true always, otherwise Demod Bits computation will be disabled.
            macInterface.DemodBitsComputeFlag = true;
            // The IQ constellation and IQ offset computations are likewise always requested,
            // independent of any dictionary setting.
            macInterface.IqConstellationComputeFlag = true;
            macInterface.IqOffsetComputeFlag = true;

            // for single slot
            macInterface.TimeSlotNo = DDUtil.ExtractIntVal(m_Dict, "TimeSlot");
            bool isTimeSlotOn = DDUtil.ExtractBoolVal(m_Dict, "TimeSlotStateOn");
            macInterface.TimeSlotOnFlag = isTimeSlotOn;
            // No pre-trigger points are requested; the value is fixed at zero.
            macInterface.PreTriggerPoints = 0;

            // train select
            // based on burst type
            GsmBurstType burstType = (GsmBurstType)DDUtil.ExtractEnumVal(m_Dict, "BurstType");

            // Normal, Sch and Combined bursts send the user's TSC number as TimeSlotType. Of the
            // remaining types, only Ab maps to 8, and every other type maps to 9.
            switch (burstType)
            {
                case GsmBurstType.Normal:
                case GsmBurstType.Sch:
                case GsmBurstType.Combined:
                    macInterface.TimeSlotType = DDUtil.ExtractIntVal(m_Dict, "TSC");
                    break;
                default:
                    if (burstType == GsmBurstType.Ab)
                    {
                        macInterface.TimeSlotType = 8; // Only Access burst type
                    }
                    else
                    {
                        macInterface.TimeSlotType = 9; // GMSK at 0
                    }
                    break;
            }

            // ADD MultiCarrierTolerantFilterOnFlag
            GsmCarrierBandpassFilter carrierBandpassFilter = (GsmCarrierBandpassFilter)DDUtil.ExtractEnumVal(m_Dict, "CarrierBandpassFilter");
            // Only the MultiCarrier bandpass filter turns the tolerant filter flag on; any other
            // filter setting turns it off.
            if (carrierBandpassFilter == GsmCarrierBandpassFilter.MultiCarrier)
            {
                macInterface.MultiCarrierTolerantFilterOnFlag = true;
            }
            else
            {
                macInterface.MultiCarrierTolerantFilterOnFlag = false;
            }


            // Burst Search Threshold
            macInterface.BurstSearchThreshold = (float)(DicUtil.SafeBind(m_Dict, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter).Value;
        }
    }
}
