/*
 * Builds a radio-standard parameter and a preset-to parameter for two standards, plus a
 * noise-floor-extension state, and then optionally attaches SCPI commands. Each enum member is
 * enabled only when the license flag for its standard is true, and shows that standard's message
 * when disabled. Defaults are assigned in two checks, ZigBee first, so when both standards are
 * licensed the Z-Wave choices win. When neither is licensed, no default is set here.
 * DisableDemodParameters later forces the radio standard to Zigbee and disables it.
 */
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using ResCat = BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements
{
    public class ZigBeeModeStateFactory : StateFactoryBase
    {
        private IEnumParameter _radioStd;
        private IEnumParameter _presetTo;
        /// <summary>
        /// The license flags must be stored before CreateParameters runs, because every member's
        /// Enabled value is read from them.
        /// </summary>
        private bool _zigBeeBaseStdLicensed;
        private bool _zWaveBaseStdLicensed;
        private IOnOffParameter _noiseFloorExtension;

        /// <summary>
        /// These messages become the DisabledErrorMessage of the members each license gates.
        /// </summary>
        private string _zigBeeIsNotLicensedMsg = "ZigBee is not licensed! N9084C-1FP.lic is required!";
        private string _zWaveIsNotLicensedMsg = "ZWave is not licensed! N9084C-2FP.lic is required!";

        public ZigBeeModeStateFactory(IDataDictionary parent, bool zigBeeBaseStdLicensed, bool zWaveBaseStdLicensed,
            bool allScpi = true)
            : base("ZigBeeModeParamFactory")
        {
            _zigBeeBaseStdLicensed = zigBeeBaseStdLicensed;
            _zWaveBaseStdLicensed = zWaveBaseStdLicensed;
            // Parameters are created before ConnectScpi, which registers them and would otherwise
            // pass null fields.
            CreateParameters(parent);
            ConnectScpi(allScpi);
        }

        private void CreateParameters(IDataDictionary state)
        {
            _radioStd = new EnumParameter<DigitalDemodRadioStandard>();
            _radioStd.Key = Names.RadioStandard;
            // Each member carries a display label and a SCPI token, and is enabled only by its own
            // standard's license flag.
            _radioStd.Members.Add(new EnumMemberInfo(DigitalDemodRadioStandard.Zigbee, "802.15.4", "ZIGBee", true, true)
            {
                Enabled = _zigBeeBaseStdLicensed,
                DisabledErrorMessage = _zigBeeIsNotLicensedMsg
            });
            _radioStd.Members.Add(new EnumMemberInfo(DigitalDemodRadioStandard.ZWave, "Z-Wave", "ZWAVe", true, true)
            {
                Enabled = _zWaveBaseStdLicensed,
                DisabledErrorMessage = _zWaveIsNotLicensedMsg
            });

            // Case trace: with only ZigBee licensed the default is Zigbee, with only Z-Wave
            // licensed it is ZWave, and with both licensed the second check overwrites the first,
            // leaving ZWave.
            if (_zigBeeBaseStdLicensed)
            {
                _radioStd.DefaultValue = DigitalDemodRadioStandard.Zigbee;
                _radioStd.Value = DigitalDemodRadioStandard.Zigbee;
            }

            if (_zWaveBaseStdLicensed)
            {
                _radioStd.DefaultValue = DigitalDemodRadioStandard.ZWave;
                _radioStd.Value = DigitalDemodRadioStandard.ZWave;
            }

            // The preset list holds three configurations per standard, each gated by that
            // standard's license flag.
            _presetTo = new EnumParameter<DigitalDemodMeasConfig>();
            _presetTo.Key = Names.DigitalDemodPresetTo;
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZigbeeConfig1, "ZigBee Config 1", "ZIGBEE2450", true, true)
            {
                Enabled = _zigBeeBaseStdLicensed,
                DisabledErrorMessage = _zigBeeIsNotLicensedMsg
            });
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZigbeeConfig2, "ZigBee Config 2", "ZIGBEE915", true, true)
            {
                Enabled = _zigBeeBaseStdLicensed,
                DisabledErrorMessage = _zigBeeIsNotLicensedMsg
            });
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZigbeeConfig3, "ZigBee Config 3", "ZIGBEE868", true, true)
            {
                Enabled = _zigBeeBaseStdLicensed,
                DisabledErrorMessage = _zigBeeIsNotLicensedMsg
            });
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZWaveConfig1, "Z-Wave Config 1", "ZWAVER1", true, true)
            {
                Enabled = _zWaveBaseStdLicensed,
                DisabledErrorMessage = _zWaveIsNotLicensedMsg
            });
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZWaveConfig2, "Z-Wave Config 2", "ZWAVER2", true, true)
            {
                Enabled = _zWaveBaseStdLicensed,
                DisabledErrorMessage = _zWaveIsNotLicensedMsg
            });
            _presetTo.Members.Add(new EnumMemberInfo(
                DigitalDemodMeasConfig.ZWaveConfig3, "Z-Wave Config 3", "ZWAVER3", true, true)
            {
                Enabled = _zWaveBaseStdLicensed,
                DisabledErrorMessage = _zWaveIsNotLicensedMsg
            });

            // The same override order applies here, so the licensed standard's Config1 becomes the
            // default, with Z-Wave winning when both are licensed.
            if (_zigBeeBaseStdLicensed)
            {
                _presetTo.DefaultValue = DigitalDemodMeasConfig.ZigbeeConfig1;
                _presetTo.Value = DigitalDemodMeasConfig.ZigbeeConfig1;
            }

            if (_zWaveBaseStdLicensed)
            {
                _presetTo.DefaultValue = DigitalDemodMeasConfig.ZWaveConfig1;
                _presetTo.Value = DigitalDemodMeasConfig.ZWaveConfig1;
            }

            _noiseFloorExtension = NoiseReducStateFactory.CreateNfeState(false);
        }

        private void ConnectScpi(bool allScpi)
        {
            // When allScpi is false, no SCPI commands are attached, but the parameters still
            // exist.
            if (allScpi)
            {
                SetScpiCommand(_radioStd, "[:SENSe]:RADio:STANdard");
                SetScpiCommand(_presetTo, "[:SENSe]:RADio:STANdard:PRESet");
                NoiseReducStateFactory.AddNfeScpi(_scpiExtender, _noiseFloorExtension, null);
            }
        }

        public void DisableDemodParameters()
        {
            // The value is set to Zigbee regardless of the license flags, and then the whole
            // parameter is disabled. The preset-to parameter is left unchanged.
            _radioStd.Value = DigitalDemodRadioStandard.Zigbee;
            _radioStd.Enabled = false;
        }
    }
}
