/*
 * Specializes the shared LTE-Advanced setup for FDD. Every collaborator goes straight to the base
 * constructor, and the only extra step marks the measurement mode as FDD LTE-Advanced.
 */
namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Class FddLteAdvSetupMac
    ///
    /// </summary>
    public class FddLteAdvSetupMac : LteAdvSetupMac
    {

        public FddLteAdvSetupMac(BriroDor.Application.IMeasurement theMeas, BriroDor.MAC.PvTTddLte macMeas, bool autoAttenEquipped,
            BriroDor.MAC.IMacSyncEngine autoAttenEngine, BriroDor.Measurements.MeasurementOperation.AutoAttenuator autoAttenMop, 
            BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IApplication parentApp,
            BriroDor.Measurements.MeasurementOperation.AutoFeGain autoFeGainMop, BriroDor.Measurements.MeasurementOperation.AutoPowerRanging autoPowerRangingMop) 
            : base( theMeas, macMeas, autoAttenEquipped, autoAttenEngine, autoAttenMop, data, parentApp, autoFeGainMop, autoPowerRangingMop)
        {
            // This assignment runs only after all base constructors have finished, so any code
            // that runs during base construction cannot see the FDD mode.
            m_MeasMode = MeasMode.FDDLTEADV;
        }

    }
}
