/*
 * Builds the leased measurement list for the "WCDMA" application. Before each MAC setup, it pushes
 * LBER and QPSK EVM settings from the host measurement's dictionary into those leased objects. The
 * base SetupToMac calls SetupSequenceSpecificParameters after copying the radio device and before
 * looping over the measurements. As a result, the values set here are in place when LBER and EVMQ
 * write their own MAC configuration.
 */
using System.Collections.Generic;
using System.Linq;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapWcdmaMode : FlexCapLeasedModeBase
    {
        public FlexCapWcdmaMode(WcdmaInterface wcdmaInterface)
            : base("WCDMA", wcdmaInterface)
        {
        }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            WcdmaInterface wcdmaInterface = modeInterface as WcdmaInterface;

            AddMeas(new FlexCapSemMeasurement(wcdmaInterface.Sem));
            AddMeas(new FlexCapAcpMeasurement(wcdmaInterface.Acp));
            AddMeas(new FlexCapObwMeasurement(wcdmaInterface.Obw));
            AddMeas(new FlexCapWcdmaRhoMeasurement(wcdmaInterface.WcdmaRho));
            // Starts with pre-frequency estimation on. SetupSequenceSpecificParameters replaces
            // this value from the dictionary before each setup.
            AddMeas(new FlexCapEvmQMeasurement(wcdmaInterface.EvmQ, true));
            AddMeas(new FlexCapCdpMeasurement(wcdmaInterface.Cdp));
            AddMeas(new FlexCapPowerStepMeasurement(wcdmaInterface.PhaseDiscCon));
            AddMeas(new FlexCapWcdmaLBerMeasurement(wcdmaInterface.WcdmaLBER));
        }

        /// <summary>
        /// This function is overridden to support sequence-specific paramters used by the LBER sequence.
        /// All other sequences will not need parameters that are different while in flex capture.
        /// The lber needs a few that are listed, and this function shows how one would use this.
        /// </summary>
        protected override void SetupSequenceSpecificParameters()
        {
            //Update QPSK EVM Test Input parameteres from Data Dictionary
            FlexCapEvmQMeasurement flexCapEvmQMeasurement = GetMeas("EVMQ") as FlexCapEvmQMeasurement;

            //Update Wcdma_LBer Measurement parameteres from Data Dictionary
            if (!DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Update Pattern Bits Flag").Value)
            {
                // GetMeas matches by Name, so this relies on a leased measurement named "LBER"
                // being in the list. When the bits-update flag is off, the default pattern is
                // installed.
                FlexCapWcdmaLBerMeasurement flexCapWcdmaLBerMeasurement = GetMeas("LBER") as FlexCapWcdmaLBerMeasurement;
                flexCapWcdmaLBerMeasurement.ReferenceDTCHBitsPattern = FlexCapConstants.DEFAULT_WCDMA_LBER_PATTERN;
            }

            // Runs after the check above, so when both flags call for a change, the 244 bits from
            // the dictionary replace the default pattern.
            if (DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Update Pattern Flag").Value)
            {
                // Fixed 244-entry copy; the parameter array must hold at least indices 0 to 243.
                bool[] refPattern = new bool[244];
                IBooleanParameterArray ReferenceDTCHBitsPattern = DataDictionary.SafeGet<IBooleanParameterArray>("Wcdma LBER Pattern Bits");
                for (int arrayIndex = 0; arrayIndex < refPattern.Length; arrayIndex++)
                {
                    refPattern[arrayIndex] = ReferenceDTCHBitsPattern[arrayIndex].Value;
                }
                FlexCapWcdmaLBerMeasurement flexCapWcdmaLBerMeasurement = GetMeas("LBER") as FlexCapWcdmaLBerMeasurement;
                flexCapWcdmaLBerMeasurement.ReferenceDTCHBitsPattern = refPattern;
            }
            //Add unique Items for Wcdma
            {
                // These TFCI settings and the EVM flag are refreshed on every call, regardless of
                // the two pattern flags.
                FlexCapWcdmaLBerMeasurement flexCapWcdmaLBerMeasurement = GetMeas("LBER") as FlexCapWcdmaLBerMeasurement;
                flexCapWcdmaLBerMeasurement.ShowTFCIAndCRCFlag = DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Show TFCI and CRC Flag").Value;
                flexCapWcdmaLBerMeasurement.AutoDetectTFCIFlag = DataDictionary.SafeGet<IBooleanParameter>("Wcdma LBer Auto Detect TFCI Flag").Value;
                flexCapWcdmaLBerMeasurement.TFCIWordInput = DataDictionary.SafeGet<IIntParameter>("Wcdma LBer TFCI Word Input").Value;
                // Overrides the true passed to the EVMQ constructor in AddLeasedMeasurements.
                flexCapEvmQMeasurement.PreFrequencyEstimationFlag = DataDictionary.SafeGet<IBooleanParameter>("Wcdma Qpsk Evm PreFrequency Estimation Flag").Value;
            }
        }       
    }
}
