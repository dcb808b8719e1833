/*
 * Pushes the front-end and trigger settings from the measurement's data dictionary onto the IQ
 * MAC. It then lets the carrier helper configure the component carriers and runs the
 * SetupAssistant. The constructor builds that assistant and applies amplitude-correction setup
 * once, while Execute repeats the parameter transfer each time it is called.
 */
using System;
using BriroDor.MAC;
using BriroDor.Application;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;
using Agilent.TMFramework.DataAnalysis;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Common
{
    public class MccMeasMacSetupHelper
    {
        //Used for faster access to macIq
        private MacIQMeasBase _mac;

        private IDataDictionary _data;
        private SetupAssistant _setupAssistant;
        private ICarrierSetupHelper _carrierSetupHelper;

        public MccMeasMacSetupHelper(MeasurementBase meas, BriroDor.MAC.MacIQMeasBase mac, ICarrierSetupHelper helper)
        {
            _data = meas.DataDictionary;

            // cache macIq
            _mac = mac;

            // setup source location
            _setupAssistant = new SetupAssistant(meas, mac);

            AmplitudeCorrectionUtilities.InitSetupAssistant(_setupAssistant, mac.AmpcorHandler, meas.MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(mac.AmpcorHandler, meas.MeasConfig);
            _carrierSetupHelper = helper;
        }

        public void Execute()
        {
            // All reads and the final Run happen inside the DataObject.SyncRoot lock, so the
            // parameters are taken as one consistent set. Run comes last so it sees every value
            // set by the three steps before it.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                SetupIQAcqHandlerParams();

                SetupLocationType();

                SetupComponentCarriers();
                _setupAssistant.Run();
            }
        }


        private void SetupComponentCarriers()
        {
            // The carrier-specific work is left to the ICarrierSetupHelper supplied to the
            // constructor.
            _carrierSetupHelper.Execute();
        }

        private void SetupIQAcqHandlerParams()
        {
            _mac.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);

            // electrical atten & bypass
            _mac.ElecAttenuation = _data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            // Here the attenuation value and the bypass flag are passed separately, unlike the
            // carrier acquisition config, which folds the bypass into a zero attenuation.
            _mac.ElecAttBypass = _data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;

            // mechanical atten
            _mac.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;

            // bbig range
            _mac.BbiqIRange = (BbiqGainRange)_data.SafeGet<IEnumParameter>("BBIQ I Range").Value;
            _mac.BbiqQRange = (BbiqGainRange)(_data.SafeGet<IEnumParameter>("BBIQ Q Range").Value);
            // preamp
            PreAmpMode amp = PreAmpMode.Off;
            // Preamp stays Off unless Internal Preamp is on. Then the Low band selects Low and any
            // other band selects Full.
            if (_data.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                if ((PreampBand)_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value == PreampBand.Low)
                    amp = PreAmpMode.Low;
                else
                    amp = PreAmpMode.Full;
            }
            _mac.PreAmpMode = amp;

            // external atten
            _mac.ExternalAtten = -InputOutputUtility.GetExtGainValue(_data, false);

            // preselector
            _mac.PreSelectorOffset = _data.SafeGet<IFrequencyParameter>("Preselector Adjust").Value;
            _mac.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(_data);

            // low band switch bypass
            _mac.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(_data);

            // mechAttenBypass
            _mac.MechanicalAttenuationBypass = MicrowavePathStateUtility.SetupMechAttenBypass(_data);


            Misc.TriggerUtils.SetMacParameters(_mac, _data, -999d);

        }

        private void SetupLocationType()
        {
            // Source location and simulation type come from the diagnostic acquisition enums and
            // are cast straight to the MAC enum types, so their numeric values must line up.
            var locationType = (LocationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType").Value;
            _mac.DataSourceLocationType = locationType;
            _mac.DataSourceSimulationType = (SimulationType)_data.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceSimulationType").Value;
        }
    }
}
