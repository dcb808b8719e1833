/*
 * Derives the total subcarrier count from the WLAN radio standard and, for some standards, the 11n
 * or 11ah subcarrier sub-standard. GetHighestIndex picks the highest subcarrier index, and Adjust
 * stores 2 × index + 1, covering the negative indices, the positive ones and zero. Only Adjust is
 * overridden, so the count is not written in FirstChange. The four parameters are read once in the
 * constructor, and the radio standard node and both sub-standard nodes are the superiors.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;

using Keysight.SA.Data;
using NameStrings = BriroDor.Measurements.WlanEvm.NameStrings;

namespace BriroDor.Measurements.WlanEvm

{
    public class TotalSubCarrierNumDepInfo : DataObjDepInfo
    {
        public TotalSubCarrierNumDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum), 
            data, m_superiors)
        {
            m_totalSubCarrierNum = _data.SafeGet<IIntParameter>(NameStrings.TotalSubCarrierNum);
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
			m_ofdmStdOut = _data.SafeGet<IEnumParameter>(NameStrings.SubCarrierStd11n);
            m_ofdm11ahStdOut = _data.SafeGet<IEnumParameter>(NameStrings.SubCarrierStd11ah);
        }
        private readonly IEnumParameter m_radioStd;
        private readonly IIntParameter  m_totalSubCarrierNum;
        private readonly IEnumParameter m_ofdmStdOut;
        private readonly IEnumParameter m_ofdm11ahStdOut;
        
        #region IDataState Imp
        public override void Adjust()
        {
            base.Adjust();
            int maxSubCarrierIndex = GetHighestIndex();
            // For example, an index of 58 gives 117.
            m_totalSubCarrierNum.Value = 2 * maxSubCarrierIndex + 1;
        }

        /// <summary>
        /// Branches are tested in order and the first match sets the index; the 20 MHz 11n/11ac
        /// branch and the 2, 4, 8 and 16 MHz 11ah branches further split on the chosen
        /// sub-standard.
        /// </summary>
        private int GetHighestIndex()
        {
            // Starting at 0 means a standard that matches no branch yields a total of 1.
            int maxSubCarrierIndex = 0;
            if (Utilities.Is11ag_OFDM(m_radioStd))
            {
                maxSubCarrierIndex = 26;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211n_OFDM || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_OFDM)
            {
                // For 11n and 11ac at 20 MHz the result depends on the 11n sub-standard: SubcarStd80211n20L
                // gives 26 and anything else gives 28.
                if ((SubCarStd11n)m_ofdmStdOut.Value == SubCarStd11n.SubcarStd80211n20L)
                    maxSubCarrierIndex = 26;
                else
                    maxSubCarrierIndex = 28;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211n_40MHz_OFDM ||
                     (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_40MHz_OFDM)
            {
                maxSubCarrierIndex = 58;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_80MHz_OFDM ||
                     (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_160MHz_OFDM)
            {
                maxSubCarrierIndex = 122;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ac_8080MHz_OFDM)
            {
                maxSubCarrierIndex = 250;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_1MHz_OFDM)
            {
                maxSubCarrierIndex = 13;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_2MHz_OFDM)
            {
                // Only the SubcarStd2M_D1M sub-standard reaches 29; any other 11ah sub-standard
                // gives 28.
                if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd2M_D1M)
                    maxSubCarrierIndex = 29;
                else
                    maxSubCarrierIndex = 28;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_4MHz_OFDM)
            {
                // The 4, 8 and 16 MHz 11ah cases follow one pattern: the D1M sub-standard gives
                // the largest index, D2M one less, and anything else a smaller fallback, e.g. 61,
                // 60 and 58 at 4 MHz.
                if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd4M_D1M)
                    maxSubCarrierIndex = 61;
                else if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd4M_D2M)
                    maxSubCarrierIndex = 60;
                else
                    maxSubCarrierIndex = 58;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_8MHz_OFDM)
            {
                if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd8M_D1M)
                    maxSubCarrierIndex = 125;
                else if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd8M_D2M)
                    maxSubCarrierIndex = 124;
                else
                    maxSubCarrierIndex = 122;

            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_16MHz_OFDM)
            {
                if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd16M_D1M)
                    maxSubCarrierIndex = 253;
                else if ((SubCarStd11ah)m_ofdm11ahStdOut.Value == SubCarStd11ah.SubcarStd16M_D2M)
                    maxSubCarrierIndex = 252;
                else
                    maxSubCarrierIndex = 250;

            }
            else if (Utilities.Is11af(m_radioStd))
            {
                // Reached only after the 11ah cases, so a standard matched earlier never gets
                // here; it gives 58, the same as 11n and 11ac at 40 MHz.
                maxSubCarrierIndex = 58;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ad_SC)
            {
                maxSubCarrierIndex = 122;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ad_OFDM)
            {
                maxSubCarrierIndex = 244;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_2160MHz || (WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ay_SC_4320MHz)
            {
                // Both 11ay single-carrier widths share 500, which gives a total of 1001.
                maxSubCarrierIndex = 500;
            }
            else if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.E_80211ah_2MHz_D1_OFDM)
            {
                // The largest index here, 1012, gives a total of 2025.
                maxSubCarrierIndex = 1012;
            }
            return maxSubCarrierIndex;
        }
        #endregion

        /// <summary>
        /// The sub-standard nodes appear alongside the radio standard because GetHighestIndex also
        /// reads their values.
        /// </summary>
        private static Type[] m_superiors = 
            { typeof(WlanModeSetupRadioStdDepInfo),
              typeof(OFDMStdOutDepInfo),
              typeof(OFDM11ahStdOutDepInfo)
        };
        
    }
}
