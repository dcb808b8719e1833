/*
 * Transfers measurement type, scrambling, slot, preamble, message, noise floor and EVM settings
 * from the parameter dictionary to the PhaseDiscConInterface. Initialize binds each parameter
 * object by direct indexer cast, including a TestModelWcdma object stored in the dictionary.
 * SetupToMac reads the current values, inverts or narrows a few of them, and derives several
 * interface values from thresholds and enum choices instead of copying them. Initialize must run
 * before SetupToMac, because SetupToMac dereferences the bound fields and calls into the test
 * model.
 */
using System;
using BriroDor.MAC.Sequencer;
using static BriroDor.MAC.PowerStep;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.TestModel;
using BriroDor.Dsp;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapPowerStepMeasurement : FlexCapLeasedMeasurementBase
    {
        private IEnumParameter m_measType;
        private IEnumParameter m_measMethod;
        private IDoubleParameter m_captureIntvl;

        private IIntParameter m_scrambleCode;
        private IFrequencyParameter m_chipRate;
        private IEnumParameter m_slotFormat;

        private IIntParameter m_syncStartSlot;
        private IBooleanParameter m_syncStartSlotState;
        private IDoubleParameter m_slotOffset;
        private IDoubleParameter m_measDelay;
        private IDoubleParameter m_measIntvl;
        private IDoubleParameter m_pcgLength;
        private IIntParameter m_preambleSignature;
        private IBooleanParameter m_preambleSignatureAuto;
        private IDoubleParameter m_preambleLength;
        private ITimeParameter m_messageLength;
        private IDoubleParameter m_measOffset;
        private IDoubleParameter m_offPowerIntvl;
        private IAmplitudeParameter m_prachNoiseFloor;
        private IEnumParameter m_symbolBoundaryMs;
        private IDoubleParameter m_measIntvlSlotPhase;
        private IEnumParameter m_transientPeriod;
        private IDoubleParameter m_rrcFilterAlpha;
        private IBooleanParameter m_rrcFilterState;

        private TestModelWcdma m_testModelWcdma;

        public FlexCapPowerStepMeasurement(PhaseDiscConInterface phaseDiconInterface)
            : base("PCON", phaseDiconInterface)
        {
        }

        /// <summary>
        /// Every field is bound with a direct cast, so an entry of the wrong type throws
        /// InvalidCastException here rather than later in SetupToMac.
        /// </summary>
        protected override void Initialize()
        {
            m_measType = (IEnumParameter)m_Dict["Meas Type"];
            m_measMethod = (IEnumParameter)m_Dict["Meas Method"];
            m_captureIntvl = (IDoubleParameter)m_Dict["Capture Interval"];

            m_scrambleCode = (IIntParameter)m_Dict["Scramble Code"];
            m_chipRate = (IFrequencyParameter)m_Dict["Chip Rate"];
            m_slotFormat = (IEnumParameter)m_Dict["Slot Format"];

            m_syncStartSlot = (IIntParameter)m_Dict["Sync Start Slot"];
            m_syncStartSlotState = (IBooleanParameter)m_Dict["Sync Start Slot State"];
            m_slotOffset = (IDoubleParameter)m_Dict["Slot Offset"];
            m_measDelay = (IDoubleParameter)m_Dict["Meas Delay"];
            m_measIntvl = (IDoubleParameter)m_Dict["Meas Intvl"];
            m_pcgLength = (IDoubleParameter)m_Dict["PCG Length"];
            m_preambleSignature = (IIntParameter)m_Dict["Preamble Sig"];
            m_preambleSignatureAuto = (IBooleanParameter)m_Dict["Preamble Sig Auto"];
            m_preambleLength = (IDoubleParameter)m_Dict["Preamble Length"];
            m_messageLength = (ITimeParameter)m_Dict["Message Length"];
            m_measOffset = (IDoubleParameter)m_Dict["Meas Offset"];
            m_offPowerIntvl = (IDoubleParameter)m_Dict["Off Power Intvl"];
            m_prachNoiseFloor = (IAmplitudeParameter)m_Dict["PRACH Noise Floor"];
            m_symbolBoundaryMs = (IEnumParameter)m_Dict["Symbol Boundary MS"];
            m_measIntvlSlotPhase = (IDoubleParameter)m_Dict["Meas Intvl Slot Phase"];
            m_transientPeriod = (IEnumParameter)m_Dict["Transient Period"];
            m_rrcFilterAlpha = (IDoubleParameter)m_Dict["Filter Alpha"];
            m_rrcFilterState = (IBooleanParameter)m_Dict["RRC Filter State"];
            m_testModelWcdma = (TestModelWcdma)m_Dict["Test Modle Wcdma"];
        }

        public override void SetupToMac()
        {
            // The as cast yields null if m_MacInterface is not a PhaseDiscConInterface, and the
            // next line would then throw a NullReferenceException.
            PhaseDiscConInterface macInterface = m_MacInterface as PhaseDiscConInterface;

            macInterface.MeasType = (MeasTypeEnum)m_measType.Value;
            macInterface.MeasMethod = (MeasMethodEnum)m_measMethod.Value;
            
            macInterface.UplinkLongScramblingCodeNumber = m_scrambleCode.Value;
            macInterface.RRCFilterAlpha = m_rrcFilterAlpha.Value;
            // SkipRxFilter is the negation of the RRC filter state: filter on sends false, and
            // filter off sends true.
            macInterface.SkipRxFilter = !(m_rrcFilterState.Value);
            // The chip rate is narrowed from the frequency parameter's value to float before it is
            // sent.
            macInterface.SignalChipRate = (float)m_chipRate.Value;
            macInterface.SyncStartSlot = m_syncStartSlot.Value;
            macInterface.SyncStartSlotState = m_syncStartSlotState.Value;
            macInterface.SlotFormat = (SlotFormatEnum)m_slotFormat.Value;

            macInterface.SlotOffset = m_slotOffset.Value;
            macInterface.MeasDelay = m_measDelay.Value;
            macInterface.MeasInterval = m_measIntvl.Value;
            macInterface.PCGLength = m_pcgLength.Value;

            // When the signature is set to automatic, 16 is sent in place of a user signature;
            // otherwise the entered signature is sent unchanged.
            if (m_preambleSignatureAuto.Value)
            {
                macInterface.PreambleSignature = 16;
            }
            else
            {
                macInterface.PreambleSignature = m_preambleSignature.Value;
            }

            macInterface.PreambleLength = m_preambleLength.Value;
            macInterface.MessageLength = m_messageLength.Value;
            macInterface.MeasOffset = m_measOffset.Value;
            macInterface.OffPowerInterval = m_offPowerIntvl.Value;

            macInterface.PrachNoiseFloor = m_prachNoiseFloor.Value;

            // sym mark
            TestModelWcdmaMsType msActiveFlagType = (TestModelWcdmaMsType)m_symbolBoundaryMs.Value;
            // The user-entered mode is fixed to Auto here, so for SipBla the inner test always
            // passes and ActiveIDMode becomes 0. In that branch ActiveFlagUserEntryV is not
            // written and keeps whatever value the interface already holds.
            AutoMan msActiveFlagUserEnteredValues = AutoMan.Auto;

            if (msActiveFlagType == TestModelWcdmaMsType.SipBla)
            {
                if (msActiveFlagUserEnteredValues == AutoMan.Auto)
                {
                    macInterface.ActiveIDMode = 0;
                }
            }
            else
            {
                // Any other symbol boundary type uses mode 9, with the flag vector built by the
                // test model from the arguments false and 2.
                macInterface.ActiveIDMode = 9;
                macInterface.ActiveFlagUserEntryV = m_testModelWcdma.GetCustomActiveFlagUserEntryV(false, 2);
            }

            // evm length due to dynamic area length
            if (m_measIntvlSlotPhase.Value > 0.8)
            {
                // Slot phase intervals strictly above 0.8 send -1 chips. Values of 0.8 or less,
                // for example 0.5 or exactly 0.8, send a fixed 1280 chips.
                macInterface.EvmLengthInChips = -1;
            }
            else
            {
                macInterface.EvmLengthInChips = 1280;
            }

            //p1dB Matching
            if ((PowerStep.TransientType)m_transientPeriod.Value == PowerStep.TransientType.Exclude)
            {
                // A transient period of Exclude turns on EVM calculation without head and tail;
                // any other transient type turns it off.
                macInterface.CalculateEVMWithoutHeadAndTail = true;
            }
            else
            {
                macInterface.CalculateEVMWithoutHeadAndTail = false;
            }
        }
    }
}
