/*
 * Builds the leased measurement list for the "Cdma2k" application. The base constructor calls
 * AddLeasedMeasurements, and the name is later used to look the application up when the mode is
 * bound.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapCdma2KMode : FlexCapLeasedModeBase
    {
        public FlexCapCdma2KMode(Cdma2kInterface cdma2kInterface)
            : base("Cdma2k", cdma2kInterface)
        {
        }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            Cdma2kInterface cdma2kInterface = modeInterface as Cdma2kInterface;

            AddMeas(new FlexCapSemMeasurement(cdma2kInterface.Sem));
            AddMeas(new FlexCapAcpMeasurement(cdma2kInterface.Acp));
            AddMeas(new FlexCapObwMeasurement(cdma2kInterface.Obw));
            AddMeas(new FlexCapCdma2kRhoMeasurement(cdma2kInterface.CdmaRho));
            // Passing false leaves pre-frequency estimation off for this mode's QPSK EVM setup.
            AddMeas(new FlexCapEvmQMeasurement(cdma2kInterface.EvmQ, false));
        }
    }
}
