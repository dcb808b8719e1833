/*
 * Specializes the LTE-Advanced setup for TDD. It overrides how the UL/DL allocation and DwGpUp
 * length configuration parameters are chosen, and it sets the TDD LTE-Advanced measurement mode.
 * On every read, both properties fetch a per-carrier parameter array from the dictionary and
 * return the element at a carrier index that depends on the link type.
 */
namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Class TddLteAdvSetupMac
    ///
    /// </summary>
    public class TddLteAdvSetupMac : LteAdvSetupMac
    {
        protected override Keysight.SA.Data.IEnumParameter UlDlAllocation
        {
            get 
            {
                // The array is fetched again on each read, so the returned element always matches
                // the current carrier selection.
                Keysight.SA.Data.IEnumParameterArray ulDlAllocationArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("ModeUlDlAlloc");
                // For an SDL link the index comes from the carrier that the TDD configuration is
                // defined relative to. For example, if that parameter's value is 2, element 2 of
                // the allocation array is returned.
                if ((BriroDor.Types.LteLinkType)m_linkType.Value == BriroDor.Types.LteLinkType.Sdl)
                {
                    var tddConfigRelCC = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("TddConfigRelativeToComponentCarrier");
                    return ulDlAllocationArray[(int)tddConfigRelCC.Value];
                }
                else
                {
                    // Other link types index the array by the current component carrier.
                    var currentComponentCarrier = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Current Component Carrier");
                    return ulDlAllocationArray[(int)currentComponentCarrier.Value];
                }
            }
        }

        protected override Keysight.SA.Data.IEnumParameter DwGpUpLengthConfig
        {
            get 
            { 
                Keysight.SA.Data.IEnumParameterArray dwGpUpLenConfigArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("ModeDwGPUpLenConfig");
                // The index is chosen exactly as in UlDlAllocation, so for the same settings both
                // properties return parameters for the same carrier.
                if ((BriroDor.Types.LteLinkType)m_linkType.Value == BriroDor.Types.LteLinkType.Sdl)
                {
                    var tddConfigRelCC = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("TddConfigRelativeToComponentCarrier");
                    return dwGpUpLenConfigArray[(int)tddConfigRelCC.Value];
                }
                else
                {
                    var currentComponentCarrier = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("Current Component Carrier");
                    return dwGpUpLenConfigArray[(int)currentComponentCarrier.Value];
                }
            }
        }

        public TddLteAdvSetupMac(BriroDor.Application.IMeasurement theMeas, BriroDor.MAC.PvTTddLte macMeas, bool autoAttenEquipped,
            BriroDor.MAC.IMacSyncEngine autoAttenEngine, BriroDor.Measurements.MeasurementOperation.AutoAttenuator autoAttenMop,
            BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IApplication parentApp, 
            BriroDor.Measurements.MeasurementOperation.AutoFeGain autoFeGainMop, BriroDor.Measurements.MeasurementOperation.AutoPowerRanging autoPowerRangingMop)
            : base(theMeas, macMeas, autoAttenEquipped, autoAttenEngine, autoAttenMop, data, parentApp, autoFeGainMop, autoPowerRangingMop)
        {
            // As in the FDD variant, the mode is set only after base construction has finished.
            m_MeasMode = MeasMode.TDDLTEADV;
        }   
    }
}
