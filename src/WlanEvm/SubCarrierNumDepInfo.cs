/*
 * Bounds the selected subcarrier number to the range allowed by the current WLAN radio standard
 * and moves it off the excluded band around zero. UpdateSubCarrier maps the standard to a
 * symmetric limit and a DC half-width, and SetCarrierNumValues applies them to the subcarrier
 * parameter. FirstChange and Adjust both run the base step first and then the same update, so
 * either path gives the same result. The two parameters are read once in the constructor, and the
 * radio standard node is the only superior.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm
{
    public class SubCarrierNumDepInfo : DataObjDepInfo
    {
        public SubCarrierNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.SubCarrierNum),data, m_superiors)
        {
            m_subCarrierNum = _data.SafeGet<IIntParameter>(NameStrings.SubCarrierNum);
			m_radioStd      = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }
        private readonly IIntParameter m_subCarrierNum;
        private readonly IEnumParameter m_radioStd;

        #region IDataState Imp
        public override void FirstChange()
        {
            base.FirstChange();
            UpdateSubCarrier();
        }
        public override void Adjust()
        {
            base.Adjust();
            UpdateSubCarrier();
        }
        #endregion 
        
        /// <summary>
        /// max and min become the parameter's limits; dcMax is the half-width of the band of values
        /// pushed outward, with 0 meaning only the value 0 itself is excluded.
        /// </summary>
        private void SetCarrierNumValues(int max, int min, int dcMax)
        {
            m_subCarrierNum.MaxValue = max;
            m_subCarrierNum.MinValue = min;
            if (dcMax == 0)
            {
                // With no DC band, 0 becomes 1 and every other value stays.
                if (m_subCarrierNum.Value == 0)
                    m_subCarrierNum.Value = 1;
            }
            else
            {
                // Values strictly between -dcMax and dcMax move to the edge on their side, with
                // zero counting as positive: with dcMax 2, 0 and 1 become 2 and -1 becomes -2,
                // while 2 and -3 are unchanged.
                if ((m_subCarrierNum.Value < dcMax) &&(m_subCarrierNum.Value > -dcMax))
                {
                    if (m_subCarrierNum.Value >= 0)
                        m_subCarrierNum.Value = dcMax;
                    else 
                        m_subCarrierNum.Value = -dcMax;
                }
            }
        }
        private void UpdateSubCarrier()
        {
            // Checks run top to bottom and the first match wins; a standard that matches none
            // leaves both the limits and the value as they were.
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                SetCarrierNumValues(26, -26, 0);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211n_OFDM || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_OFDM)
            {
                SetCarrierNumValues(28, -28, 0);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211n_40MHz_OFDM || 
                    (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_40MHz_OFDM || Utilities.Is11af( m_radioStd))
            {
                SetCarrierNumValues(58, -58, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_80MHz_OFDM || 
                 (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_160MHz_OFDM 
                )
            {
                SetCarrierNumValues(122, -122, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_8080MHz_OFDM)
            {
                // The widest DC exclusion, 6, is used only for 11ac 80+80 MHz and 11ah 16 MHz.
                SetCarrierNumValues(250, -250, 6);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_1MHz_OFDM)
            {
                SetCarrierNumValues(13, -13, 0);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_2MHz_OFDM)
            {
                SetCarrierNumValues(29, -29, 0);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_4MHz_OFDM)
            {
                SetCarrierNumValues(61, -61, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_8MHz_OFDM)
            {
                SetCarrierNumValues(125, -125, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_16MHz_OFDM)
            {
                SetCarrierNumValues(253, -253, 6);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ad_SC)
            {
                SetCarrierNumValues(122, -122, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ad_OFDM)
            {
                SetCarrierNumValues(242, -242, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_2160MHz || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_4320MHz)
            {
                SetCarrierNumValues(500, -500, 2);
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_2MHz_D1_OFDM)
            {
                // For example, the 11ah 2 MHz D1 variant allows -1012 to 1012, and -1, 0 and 1 are
                // pushed out to -2 or 2.
                SetCarrierNumValues(1012, -1012, 2);
            }
        }

        private static Type[] m_superiors = { typeof(WlanModeSetupRadioStdDepInfo) };
    }
}
