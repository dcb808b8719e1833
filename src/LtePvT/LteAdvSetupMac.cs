/*
 * Configures the power-versus-time MAC measurement with LTE-Advanced settings taken from the data
 * dictionary. BindSpecificData first lets the base bind its parameters, then looks up the actual
 * RF center frequency, auto timing adjust and BTS transient period parameters by key.
 * SetupSpecificLTEParameters later reads those fields and several other dictionary parameters and
 * copies their values into the MAC measurement object. Binding must therefore happen before setup,
 * or the fields bound here are still unset. The off-power measurement bandwidth depends on the
 * link type and, for non-SDL links, on the bandwidth of the selected component carrier.
 */
namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Class LteAdvSetupMac
    ///
    /// </summary>
    public abstract class LteAdvSetupMac : SetupMac
    {
        /// <summary>
        /// Reads the bound parameter on every call, so the value follows later changes to the
        /// dictionary entry. It needs BindSpecificData to have run first.
        /// </summary>
        protected override double ActualCenterFrequency { get { return m_actualRFCF.Value; } }
        private Keysight.SA.Data.IFrequencyParameter m_actualRFCF;

        public LteAdvSetupMac(BriroDor.Application.IMeasurement theMeas, BriroDor.MAC.PvTTddLte macMeas, bool autoAttenEquipped,
            BriroDor.MAC.IMacSyncEngine autoAttenEngine, BriroDor.Measurements.MeasurementOperation.AutoAttenuator autoAttenMop, 
            BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IApplication parentApp,
            BriroDor.Measurements.MeasurementOperation.AutoFeGain autoFeGainMop, BriroDor.Measurements.MeasurementOperation.AutoPowerRanging autoPowerRangingMop) 
            : base( theMeas, macMeas, autoAttenEquipped, autoAttenEngine, autoAttenMop, data, parentApp, autoFeGainMop, autoPowerRangingMop)
        {

        }

        /// <summary> Sets the instrument up via the Setup Mac for LTE specific options.</summary>
        protected override void SetupSpecificLTEParameters()
        {

            OffPowerMeasRules offPwrMeasRule;

            // For an SDL link the off-power bandwidth is copied from m_infoBw, and the per-carrier
            // bandwidth table is not consulted.
            if ((BriroDor.Types.LteLinkType)m_linkType.Value == BriroDor.Types.LteLinkType.Sdl)
            {
                m_macMeas.OffPowerMeasurementBW = m_infoBw.Value;
            }
            else
            {
                var selectedCC = m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("SelectedComponentCarrier");
                var lteBwArray = m_data.SafeGet<Keysight.SA.Data.IEnumParameterArray>("ModeDemodLTEBW");

                // The selected component carrier's enum value indexes the per-carrier bandwidth
                // array. For example, if carrier 1 is selected and element 1 holds BW_10, the
                // off-power bandwidth becomes 9E6. Each value in this switch is a whole multiple
                // of 180 kHz, such as 9E6 = 50 × 180 kHz.
                switch ((BriroDor.Types.LteBWType)lteBwArray[(int)selectedCC.Value].Value)
                {
                    case BriroDor.Types.LteBWType.BW_1_4:
                        m_macMeas.OffPowerMeasurementBW = 1.08E6;
                        break;
                    case BriroDor.Types.LteBWType.BW_3:
                        m_macMeas.OffPowerMeasurementBW = 2.7E6;
                        break;
                    case BriroDor.Types.LteBWType.BW_5:
                        m_macMeas.OffPowerMeasurementBW = 4.5E6;
                        break;
                    case BriroDor.Types.LteBWType.BW_10:
                        m_macMeas.OffPowerMeasurementBW = 9E6;
                        break;
                    case BriroDor.Types.LteBWType.BW_15:
                        m_macMeas.OffPowerMeasurementBW = 1.35E7;
                        break;
                    case BriroDor.Types.LteBWType.BW_20:
                        m_macMeas.OffPowerMeasurementBW = 1.8E7;
                        break;
                    case BriroDor.Types.LteBWType.BW_AUTO:
                        // Auto maps to the narrowest width, a single 180 kHz unit.
                        m_macMeas.OffPowerMeasurementBW = 0.18E6;
                        break;
                    default:
                        // Any bandwidth not listed falls back to 4.5E6, the same value used for
                        // BW_5.
                        m_macMeas.OffPowerMeasurementBW = 4.5E6;
                        break;
                }
            }
            m_macMeas.AutoTimingAdjust = m_autoTimingAdjust.Value;
            m_macMeas.MaxBTSTransientPeriod = m_btsTransientPeriod.Value;

            m_macMeas.AllOffPowerState = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvT_AllOffPowerState").Value;
            offPwrMeasRule = (OffPowerMeasRules)m_data.SafeGet<Keysight.SA.Data.IEnumParameter>("PvT_Fast70usRMSPowerState").Value;
            // The enum setting is reduced to a flag: the fast 70 µs RMS power state is on only for
            // ConfigurablePower and off for every other rule.
            m_macMeas.Fast70usRMSPowerState = offPwrMeasRule == OffPowerMeasRules.ConfigurablePower;
            m_macMeas.DebugDisableParallel = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvT_DebugDisableParallel").Value;
        }

        /// <summary>
        /// BindData is the process of binding variables specific to the measurement to
        /// user interface items.  This concept allows the work of getting and retrieving
        /// values to be hidden from the substate.  It also allows several user interface
        /// views to share the same measurement variable.  Changing the variable in any 
        /// substate updates all user interface items that are bound to it.
        /// </summary>
        /// <param name="m_data">IDataDictionary</param>
        protected override void BindSpecificData(BriroDor.InstInterfaces.IDataDictionary m_data)
        {
            // Base binding runs first, so the shared parameters are bound before the LTE-Advanced
            // ones are added.
            base.BindSpecificData(m_data);

            // The parameter objects are stored, not their values, so later reads pick up the
            // current settings.
            m_actualRFCF = m_data.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Actual RF Center Frequency");
            m_autoTimingAdjust = m_data.SafeGet<Keysight.SA.Data.IBooleanParameter>("PvT_AutoTimingAdjust");
            m_btsTransientPeriod = m_data.SafeGet<Keysight.SA.Data.ITimeParameter>("PvT_BTSTransientPeriod");
        }

    }
}
