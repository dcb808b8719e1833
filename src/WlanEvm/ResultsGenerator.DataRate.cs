/*
 * Decodes the HT-SIG and L-SIG bit vectors into per-field results, derives the actual data rate
 * for each supported WLAN standard, and packs the measurement results into the SCPI index-1 array.
 * ComputeDataRate dispatches on m_radioStd to Get11nDataRate, GetAcDataRate, GetAxDataRate or a
 * fixed carrier count per 802.11af/ah/j mode, and most of these paths end in GetDataRate, which
 * turns a carrier count, MCS, guard interval and subcarrier spacing into Mbps or kbps. The methods
 * share state through the class's m_ fields: the L-SIG rate written by DecodeLSig is copied as the
 * actual rate in several duplicate modes, and the actual rate written by ComputeDataRate becomes
 * SCPI index 26. The value -999 marks any result that could not be decoded or does not apply.
 */
using BriroDor.Application.ResourceCatalog;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.GpsaTypes;
using BriroDor.InstConfInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Measurements.WLAN;
using BriroDor.Measurements.WLANMeasUtil;
using BriroDor.Platform;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Physics;
using System;
using System.Linq;

using static BriroDor.SAUI.PresentationMeasurementExecutor;

namespace BriroDor.Measurements.WlanEvm
{
    public partial class ResultsGenerator
    {
        /// <summary>
        /// For 802.11n 20 and 40 MHz only, splits the 48-bit HT-SIG into its fields: bit 7 selects
        /// the channel bandwidth, bits 8 to 23 give the length, and bits 24 to 47 hold the
        /// smoothing, not-sounding, reserved, aggregation, STBC, FEC, short GI, extension stream,
        /// CRC and tail fields. For any other standard nothing is written, so these fields keep
        /// whatever values they held before.
        /// </summary>
        private void DecodeHTSig()
        {
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11n_20
                  || m_radioStd.Value == WLANRadioStandard.Std_802_11n_40)
            {
                // A vector shorter than 48 bits cannot hold every field, so the else branch marks
                // each field -999 or Unknown instead of decoding.
                if (m_ofdm11nHtSigBitV.Value.Length >= 48)
                {
                    // Bit 7 is a single flag: 0 gives 20 MHz and any other value gives 40 MHz.
                    if (m_ofdm11nHtSigBitVCopy[7] == 0)
                    {
                        m_cbw.Value = CbwType.Cbw20MHz;
                    }
                    else
                    {
                        m_cbw.Value = CbwType.Cbw40MHz;
                    }

                    // length in octets
                    m_htDataLen.Value = Utilities.BinToDec(m_ofdm11nHtSigBitVCopy, 8, 23);

                    // Decoding from Bit  24 to Bit 47
                    m_smooth.Value = Utilities.GetYesOrNo(m_ofdm11nHtSigBitVCopy[24]);
                    m_notSounding.Value = Utilities.GetYesOrNo(m_ofdm11nHtSigBitVCopy[25]);
                    m_htSigReserved.Value = (int)m_ofdm11nHtSigBitVCopy[26];
                    m_aggregation.Value = Utilities.GetYesOrNo(m_ofdm11nHtSigBitVCopy[27]);
                    // STBC is a two-bit field, read as one number from bits 28 and 29.
                    m_stbc.Value = Utilities.BinToDec(m_ofdm11nHtSigBitVCopy, 28, 29);
                    // Bit 30 selects the FEC: 0 is BCC, anything else LDPC.
                    if (m_ofdm11nHtSigBitVCopy[30]== 0)
                    {
                        m_fecCoding.Value = FECCode.BCC;
                    }
                    else
                    {
                        m_fecCoding.Value = FECCode.LDPC;
                    }
                    m_shortGi.Value = Utilities.GetYesOrNo(m_ofdm11nHtSigBitVCopy[31]);
                    m_extStreamsNumber.Value = Utilities.BinToDec(m_ofdm11nHtSigBitVCopy, 32, 33);

                    // The eight CRC bits and six tail bits are only reported as numbers; they are
                    // not checked here.
                    m_crcResult.Value = Utilities.BinToDec(m_ofdm11nHtSigBitVCopy, 34, 41);
                    m_htSigTail.Value = Utilities.BinToDec(m_ofdm11nHtSigBitVCopy, 42, 47);
                }
                else
                {
                    // If global var m_ofdm11nHtSigBitV is unavailable or shorter than 48 bits.
                    m_mcsIndex.Value = -999;
                    // Together with the MCS reset above, this makes the MCS range checks in
                    // Get11nDataRate fail if it runs afterwards, so the 11n actual rate stays -999
                    // unless the L-SIG rate is copied instead.
                    m_cbw.Value = CbwType.Unknown;
                    m_htDataLen.Value = -999;
                    m_smooth.Value = YesNoDisplay.Unknown;
                    m_notSounding.Value = YesNoDisplay.Unknown;
                    m_htSigReserved.Value = -999;
                    m_aggregation.Value = YesNoDisplay.Unknown;
                    m_stbc.Value = -999;
                    m_fecCoding.Value = FECCode.Unknown;
                    m_shortGi.Value = YesNoDisplay.Unknown;
                    m_extStreamsNumber.Value = -999;
                    m_crcResult.Value = -999;
                    m_htSigTail.Value = -999;
                }
            }
        }

