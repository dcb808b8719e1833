/*
 * Derives the FFT length from the WLAN radio standard, with WlanModeSetupRadioStdDepInfo as its
 * only superior. Adjust walks a chain of standard checks and writes a fixed power of two into the
 * FFT length parameter, while FirstChange does nothing. The standard and length parameters are
 * looked up once in the constructor.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class FFTLengthDepInfo : DataObjDepInfo
    {
        public FFTLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.FFTLength), data, m_superiors)
        {
            m_fftLength = _data.SafeGet<IIntParameter>(NameStrings.FFTLength);
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        private IIntParameter m_fftLength;
        private IEnumParameter m_radioStd;
        #region IDataState Imp
        public override void FirstChange()
        {
        }
        public override void Adjust()
        {
            // Standards for which Utilities.Is11af returns true share the 128-point group with 11n
            // and 11ac at 40 MHz, 11ah at 4 MHz and 11ad OFDM.
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211n_40MHz_OFDM ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_40MHz_OFDM ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_4MHz_OFDM ||
				(WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ad_OFDM ||
                Utilities.Is11af(m_radioStd)
                )
            {
                m_fftLength.Value = 128;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_80MHz_OFDM ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_160MHz_OFDM ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_2160MHz ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_4320MHz ||
                (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_8MHz_OFDM
                )
            {
                // 256 points cover 11ac at 80 and 160 MHz, both 11ay single-carrier widths and
                // 11ah at 8 MHz.
                m_fftLength.Value = 256;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_8080MHz_OFDM ||
                (WLANRadioStandard)m_radioStd.Value == 
				WLANRadioStandard.E_80211ah_16MHz_OFDM ||
				(WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_2MHz_D1_OFDM
				)
            {
                // 512 points cover 11ac 80+80 MHz, 11ah at 16 MHz and the 11ah 2 MHz D1 variant.
                m_fftLength.Value = 512;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_1MHz_OFDM)
            {
                // 11ah at 1 MHz is the only case below the 64-point default.
                m_fftLength.Value = 32;
            }
            else
            {
                // Any standard not matched above, such as 20 MHz 11n, gets 64.
                m_fftLength.Value = 64;
            }
        }

        #endregion
        private static Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo) };
    }
}
