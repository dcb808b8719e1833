/*
 * Registers the TD-SCDMA flexible-capture measurements on a leased TdscdmaInterface. During setup
 * it copies user settings from the data dictionary into the EVM, PVT and CDP sub-interfaces and
 * into the loopback BER and EVM-Q measurement objects. Those two measurements are fetched back
 * with GetMeas, so setup depends on AddLeasedMeasurements having registered them first.
 */
using System;

// platform includes
using Keysight.SA.Data;
using BriroDor.MAC.Sequencer;
using BriroDor.Types;
using BriroDor.UtilsCommon;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    // This class is too small and trivial. We need to have a mode class so sequence can be properly initialized for each mode.
    // Since both FlexCapCommon and mode classes need to deal with mode, individual mode classes have to be seperate classes to avoid recursive problem
    internal class FlexCapTdscdmaMode : FlexCapLeasedModeBase
    {
        /// <summary>
        /// Passes the mode name "TD-SCDMA" and the interface to the base; no platform database is
        /// involved for this mode.
        /// </summary>
        public FlexCapTdscdmaMode(TdscdmaInterface tdscdmaInterface)
            :base("TD-SCDMA", tdscdmaInterface)
        {
        }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            // The caller must pass a TdscdmaInterface; otherwise `as` gives null and the first
            // sub-interface access throws.
            TdscdmaInterface tdscdmaSequencer = modeInterface as TdscdmaInterface;
            AddMeas(new FlexCapSemMeasurement(tdscdmaSequencer.Sem));
            AddMeas(new FlexCapAcpMeasurement(tdscdmaSequencer.Acp));
            AddMeas(new FlexCapObwMeasurement(tdscdmaSequencer.Obw));
            AddMeas(new FlexCapTdscdmaEvmMeasurement(tdscdmaSequencer.TdscdmaEvm));
            // Setup retrieves this measurement as "LBER" and sets its pattern and code options
            // directly on the object rather than on a sequencer.
            AddMeas(new FlexCapTdscdmaLBerMeasurement(tdscdmaSequencer.TdscdmaLber));
            AddMeas(new FlexCapTdscdmaPvtMeasurement(tdscdmaSequencer.TdscdmaPvt));
            AddMeas(new FlexCapTdscdmaCdpMeasurement(tdscdmaSequencer.TdscdmaCdp));

            // The EVM-Q entry is built with a second argument of true; setup later fetches "EVMQ"
            // and casts it to FlexCapEvmQMeasurement.
            AddMeas(new FlexCapTdScdmaDumyEvmQMeasurement(tdscdmaSequencer.EvmQ, true));
        }

        protected override void SetupSequenceSpecificParameters()
        {
            // Settings for EVM, PVT and CDP go to the sequencer sub-interfaces; BER and EVM-Q
            // settings go to the measurement objects.
            TdscdmaInterface tdscdmaSequencer = m_MacInterface as TdscdmaInterface;
            TdscdmaEvmInterface tdscdmaEvm = tdscdmaSequencer.TdscdmaEvm;
            tdscdmaEvm.TdscdmaEvmFastAlgorithm = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Evm Fast Algorithm")).Value;
            tdscdmaEvm.TdscdmaEvmPreFrequencyEstimationFlag = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Evm PreFrequency Estimation Flag")).Value;
            bool continuousBurstMode = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Evm Continuous Burst Mode")).Value;
            tdscdmaEvm.TdscdmaEvmContinuousBurstMode = continuousBurstMode;
            
            // DisableFilterDelayTruncation is always the inverse of the continuous burst mode
            // flag. Continuous mode sets it false, and burst mode sets it true.
            if (continuousBurstMode)
            {
                 tdscdmaEvm.DisableFilterDelayTruncation = false ; 
            }
            else
            {
                tdscdmaEvm.DisableFilterDelayTruncation =  true;
            }

            TdscdmaPvtInterface tdscdmaPvt = tdscdmaSequencer.TdscdmaPvt;
            tdscdmaPvt.BebopDemod = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("TDSCDMA PVT Bebop Demod")).Value;
            tdscdmaPvt.Decimation = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("TDSCDMA PVT Decimation")).Value;
            tdscdmaPvt.MomentumCriterion = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("TDSCDMA PVT 8960 Criterion")).Value;

            TdscdmaCdpInterface tdscdmaCdp = tdscdmaSequencer.TdscdmaCdp;
            tdscdmaCdp.TdscdmaCdpFastAlgorithm = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Cdp Fast Algorithm")).Value;
            tdscdmaCdp.TdscdmaCdpPreFrequencyEstimationFlag = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Cdp PreFrequency Estimation Flag")).Value;

            // If "LBER" is not a FlexCapTdscdmaLBerMeasurement, `as` yields null and the next
            // assignment throws.
            FlexCapTdscdmaLBerMeasurement lberMeas = GetMeas("LBER") as FlexCapTdscdmaLBerMeasurement;
            lberMeas.TdscdmaBerFastAlgorithm = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma BER Fast Algorithm")).Value;
            lberMeas.singleCodeRMC = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma Single Code RMC")).Value;
            // The code level and the two code indexes are read as ints; the TFCI word below is
            // also an int.
            lberMeas.berAnalysisCodeLevel = (int)((IParameter<int>)DataDictionary.SafeGet<IIntParameter>("Tdscdma Ber Analysis Code Level")).Value;
            lberMeas.berAnalysisCodeIndex0 = (int)((IParameter<int>)DataDictionary.SafeGet<IIntParameter>("Tdscdma Ber Analysis code Index0")).Value;
            lberMeas.berAnalysisCodeIndex1 = (int)((IParameter<int>)DataDictionary.SafeGet<IIntParameter>("Tdscdma Ber Analysis code Index1")).Value;
            lberMeas.tdscdmaAutoDetectionTFCI = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma auto Detection TFCI")).Value;
            lberMeas.TFCIWord = (int)((IParameter<int>)DataDictionary.SafeGet<IIntParameter>("Tdscdma TFCI Word")).Value;
            lberMeas.ShowTFCIAndCRCFlag = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Show TFCI and CRC Flag")).Value;

            //set DAT from the reference signal.
            //If the flag is no update, the default value should be used;
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Update Pattern Bits Flag")).Value == false)
            {
                // The default pattern is applied when the bits flag is off. A separate key,
                // "Tdscdma LBer Update Pattern Flag", decides whether the user pattern replaces
                // it, so both checks can apply in turn.
                lberMeas.ReferenceDTCHBitsPattern = FlexCapConstants.DEFAULT_TDSCDMA_LBER_PATTERN;
            }

            //If the flag is update, use the new value;
            if (((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma LBer Update Pattern Flag")).Value == true)
            {
                //update pattern bits
                IBooleanParameterArray allBits1 = DataDictionary.SafeGet<IBooleanParameterArray>("Tdscdma LBER Pattern Bits");
                // Exactly the first 244 entries of the parameter array are read, one bool per bit,
                // so the array must hold at least 244 entries.
                bool[] patterns1 = new bool[244];

                for (int i = 0; i < patterns1.Length; i++)
                {
                    patterns1[i] = ((IParameter<bool>)allBits1[i]).Value;
                }
                // The new array replaces the reference pattern outright, including any default set
                // just above.
                lberMeas.ReferenceDTCHBitsPattern = patterns1;

            }
            // EVM-Q pre-frequency estimation has its own key, separate from the EVM and CDP flags
            // set earlier.
            FlexCapEvmQMeasurement evmQMeas = GetMeas("EVMQ") as FlexCapEvmQMeasurement;
            evmQMeas.PreFrequencyEstimationFlag = ((IParameter<bool>)DataDictionary.SafeGet<IBooleanParameter>("Tdscdma EVMQ PreFrequency Estimation Flag")).Value;
        }
    }
}