        /// <summary>
        /// For 11n, 11ac, 11af and 11ax signals, reads the 24-bit L-SIG: the bit vector goes to the
        /// bit-vector overload of ComputeDataRate for the legacy rate, bit 4 is the reserved bit,
        /// bits 5 to 16 the length, bit 17 parity and bits 18 to 23 the tail. The m_lDataRate set
        /// here is what ComputeDataRate, GetAcDataRate and Get11nDataRate copy as the actual rate
        /// in the legacy duplicate modes, so it must be current before they run.
        /// </summary>
        private void DecodeLSig()
        {
            if (Utilities.Is11n(m_radioStd)
                || Utilities.Is11ac(m_radioStd)
                || Utilities.Is11af(m_radioStd)
                || Utilities.Is11ax(m_radioStd))
            {
                // Shorter vectors cannot hold all fields; each L-SIG result becomes -999, and any
                // later copy of m_lDataRate as the actual rate carries that -999 along.
                if (m_ofdm11nLSigBitV.Value.Length >= 24)
                {
                    m_lDataRate.Value = ComputeDataRate(m_ofdm11nLSigBitVCopy);
                    m_lReserved.Value = (int)m_ofdm11nLSigBitVCopy[4];
                    m_lDataLen.Value = Utilities.BinToDec(m_ofdm11nLSigBitVCopy, 5, 16);
                    // Parity is reported as the raw bit; it is not checked against the other bits
                    // here.
                    m_lParity.Value = (int)m_ofdm11nLSigBitVCopy[17];
                    m_lSigTail.Value = Utilities.BinToDec(m_ofdm11nLSigBitVCopy, 18, 23);
                }
                else
                {
                    m_lDataRate.Value = -999d;
                    m_lReserved.Value = -999;
                    m_lDataLen.Value = -999;
                    m_lParity.Value = -999;
                    m_lSigTail.Value = -999;
                }
            }
        }

