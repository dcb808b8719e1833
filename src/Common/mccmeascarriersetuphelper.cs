/*
 * Base for the per-carrier setup step. It caches the measurement data dictionary, the MAC, the
 * demodulation settings and the carrier settings, and uses them to fill an IQ acquisition
 * configuration for one component carrier. Subclasses implement Execute and SetupDemodSetting, and
 * use SetupAcqConfig to tune the acquisition to the carrier currently selected in the carrier
 * settings.
 */
using System;
using System.Collections;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.PlatformDatabase;
using BriroDor.MAC.Msr;
using Keysight.SA.FrameworkCommon;

namespace BriroDor.Measurements.Common
{
    public abstract class MccMeasCarrierSetupHelper:ICarrierSetupHelper
    {
        protected MacIQMeasBase _mac;
        protected MccMeasDemodSettings _demodSettings;
        protected MccMeasCcSettings _ccSettings;
        protected IDataDictionary _data;
        protected IBooleanParameterArray _measureCc;

        public MccMeasCarrierSetupHelper(IDataDictionary data, MccMacIQMeasBase mac, MccMeasDemodSettings demodSettings, MccMeasCcSettings ccSettings)
        {
            _data = data;
            _mac = mac;
            _demodSettings = demodSettings;
            _ccSettings = ccSettings;
            _measureCc = _data.SafeGet<IBooleanParameterArray>("MeasureCarrier");
        }

        public abstract void Execute();

        protected void SetupAcqConfig(IQAcqConfigWithAtten acqConfig)
        {
            // The carrier is tuned relative to the reference frequency: a 1 GHz reference with a
            // +20 MHz offset gives a 1.02 GHz center. The offset follows whichever carrier index
            // the settings object currently holds.
            acqConfig.CenterFrequency = _data.SafeGet<IFrequencyParameter>("CarrierRefFreq").Value + _ccSettings.FreqOffset;
            acqConfig.IFBW = _ccSettings.CarrierBw;
            acqConfig.AcquisitionPoints = 0;
            acqConfig.AcquisitionTime = _demodSettings.SearchLength;

            Hashtable pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
            ILoMapping loMapping = pdb["LOMapping"] as ILoMapping;
            // The platform database must hold an ILoMapping under LOMapping. The check here is
            // only a debug assertion, and the mapping is then called directly.
            BriroDor.Utils.AssertUtil.DebugAssert("LO Map", loMapping != null);
            IIntParameter phaseNoiseOpt = _data.SafeGet<IIntParameter>("Phase Noise Opt");
            acqConfig.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(phaseNoiseOpt.Value,
                                                                            AcquisitionTech.Iq,
                                                                            0,
                                                                            Double.NaN,
                                                                            PNOMappingTable.Standard));

            // physics development 9-5-7 default to no decimation
            acqConfig.VideoDecimation = 1;
            acqConfig.VideoDecimationMode = BriroDor.MAC.PhysicsEnums.AutoManual.Manual;
            acqConfig.IFGain = 0;
            // With the electrical attenuator bypassed, zero attenuation is sent regardless of the
            // stored Electrical Atten value.
            acqConfig.ElecAttenuation = _data.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value?0:_data.SafeGet<IDoubleParameter>("Electrical Atten").Value;
            acqConfig.MechAttenuation = _data.SafeGet<IDoubleParameter>("Mechanical Atten").Value;

            // trigger delay
            acqConfig.TriggerDelay = _mac.TriggerDelay;

            acqConfig.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(_data, false);

            acqConfig.RunNumber = 1;
        }

        protected abstract void SetupDemodSetting(IMccDemodSetting demodSetting);
    }
}
