/*
 * Builds or reuses a measurement's source-control parameters and binds some of them to SCPI. The
 * constructor looks up each of five parameters by key in the shared state dictionary. It creates
 * and configures a parameter only when that lookup returns null, and leaves any found instance as
 * it is. SCPI bindings are made only when a license flag is set. ConnectBackWardScpiForPsa later
 * adds alias paths for further source parameters read from the same dictionary.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class EscMeasLocalParamFactory : StateFactoryBase
    {
        private IEnumParameter m_sourceState;
        private IBooleanParameter m_trackingEnabled;
        private IBooleanParameter m_sourceOutputOn;
        private IEnumParameter m_sourceModeBeforeSwitch;
        private IBooleanParameter m_rfOutputBeforeSwitch;
        /// <summary>
        /// Shared state dictionary; every parameter here is looked up in it by key, so each key
        /// string must match exactly the one used when the entry was stored.
        /// </summary>
        private IDataDictionary m_state;
        /// <summary>
        /// Must be a MeasurementBase at runtime, since every SCPI binding casts it to reach
        /// ScpiExtender; any other type throws InvalidCastException.
        /// </summary>
        private IMeasurement m_meas;

        public EscMeasLocalParamFactory(IMeasurement meas, IDataDictionary state)
        {
            m_meas = meas;
            m_state = state;
            // A non-null result is used as is, and none of the setup in the block below runs for
            // it.
            m_sourceOutputOn = m_state.SafeGetIfExists<IBooleanParameter>("SourceOutputOn");
            if (m_sourceOutputOn == null)
            {
                m_sourceOutputOn = new BooleanParameter();
                m_sourceOutputOn.Key = "SourceOutputOn";              
                m_sourceOutputOn.DefaultValue = false;
                // DefaultValue is assigned first so the starting Value equals it.
                m_sourceOutputOn.Value = m_sourceOutputOn.DefaultValue;
                m_sourceOutputOn.Enabled = false;
                m_sourceOutputOn.SaveRecallType = 16777302;

                // Any one of the three license flags is enough; with none set the parameter gets
                // no SCPI binding and is marked disabled.
                if (EscUtils.EscLicensed ||EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed) // Unlicensed: don't need to do this when the ESC option is not installed on the instrument.
                {
                    ((MeasurementBase)m_meas).ScpiExtender.SetScpiCommand(m_sourceOutputOn, ":OUTPut[:STATe]");
                    ((MeasurementBase)m_meas).ScpiExtender.SetScpiQuery(m_sourceOutputOn, ":OUTPut[:STATe]");
                }
                else
                {
                    m_sourceOutputOn.Enabled = false;
                    m_sourceOutputOn.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.AhmOptionRequired);
                }
            }

            m_sourceState = m_state.SafeGetIfExists<IEnumParameter>("SourceState");
            if (m_sourceState == null)
            {
                m_sourceState = new EnumParameter<SourceMode>(true);
                m_sourceState.Key = "SourceState";
                m_sourceState.DefaultValue = SourceMode.ExternalTracking;  // Unlicensed: not going to be used, so we dont really care
                m_sourceState.Value = m_sourceState.DefaultValue;
                m_sourceState.SaveRecallType = 86;

                if (EscUtils.EscLicensed ||EscUtils.SweptTgLicensed || EscUtils.SteppedTgLicensed) // Unlicensed: don't need to do this when the ESC option is not installed on the instrument.
                {
                    ((MeasurementBase)m_meas).ScpiExtender.SetScpiCommand(m_sourceState, ":INSTrument:SOURce[:SELect]");
                    ((MeasurementBase)m_meas).ScpiExtender.SetScpiQuery(m_sourceState, ":INSTrument:SOURce[:SELect]");
                }
                else
                {
                    // Sets the value to ExternalTracking, the same as the default assigned above,
                    // before disabling the parameter.
                    m_sourceState.Value = SourceMode.ExternalTracking;
                    m_sourceState.Enabled = false;
                    m_sourceState.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.AhmOptionRequired);
                }
            }

            // This and the next parameter are created with defaults and save-recall type 22 but
            // get no SCPI binding in this constructor.
            m_sourceModeBeforeSwitch = m_state.SafeGetIfExists<IEnumParameter>("SourceModeOld");
            if (m_sourceModeBeforeSwitch == null)
            {
                m_sourceModeBeforeSwitch = new EnumParameter<SourceMode>(true);
                m_sourceModeBeforeSwitch.Key = "SourceModeOld";
                m_sourceModeBeforeSwitch.DefaultValue = SourceMode.ExternalTracking;
                m_sourceModeBeforeSwitch.Value = m_sourceModeBeforeSwitch.DefaultValue;
                m_sourceModeBeforeSwitch.SaveRecallType = 22;
            }

            // The key is spelled SourceRfOuputOld and must stay spelled that way to find an
            // existing entry.
            m_rfOutputBeforeSwitch = m_state.SafeGetIfExists<IBooleanParameter>("SourceRfOuputOld");
            if (m_rfOutputBeforeSwitch == null)
            {
                m_rfOutputBeforeSwitch = new BooleanParameter();
                m_rfOutputBeforeSwitch.Key = "SourceRfOuputOld";
                m_rfOutputBeforeSwitch.DefaultValue = false;
                m_rfOutputBeforeSwitch.Value = m_rfOutputBeforeSwitch.DefaultValue;
                m_rfOutputBeforeSwitch.Enabled = false;
                m_rfOutputBeforeSwitch.SaveRecallType = 22;
            }

            m_trackingEnabled = m_state.SafeGetIfExists<IBooleanParameter>("SourceTrackingEnabled");
            if (m_trackingEnabled == null)
            {
                m_trackingEnabled = new BooleanParameter();
                m_trackingEnabled.Key = "SourceTrackingEnabled";
                m_trackingEnabled.Value = false;
                m_trackingEnabled.DefaultValue = false;
                // SaveRecallType is 0 here, unlike the other parameters in this constructor.
                m_trackingEnabled.SaveRecallType = 0;
            }
        }

        /// <summary>
        /// Adds alternative SCPI paths that reach existing source parameters, so one setting can be
        /// reached through more than one command tree. Every parameter except m_sourceOutputOn is
        /// read from m_state by key, so this expects those keys to be in m_state when it runs.
        /// </summary>
        public void ConnectBackWardScpiForPsa()
        {
            // Only EscLicensed counts here, while the constructor accepts any of three flags; with
            // only a swept or stepped license the base bindings exist but none of these aliases
            // are added.
            if (!EscUtils.EscLicensed)
            {
                return;
            }

            IStringParameter lanAddressParam = m_state.SafeGet<IStringParameter>("SourceLanAddressSCPI");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiCommand(lanAddressParam, ":SYSTem:COMMunicate:LAN:SOURce[:EXTernal]:IP");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiQuery(lanAddressParam, ":SYSTem:COMMunicate:LAN:SOURce[:EXTernal]:IP");

            var ampltudeParameter = m_state.SafeGet<IAmplitudeParameter>("SourceAmplitude");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(ampltudeParameter, ":SOURce:EXTernal:POWer[:LEVel][:IMMediate][:AMPLitude]", true, true);

            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(m_sourceOutputOn, ":OUTPut:EXTernal[:STATe]", true, true);

            var freqOffsetParameter = m_state.SafeGet<IFrequencyParameter>("SourceFreqOffset");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(freqOffsetParameter, ":SOURce:EXTernal:SWEep:OFFSet:FREQuency", true, true);

            var freqOffsetStateParameter = m_state.SafeGet<IBooleanParameter>("SourceFreqOffsetState");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(freqOffsetStateParameter, ":SOURce:EXTernal:SWEep:OFFSet[:STATe]", true, true);

            // Three alias paths are registered for this one parameter object.
            var powerRangeParameter = m_state.SafeGet<IRelativeAmplitudeParameter>("SourcePowerRange");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(powerRangeParameter, ":SOURce:EXTernal:SWEep:POWer:SPAN", true, true);
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(powerRangeParameter, ":SOURce:EXTernal:POWer:SPAN", true, true);
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(powerRangeParameter, ":SOURce:SWEep:POWer:SPAN", true, true);

            var powerModeParameter = m_state.SafeGet<IEnumParameter>("SourcePowerSweepStateAlias");
            ((MeasurementBase)m_meas).ScpiExtender.SetScpiAlias(powerModeParameter, ":SOURce:EXTernal:POWer:MODE", true, true);
        }
    }
}