        /// <summary>
        /// Computes the rate as coded bits per OFDM symbol divided by the symbol duration in
        /// microseconds, which gives Mbps. Bits per symbol are dataCarrierNum times bits per
        /// subcarrier times the coding rate for the MCS. Example: 52 carriers, MCS 0 and a 4 us
        /// symbol give 52 × 1 × 1/2 / 4 = 6.5 Mbps. An MCS with no matching case leaves baud at
        /// -999. The result is rounded to one decimal, and in kbps mode it is scaled by 1000 before
        /// rounding.
        /// </summary>
        protected double GetDataRate(double dataCarrierNum, int mcs, double guardInterval, double subCarrierSpacing, bool kbps = false)
        {
            double baud = -999.0;
            // Symbol time is the inverse subcarrier spacing stretched by the guard-interval
            // fraction, converted from seconds to microseconds. For a spacing of 312500 Hz and a
            // guard interval of 0.25: 3.2 us × 1.25 = 4 us. A spacing of 0 makes the symbol time
            // infinite and any computed rate 0.
            double symTime = (1 / subCarrierSpacing) * (1 + guardInterval) * 1e6; //in unit us

            switch (mcs)
            {
                case 0: //Modulation type for MCS 0 is BPSK and coding rate is 1/2
                    baud = (dataCarrierNum * 1 * (1.0 / 2)) / symTime;
                    break;
                case 1: //Modulation type for MCS 1 is QPSK and coding rate is 1/2
                    baud = (dataCarrierNum * 2 * (1.0 / 2)) / symTime;
                    break;
                case 2: //Modulation type for MCS 2 is QPSK and coding rate is 3/4
                    baud = (dataCarrierNum * 2 * (3.0 / 4)) / symTime;
                    break;
                case 3: //Modulation type for MCS 3 is 16-QAM and coding rate is 1/2
                    baud = (dataCarrierNum * 4 * (1.0 / 2)) / symTime;
                    break;
                case 4: //Modulation type for MCS 4 is 16-QAM and coding rate is 3/4
                    baud = (dataCarrierNum * 4 * (3.0 / 4)) / symTime;
                    break;
                case 5: //Modulation type for MCS 5 is 64-QAM and coding rate is 2/3
                    baud = (dataCarrierNum * 6 * 2.0 / 3) / symTime;
                    break;
                case 6: //Modulation type for MCS 6 is 64-QAM and coding rate is 3/4
                    baud = (dataCarrierNum * 6 * (3.0 / 4)) / symTime;
                    break;
                case 7: //Modulation type for MCS 7 is 64-QAM and coding rate is 5/6
                    baud = (dataCarrierNum * 6 * 5.0 / 6) / symTime;
                    break;
                case 8: //Modulation type for MCS 8 is 256-QAM and coding rate is 3/4
                    baud = (dataCarrierNum * 8 * (3.0 / 4)) / symTime;
                    break;
                case 9: //Modulation type for MCS 9 is 256-QAM and coding rate is 5/6
                    baud = (dataCarrierNum * 8 * 5.0 / 6) / symTime;
                    break;
                case 10: //Modulation type for MCS 10 is 1024-QAM and coding rate is 3/4
                    // MCS 10 depends on the standard: 11ac and 11ax use 10 bits per carrier at
                    // rate 3/4, 11ah uses half the carriers with one bit each at rate 1/2 (24
                    // carriers give 12 × 0.5 = 6 bits per symbol), and any other standard leaves
                    // -999.
                    if (Utilities.Is11ac(m_radioStd)
                        || Utilities.Is11ax(m_radioStd))
                    {
                        baud = (dataCarrierNum * 10 * (3.0 / 4)) / symTime;
                    }
                    else if (Utilities.Is11ah(m_radioStd))
                    {
                        baud = (dataCarrierNum / 2 * 1 * (1.0 / 2)) / symTime;
                    }
                    break;
                // MCS 11 is computed only for 11ac and 11ax; every other standard keeps -999.
                case 11: //Modulation type for MCS 11 is 1024-QAM and coding rate is 5/6
                    if (Utilities.Is11ac(m_radioStd)
                        || Utilities.Is11ax(m_radioStd))
                    {
                        baud = (dataCarrierNum * 10 * 5.0 / 6) / symTime;
                    }
                    break;
            }

            // The sentinel check keeps -999 from being scaled to -999000 in kbps mode; in Mbps
            // mode, rounding -999 returns -999 unchanged.
            if (kbps && baud != -999.0)
            {
                return Math.Round(baud * 1e3 * 10.0) / 10.0;  // in Kbps
            }
            else
            {
                return Math.Round(baud * 10.0) / 10.0;  // in Mbps
            }
        }

