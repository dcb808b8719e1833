/*
 * Keeps the CCDF information bandwidth in step with the WLAN radio standard. The dependency info
 * watches the WLANRadioStd parameter and lists WlanModeSetupRadioStdDepInfo as its superior. On
 * each Adjust, after the base adjustment, it maps the current standard to a default information
 * bandwidth and copies that default into the value. Any value set before the adjustment is
 * therefore replaced.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;
using WaveView =BriroDor.Vsa.WaveView;
using UiControl =BriroDor.Vsa.UiControl;
using FormatStrings = BriroDor.Vsa.FormatStrings;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.Ccdf;
using Keysight.SA.Hooks;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Graph.DrawEngine;


namespace BriroDor.Measurements.Ccdf
{
    public class WLAN_Ccdf_InfoBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Static and shared by all instances, then passed to the base constructor together with
        /// the radio-standard parameter.
        /// </summary>
        private static Type[] _superiors = new Type[] { typeof(WlanModeSetupRadioStdDepInfo) };

        private IFrequencyParameter _infoBW;
        private IEnumParameter _radioStd;

        public WLAN_Ccdf_InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("WLANRadioStd"), data, _superiors )
        {
            _infoBW = data.SafeGet<IFrequencyParameter>(NameStrings.InformationBw);
            _radioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        //adjust the information bandwidth according to the radio standard
        public override void Adjust()
        {
            // Base adjustment runs before the bandwidth is recomputed.
            base.Adjust();
            AdjustInfoBw();
        }

        private void AdjustInfoBw()
        {
            // Each branch sets only the default. The value is copied from it once at the end. For
            // example, 802.11ac 80 MHz gives 16 * 1000.0 * 1000.0 = 16 MHz.
            if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11n_20MHz_20MHz_1S)
            {
                _infoBW.DefaultValue = 3 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11n_20MHz_20MHz_2S)
            {
                _infoBW.DefaultValue = 3 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ap_20MHz_20MHz)
            {
                _infoBW.DefaultValue = 4 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ac_40MHz_40MHz)
            {
                _infoBW.DefaultValue = 8 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ac_80MHz_80MHz)
            {
                _infoBW.DefaultValue = 16 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3          ||
                     (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3DMG      ||
                     (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3EDMG)
            {
                _infoBW.DefaultValue = 40 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3Nc2_4 ||
                     (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3Nc2_4EDMG)
            {
                _infoBW.DefaultValue = 80 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3nc8 ||
                     (WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11ad_3nc8EDMG)
            {
                _infoBW.DefaultValue = 160 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11aj_5)
            {
                _infoBW.DefaultValue = 10 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11aj_6)
            {
                _infoBW.DefaultValue = 5 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11aj_7)
            {
                _infoBW.DefaultValue = 6 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11aj_8)
            {
                _infoBW.DefaultValue = 7 * 1000.0 * 1000.0;
            }
            else if ((WLANRadioStandard)_radioStd.Value == WLANRadioStandard.WLAN_Mode_802_11aj_9)
            {
                _infoBW.DefaultValue = 8 * 1000.0 * 1000.0;
            }
            else
            {
                // Any standard not named above, including other 802.11n and 802.11ac widths, falls
                // back to 25 MHz.
                _infoBW.DefaultValue = 25 * 1000.0 * 1000.0;
            }

            // Overwrites the value with the new default, so a user-set information bandwidth is
            // lost each time Adjust runs.
            _infoBW.Value = _infoBW.DefaultValue;
        }
    }
}
