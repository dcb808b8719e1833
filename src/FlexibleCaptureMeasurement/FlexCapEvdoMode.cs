/*
 * Builds the leased measurement list for the "Cdma1xev" application. The base constructor calls
 * AddLeasedMeasurements, and later looks the application up by that name.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    internal class FlexCapEvdoMode : FlexCapLeasedModeBase
    {
        public FlexCapEvdoMode(EvdoInterface evdoInterface)
            : base("Cdma1xev", evdoInterface)
        {
        }

        protected override void AddLeasedMeasurements(ModeInterfaceBase modeInterface)
        {
            // The as cast yields null for any other interface type, and the next line would then
            // throw.
            EvdoInterface evdoInterface = modeInterface as EvdoInterface;

            AddMeas(new FlexCapSemMeasurement(evdoInterface.Sem));
            AddMeas(new FlexCapAcpMeasurement(evdoInterface.Acp));
            AddMeas(new FlexCapObwMeasurement(evdoInterface.Obw));
            AddMeas(new FlexCapEvdoTRhoMeasurement(evdoInterface.TRho));
        }
    }
}