        /// <summary>
        /// Sets m_acturalDataRate for the current standard. It starts from -999, so any branch that
        /// finds no usable MCS or mode leaves that value. Fixed data-carrier counts are chosen per
        /// channel width and mode; the 11j branch and the 11ah, 11ah_2, 11ah_4 and 11ah_8 branches
        /// ask GetDataRate for kbps, while the others get Mbps. It reads m_mcsIndex,
        /// m_acturalGuardInterval, m_subCarrierSpacing and m_lDataRate, so these must already hold
        /// the current burst's values.
        /// </summary>
        protected void ComputeDataRate()
        {
            m_acturalDataRate.Value = -999d;
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11n_20
                || m_radioStd.Value == WLANRadioStandard.Std_802_11n_40)
            {
                // For 11n
                Get11nDataRate();
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11af_40
                || m_radioStd.Value == WLANRadioStandard.Std_802_11ah_16
                || m_radioStd.Value == WLANRadioStandard.Std_802_11af_80)
            {
                // In the Std80211n40DL mode the legacy L-SIG rate is used directly; otherwise an
                // MCS below 12 is computed with 108 carriers in Mbps, and an MCS of 12 or more
                // leaves -999.
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if (m_mcsIndex.Value < 12)
                {
                    int dataCarrierNum = 108;
                    m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11j)
            {
                // 11j uses 24 data carriers, and its rate is reported in kbps.
                int dataCarrierNum = 24;
                m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value, true);
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ah)
            {
                int dataCarrierNum;
                // The S1G 1 MHz duplicate mode uses 24 data carriers; every other mode of this
                // 11ah standard uses 52.
                if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeS1G1MDup)
                {
                    dataCarrierNum = 24;
                }
                else
                {
                    dataCarrierNum = 52;
                }
                m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value, true);
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ah_2)
            {
                int dataCarrierNum;
                // The 11ah_2, 11ah_4 and 11ah_8 branches make the same choice: 24 carriers for S1G
                // 1 MHz duplicate, 52 for long or short duplicate, and otherwise a count that
                // grows with the width, which is 108, 234 and 468 in turn.
                if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeS1G1MDup)
                {
                    dataCarrierNum = 24;
                }
                else if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeLongDup
                    || m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeShortDup)
                {
                    dataCarrierNum = 52;
                }
                else
                {
                    dataCarrierNum = 108;
                }
                m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value, true);
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ah_4)
            {
                int dataCarrierNum;
                if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeS1G1MDup)
                {
                    dataCarrierNum = 24;
                }
                else if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeLongDup
                    || m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeShortDup)
                {
                    dataCarrierNum = 52;
                }
                else
                {
                    dataCarrierNum = 234;
                }
                m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value, true);
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ah_8)
            {
                int dataCarrierNum;
                if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeS1G1MDup)
                {
                    dataCarrierNum = 24;
                }
                else if (m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeLongDup
                    || m_ofdm11ahStd.Value == Ofdm11ahStd.StdModeShortDup)
                {
                    dataCarrierNum = 52;
                }
                else
                {
                    dataCarrierNum = 468;
                }
                m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value, true);
            }
            else if (Utilities.Is11ac(m_radioStd))
            {
                GetAcDataRate();
            }
            else if (Utilities.Is11ax(m_radioStd))
            {
                GetAxDataRate();
            }
            else
            {
                // when it's too difficult to get mcs and data carrier number, get it from the decoder.
                m_acturalDataRate.Value = m_macMeas.ModScalerReslutsTable[19];
            }
        }

        /// <summary>
        /// Treats m_ofdm11acUserInfoV as consecutive 20-element records, one per user, reading the
        /// MCS from element 3 and the RU size from element 6 of each record. Integer division drops
        /// any trailing partial record; for example, 40 elements give two users, with their MCS
        /// values at indices 3 and 23. Each user's rate uses the carrier count for its RU and the
        /// HE subcarrier spacing, and a negative MCS gives -999. The per-user list goes to
        /// m_axActualDataRate.
        /// </summary>
        protected virtual void GetAxDataRate()
        {
            int userNum = m_ofdm11acUserInfoV.Value.Length / 20;
            double[] dataRateList = new double[userNum];
            for (int userIndex = 0; userIndex < userNum; userIndex++)
            {
                int mcs = (int)m_ofdm11acUserInfoV.Value[userIndex * 20 + 3];
                WlanRuSize ruSize = (WlanRuSize)(int)m_ofdm11acUserInfoV.Value[userIndex * 20 + 6];
                int dataCarrierNum = Utilities.GetValidCarrierNumberForAx(ruSize);
                double dataRate;
                if (mcs >= 0)
                {
                    dataRate = GetDataRate(dataCarrierNum, mcs, m_acturalGuardInterval.Value, m_heSubCarrierSpacing.Value);
                }
                else
                {
                    dataRate = -999d;
                }
                dataRateList[userIndex] = dataRate;
            }
            m_axActualDataRate.Value = new SAListValue<double>(dataRateList);
            // The HE MU check comes before the single-user choice, so even a one-user HE MU result
            // reports -999; the userNum check keeps dataRateList[0] from being read when the list
            // is empty.
            if ((StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU || userNum == 0)
            {
                m_acturalDataRate.Value = -999d;
            }
            else
            {
                m_acturalDataRate.Value = dataRateList[0]; // For single user, just use user 1 data rate.
            }
        }

        /// <summary>
        /// Picks the data-carrier count from the 11ac channel width (52 for 20 MHz, 108 for 40, 234
        /// for 80 and 80+80, 468 for 160) and computes the rate in Mbps for an MCS below 12. For
        /// 40, 80 and 160 the width's legacy duplicate mode copies the L-SIG rate instead; 20 MHz
        /// has no such check. Any case not covered, such as an MCS of 12 or more, leaves the -999
        /// set by ComputeDataRate, and a negative MCS gets -999 from GetDataRate.
        /// </summary>
        protected virtual void GetAcDataRate()
        {
            int dataCarrierNum;
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11ac_20)
            {
                if (m_mcsIndex.Value < 12)
                {
                    dataCarrierNum = 52;
                    m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ac_40)
            {
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if (m_mcsIndex.Value < 12)
                {
                    dataCarrierNum = 108;
                    m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ac_80
                || m_radioStd.Value == WLANRadioStandard.Std_802_11ac_80Plus80)
            {
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac80DL)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if (m_mcsIndex.Value < 12)
                {
                    dataCarrierNum = 234;
                    m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11ac_160)
            {
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac160DL)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if (m_mcsIndex.Value < 12)
                {
                    dataCarrierNum = 468;
                    m_acturalDataRate.Value = GetDataRate(dataCarrierNum, m_mcsIndex.Value, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
        }

        /// <summary>
        /// Splits the HT MCS index with Math.DivRem: the quotient plus one multiplies the rate, and
        /// the remainder is passed to GetDataRate as the MCS. For MCS 13 with 52 carriers and a 4
        /// us symbol, the quotient is 1 and the remainder 5, so the result is 2 × (52 × 6 × 2/3 /
        /// 4) = 2 × 52 = 104 Mbps. Only indexes 0 to 31 take this path, and MCS 32 in 40 MHz has
        /// its own formula.
        /// </summary>
        protected virtual void Get11nDataRate()
        {
            int dataCarrierNum;
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11n_20)
            {
                // An m_ofdm11NStd whose underlying value is 0 takes the L-SIG rate.
                if ((int)m_ofdm11NStd.Value == 0)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if ((m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20MM
                    || m_ofdm11NStd.Value == Ofdm11nStd.Std80211n20GF) && m_mcsIndex.Value >= 0 && m_mcsIndex.Value < 32)
                {
                    dataCarrierNum = 52;
                    int spatialStream;
                    int tempMcs = (int)Math.DivRem(m_mcsIndex.Value, 8, out spatialStream);
                    m_acturalDataRate.Value = (tempMcs + 1) * GetDataRate(dataCarrierNum, spatialStream, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                }
            }
            else if (m_radioStd.Value == WLANRadioStandard.Std_802_11n_40)
            {
                if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL)
                {
                    m_acturalDataRate.Value = m_lDataRate.Value;
                }
                else if (m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40GF
                    || m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40MM)
                {
                    // An MCS outside 0 to 32 matches neither branch and leaves the -999 set by
                    // ComputeDataRate.
                    if (m_mcsIndex.Value >= 0 && m_mcsIndex.Value < 32)
                    {
                        dataCarrierNum = 108;
                        int spatialStream;
                        int tempMcs = (int)Math.DivRem(m_mcsIndex.Value, 8, out spatialStream);
                        m_acturalDataRate.Value = (tempMcs + 1) * GetDataRate(dataCarrierNum, spatialStream, m_acturalGuardInterval.Value, m_subCarrierSpacing.Value);
                    }
                    else if (m_mcsIndex.Value == 32)
                    {
                        // MCS 32 uses a fixed 24 bits per symbol over a 3.2 us base symbol plus
                        // the guard interval, without using m_subCarrierSpacing. A guard interval
                        // of 0.25 gives 24 / 4 = 6.0 Mbps, which is rounded to one decimal as in
                        // GetDataRate.
                        double dataRate = 24.0 / (3.2 + 3.2 * (m_acturalGuardInterval.Value));
                        m_acturalDataRate.Value = Math.Round(dataRate * 10.0) / 10.0;
                    }
                }
            }
        }

        /// <summary>
        /// Return the results in the array. 
        /// </summary>
        private double[] GetScpiIndex1Result(bool extendRes)
        {
            // Use 11g Table for 11b signals, for 11b signals, modulation format is 80.
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11b)
            {
                // 11b returns early from the 11b/g builder, so none of the resets below touch the
                // member fields for 11b signals.
                return CreateScpiIndex1ResultsFor11bg();
            }

            // Builds the 56-element result array in SCPI index order, where array element i is
            // SCPI index i + 1 as labelled through index 42. Before building it, the method
            // overwrites several member results with -999 when they do not apply to the current
            // standard or mode, so those fields also stay -999 after the call.
            double timingOffset = -999d;
            // Timing offset is reported only with the full WLAN license; without it the entry
            // stays -999. A measured offset is divided by 1e6 unless it is the -999 sentinel,
            // which must not be scaled.
            if (WLANMeasUtilities.CheckWLANLicense(WLANType.WLAN_FULL))
            {
                timingOffset = m_timeOffset.Value;

                if (timingOffset != -999d)
                {
                    timingOffset /= 1e6;
                }
                else
                {
                    timingOffset = -999d;
                }
            }

            // For 11a, 11g, 11j, 11p, the decoded modulation format is O-DSSS SC3. But scipi should return no scpi value for modulation format due to it isn't from A feature ref doc
            int modFormatScpi = 0;
            // A mode format of 999, or HE MU mode, reports -999; otherwise the mode format's
            // underlying value minus 2 is reported, so 5 gives 3.
            if ((int)m_ofdmActuralModeFormat.Value == 999
                || (StdModeEnum)m_Ofdm11acStdMode.Value == StdModeEnum.StdModeHE_MU)
            {
                modFormatScpi = -999;
            }
            else
            {
                modFormatScpi = (int)m_ofdmActuralModeFormat.Value - 2;
            }

            // iqTiming only for 11b signals
            if (m_radioStd.Value == WLANRadioStandard.Std_802_11g)
            {
                m_iqTimingSkewAvg.Value = -999d; //invalid now.
                m_iqTimingSkewMax.Value = -999d;
            }

            // Common phase error results are kept only for 11ac and 11ax.
            if (!Utilities.Is11ac(m_radioStd)
                && !Utilities.Is11ax(m_radioStd))
            {
                m_CPEAvg.Value = -999d;
                m_CPEMax.Value = -999d;
                m_CPEAvg_Deg.Value = -999d;
                m_CPEMax_Deg.Value = -999d;
            }

            // In band emission is only available for ax
            if ((StdModeEnum)m_Ofdm11acStdMode.Value != StdModeEnum.StdModeHE_TRIG_BASED)
            {
                m_MaxInBandEmissionAvg.Value = -999d;
                m_MaxInBandEmissionMax.Value = -999d;
                m_MaxInBandEmissionRuIdx.Value = -999;
                m_MaxInBandEmissionSymbolIdx.Value = -999;
            }

            int modFormat = -999;
            if (Utilities.Is11ax(m_radioStd))
            {
                StdModeEnum stdMode = (StdModeEnum)m_Ofdm11acStdMode.Value;
                // For 11ax, the standard mode's underlying value minus 4 is reported, so 6 gives
                // 2; values below 4 would be negative and become -999.
                modFormat = (int)stdMode - 4;
                if (modFormat < 0)
                {
                    modFormat = -999;
                }
            }
            else
            {
                modFormat = -999;
            }

            // Integer and enum-derived entries are widened to double in this array.
            double[] ret_array = new double[]
            {
                // ScpiIndex 1 to 4
                m_rmsEvmMax.Value,
                m_rmsEvmAvg.Value,
                m_peakEvmMax.Value,
                m_peakEvmAvg.Value,
                // ScpiIndex 5 to 8
                m_maxPeakEvmIndex.Value,
                m_peakEvmIndex,
                m_freqErrorMaxHz.Value,//rf carrier frequency error
                m_freqErrorAvgHz.Value,
                // ScpiIndex 9 to 12
                m_freqErrorMaxPpm.Value,
                m_freqErrorAvgPpm.Value,
                m_clockErrorMax.Value,
                m_clockErrorAvg.Value,
                // ScpiIndex 13 to 16
                m_iqOffsetMax.Value,
                m_iqOffsetAvg.Value,
                m_gainImbalanceMax.Value,
                m_gainImbalanceAvg.Value,
                // ScpiIndex 17 to 20
                m_quadrErrorMax.Value,
                m_quadrErrorAvg.Value,
                m_avgBurstPowerMax.Value,
                m_avgBurstPowerAvg.Value,
                // ScpiIndex 21 to 24
                m_peakBurstPowerMax.Value,
                m_peakBurstPowerAvg.Value,
                m_peakToAvgRatioMax.Value,
                m_peakToAvgRatioAvg.Value,

                // ScpiIndex 25
                // modulation format
                modFormatScpi,
                // ScpiIndex 26
                m_acturalDataRate.Value,
                //ScpiIndex 27 28 29 30
                //pilot tracking detail
                m_pilotEvmMax.Value,
                m_pilotEvmAvg.Value,
                m_dataEvmMax.Value,
                m_dataEvmAvg.Value,
                //ScpiIndex 31 32
                m_iqTimingSkewMax.Value,
                m_iqTimingSkewAvg.Value,

                //ScpiIndex 33 34 35 36
                //evm percent
                m_rmsEvmMaxByPercent.Value,
                m_rmsEvmAvgByPercent.Value,
                m_peakEvmMaxByPercent.Value,
                m_peakEvmAvgByPercent.Value,

                //ScpiIndex 37 38 39 40
                //pilot/data evm percent

                m_pilotEvmMaxByPercent.Value,
                m_pilotEvmAvgByPercent.Value,
                m_dataEvmMaxByPercent.Value,
                m_dataEvmAvgByPercent.Value,

                //ScpiIndex 41 42
                -999d,
                -999d,

                //ScpiIndex 43 44
                // BurstNumber = -999 for use old scpi-index
                m_burstNumber,

                // NumPsduBytes
                m_numPsduBytes.Value,

                //ScpiIndex 45
                // NumSymbols
                m_numSymbols.Value,

                //ScpiIndex 46
                // timingOffset
                timingOffset,

                // ScpiIndex 47 48 49 50
                m_CPEMax.Value,
                m_CPEAvg.Value,
                m_MaxInBandEmissionMax.Value,
                m_MaxInBandEmissionAvg.Value,

                // ScpiIndex 51 52 53
                m_MaxInBandEmissionSymbolIdx.Value,
                m_MaxInBandEmissionRuIdx.Value,
                modFormat,

                // ScpiIndex 54 55 56
                m_CPEMax_Deg.Value,
                m_CPEAvg_Deg.Value,
                m_PEDuration.Value
            };

            if (extendRes)
            {
                // With extendRes, the two placeholder slots at array positions 40 and 41 (SCPI
                // indexes 41 and 42) carry the MCS index and the underlying value of m_ofdm11NStd
                // instead of -999.
                ret_array[40] = m_mcsIndex.Value;
                ret_array[41] = (int)m_ofdm11NStd.Value;
            }

            return ret_array;  //End the results
        }
    }
}
