/*
 * Supplies SEM measurement code with parameter tables, one per radio standard and variant. Each
 * table is the Table Hashtable of a RadioStdDependentParams kept in a private static field that
 * starts out null. Every getter checks only its own field, calls an initializer when the field is
 * null, and then reads .Table from that same field. As a result, tables are built on first demand
 * rather than all at once. Many getters share one group initializer: for example, all twelve
 * DVB-T/H getters call InitializeStandardDigitalVideo, so the first read of any member of a group
 * runs that group's setup. FDD LTE is the only case chosen by an argument: a Dictionary keyed by
 * LteStandards is built on first lookup and then indexed.
 */
using System.Collections;
using System.Collections.Generic;

using BriroDor.Types;
using BriroDor.Dsp;
using MeasCore;

namespace BriroDor.Measurements.Sem
{
    /// <summary>
    /// Caches radio standard dependent parameters used on the SEM measurement, and returns them in the form of Hashtables.
    /// Radio standards not supporting the SEM measurement will use the generic parameters defined in this file.
    /// </summary>
    public static partial class RadioStandardOnSem
    {
        /// <summary>
        /// Each field caches one parameter set and stays null until an initializer assigns it. The
        /// getters use null as their only test for whether setup is still needed. A field that an
        /// initializer leaves null therefore causes that initializer to be called again on every
        /// read, and then the Table dereference fails.
        /// </summary>
        private static RadioStdDependentParams m_noneParams;
        /// <summary>
        /// Each of these five fields is guarded by its own initializer call:
        /// InitializeStandardNone, InitializeStandardWcdma, InitializeStandardTdsCdma,
        /// InitializeStandardCdma2k and InitializeStandardCdma1xEvdo. This differs from the grouped
        /// standards below, where one initializer serves several fields.
        /// </summary>
        private static RadioStdDependentParams m_wcdmaParams;
        private static RadioStdDependentParams m_tdscdmaParams;
        private static RadioStdDependentParams m_cdma2kParams;
        private static RadioStdDependentParams m_cdma1xEVDOParams;

        // DVB-T/H
        private static RadioStdDependentParams m_dvbthBigPwrCriticalBw8MhzParams;
        /// <summary>
        /// The eight Big/Small power, Critical/NonCritical and 8/7 MHz fields form a
        /// two-by-two-by-two grid. Every getter in the grid calls the same
        /// InitializeStandardDigitalVideo.
        /// </summary>
        private static RadioStdDependentParams m_dvbthSmallPwrCriticalBw8MhzParams;
        private static RadioStdDependentParams m_dvbthBigPwrCriticalBw7MhzParams;
        private static RadioStdDependentParams m_dvbthSmallPwrCriticalBw7MhzParams;
        private static RadioStdDependentParams m_dvbthBigPwrNonCriticalBw8MhzParams;
        private static RadioStdDependentParams m_dvbthSmallPwrNonCriticalBw8MhzParams;
        private static RadioStdDependentParams m_dvbthBigPwrNonCriticalBw7MhzParams;
        private static RadioStdDependentParams m_dvbthSmallPwrNonCriticalBw7MhzParams;
        /// <summary>
        /// These four DVB-T/H fields are split by bandwidth only, with no power or criticality
        /// variants. Their getters still call the same InitializeStandardDigitalVideo as the grid
        /// above, so any of the twelve can trigger setup for the group.
        /// </summary>
        private static RadioStdDependentParams m_dvbthBw5MHzParams;
        private static RadioStdDependentParams m_dvbthBw6MHzParams;
        private static RadioStdDependentParams m_dvbthBw1_7MHzParams;
        private static RadioStdDependentParams m_dvbthBw10MHzParams;

        // DTMB
        private static RadioStdDependentParams m_dtmbBw8MHzParams;
        /// <summary>
        /// Both DTMB fields, 8 MHz and 6 MHz, are guarded by InitializeStandardDTMB. Reading either
        /// one first triggers it.
        /// </summary>
        private static RadioStdDependentParams m_dtmbBw6MHzParams;

        // ISDB-T
        private static RadioStdDependentParams m_isdbtBw6MHz_JEITA_LowPwr_Params;
        /// <summary>
        /// All eighteen ISDB-T fields are guarded by the single InitializeStandardISDBT call. They
        /// cover the 6 MHz JEITA, fixed-dB and ABNT sets, the sb one-segment and three-segment
        /// variants with and without power levels, and the one mm entry. Adding a field to this
        /// group means the new getter must call the same initializer, and that initializer must
        /// assign the new field.
        /// </summary>
        private static RadioStdDependentParams m_isdbtBw6MHz_JEITA_MidPwr_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_JEITA_HighPwr_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_30dB_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_40dB_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_50dB_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_ABNT_NonCritical_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_ABNT_SubCritical_Params;
        private static RadioStdDependentParams m_isdbtBw6MHz_ABNT_Critical_Params;
        private static RadioStdDependentParams m_isdbtsb_1Segment_Params;
        private static RadioStdDependentParams m_isdbtsb_3Segment_Params;
        private static RadioStdDependentParams m_isdbtsb_1Segment_LowPwr_Params;
        private static RadioStdDependentParams m_isdbtsb_1Segment_MidPwr_Params;
        private static RadioStdDependentParams m_isdbtsb_1Segment_HighPwr_Params;
        private static RadioStdDependentParams m_isdbtsb_3Segment_LowPwr_Params;
        private static RadioStdDependentParams m_isdbtsb_3Segment_MidPwr_Params;
        private static RadioStdDependentParams m_isdbtsb_3Segment_HighPwr_Params;
        private static RadioStdDependentParams m_isdbtmm_LowPwr_Params;

        // CMMB
        private static RadioStdDependentParams m_cmmbBw8MHzParams;

        // Digital CATV
        private static RadioStdDependentParams m_digitalCATVParams;
        /// <summary>
        /// The four J83 variants sit beside the generic m_digitalCATVParams. All five CATV getters
        /// call InitializeStandardCATV.
        /// </summary>
        private static RadioStdDependentParams m_digitalCATVParams_J83A;
        private static RadioStdDependentParams m_digitalCATVParams_J83B_64QAM;
        private static RadioStdDependentParams m_digitalCATVParams_J83B_256QAM;
        private static RadioStdDependentParams m_digitalCATVParams_J83C;

        // WiMAX OFDMA
        private static RadioStdDependentParams m_wimaxOfdmaBw1_25MHzParams;
        /// <summary>
        /// There is one WiMAX OFDMA field per channel bandwidth, from 1.25 MHz up to 28 MHz, twelve
        /// in all. Each is read by a getter that calls InitializeStandardWimaxOfdma.
        /// </summary>
        private static RadioStdDependentParams m_wimaxOfdmaBw3_5MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw4_375MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw5MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw7MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw8_75MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw10MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw14MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw15MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw17_5MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw20MHzParams;
        private static RadioStdDependentParams m_wimaxOfdmaBw28MHzParams;

        // TDD LTE

        private static RadioStdDependentParams m_tddLte_DL_Bw_5MHzParams;

        // WLAN
        private static RadioStdDependentParams m_wlan80211aParams;
        /// <summary>
        /// All twenty-eight WLAN fields, from 802.11a through the ah and af bandwidth variants, are
        /// guarded by the single InitializeStandardWlan call.
        /// </summary>
        private static RadioStdDependentParams m_wlan80211p10MParams;
        private static RadioStdDependentParams m_wlanETSI10MParams;
        private static RadioStdDependentParams m_wlan80211p5MParams;
        private static RadioStdDependentParams m_wlan80211p20MParams;
        private static RadioStdDependentParams m_wlanOfdm10MParams;
        private static RadioStdDependentParams m_wlanOfdm5MParams;
        private static RadioStdDependentParams m_wlan80211bParams;
        private static RadioStdDependentParams m_wlan80211n20MParams;
        private static RadioStdDependentParams m_wlan80211n40MParams;
        private static RadioStdDependentParams m_wlan80211ac20MParams;
        private static RadioStdDependentParams m_wlan80211ac40MParams;
        private static RadioStdDependentParams m_wlan80211ac80MParams;
        private static RadioStdDependentParams m_wlan80211ac160MParams;
        private static RadioStdDependentParams m_wlan80211ac80MPlus80MParams;
        private static RadioStdDependentParams m_wlan80211ax20MParams;
        private static RadioStdDependentParams m_wlan80211ax40MParams;
        private static RadioStdDependentParams m_wlan80211ax80MParams;
        private static RadioStdDependentParams m_wlan80211ax160MParams;
        private static RadioStdDependentParams m_wlan80211ax80MPlus80MParams;
        private static RadioStdDependentParams m_wlan80211ah1MParams;
        private static RadioStdDependentParams m_wlan80211ah2MParams;
        private static RadioStdDependentParams m_wlan80211ah4MParams;
        private static RadioStdDependentParams m_wlan80211ah8MParams;
        private static RadioStdDependentParams m_wlan80211ah16MParams;
        private static RadioStdDependentParams m_wlan80211af6MParams;
        private static RadioStdDependentParams m_wlan80211af7MParams;
        private static RadioStdDependentParams m_wlan80211af8MParams;

        //MSR
        private static RadioStdDependentParams m_msrParams;

        //ZigBee
        private static RadioStdDependentParams m_zigBeeProfile1Params;
        private static RadioStdDependentParams m_zigBeeProfile2Params;
        private static RadioStdDependentParams m_zigBeeProfile3Params;

        // VMA
        private static RadioStdDependentParams m_vmaNoneParams;

        /// <summary>
        /// Return the hashtable that is common to radio standards not supporting the Sem application.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableNone
        {
            // This is the fallback table for standards with no SEM table of their own. Its null
            // check and initializer are independent of every other field, so reading it never
            // waits on any grouped setup.
            get
            {
                if (m_noneParams == null)
                    InitializeStandardNone();

                // This line is reached only after the null check has run, so m_noneParams must be
                // non-null here. If InitializeStandardNone did not assign it, this dereference
                // throws NullReferenceException.
                return m_noneParams.Table;
            }
        }

        /// <summary>
        /// Return the hashtable for Wcdma radio standard.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableWcdma
        {
            get
            {
                // The first read finds m_wcdmaParams null and runs InitializeStandardWcdma. Later
                // reads find the field assigned and go straight to the Table read without calling
                // the initializer again.
                if (m_wcdmaParams == null)
                    InitializeStandardWcdma();

                return m_wcdmaParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Td-SCdma radio standard.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableTdscdma
        {
            get
            {
                // The same pattern applies with InitializeStandardTdsCdma. Note that the
                // initializer name uses TdsCdma while the field uses tdscdma.
                if (m_tdscdmaParams == null)
                    InitializeStandardTdsCdma();

                return m_tdscdmaParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Cdma2k radio standard.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableCdma2k
        {
            get
            {
                // The same pattern applies with InitializeStandardCdma2k. The field it must set is
                // m_cdma2kParams.
                if (m_cdma2kParams == null)
                    InitializeStandardCdma2k();

                return m_cdma2kParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Cdma1xEVDO radio standard.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableCdma1xEVDO
        {
            get
            {
                // The initializer here is InitializeStandardCdma1xEvdo, with a lower-case "vdo",
                // while the field it must set is m_cdma1xEVDOParams.
                if (m_cdma1xEVDOParams == null)
                    InitializeStandardCdma1xEvdo();

                return m_cdma1xEVDOParams.Table;
            }
        }

        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Critical setting and 8MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBigPwrCriticalBw8MHz
        {
            get
            {
                // All twelve DVB-T/H getters run this same initializer. For example, if
                // RadioStdHashtableDvbthBw5MHz is read first, InitializeStandardDigitalVideo runs
                // from there. A later read of this property then finds
                // m_dvbthBigPwrCriticalBw8MhzParams already set, provided that call assigned it,
                // and skips straight to its Table.
                if (m_dvbthBigPwrCriticalBw8MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBigPwrCriticalBw8MhzParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Critical setting and 8MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthSmallPwrCriticalBw8MHz
        {
            get
            {
                // The small-power twin of the property above checks its own field rather than the
                // big-power one. Either may be the first to trigger
                // InitializeStandardDigitalVideo.
                if (m_dvbthSmallPwrCriticalBw8MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthSmallPwrCriticalBw8MhzParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Critical setting and 7MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBigPwrCriticalBw7MHz
        {
            get
            {
                // This is the 7 MHz critical case with big power. It is guarded by the same group
                // initializer as the 8 MHz fields.
                if (m_dvbthBigPwrCriticalBw7MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBigPwrCriticalBw7MhzParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Critical setting and 7MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthSmallPwrCriticalBw7MHz
        {
            get
            {
                if (m_dvbthSmallPwrCriticalBw7MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthSmallPwrCriticalBw7MhzParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Non-Critical setting and 8MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBigPwrNonCriticalBw8MHz
        {
            get
            {
                if (m_dvbthBigPwrNonCriticalBw8MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBigPwrNonCriticalBw8MhzParams.Table;
            }
        }
        /// <summary>
        /// This is the small-power partner of the Non-Critical 8 MHz property above. It follows the
        /// same lazy pattern, checking m_dvbthSmallPwrNonCriticalBw8MhzParams before reading its
        /// Table.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthSmallPwrNonCriticalBw8MHz
        {
            get
            {
                if (m_dvbthSmallPwrNonCriticalBw8MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthSmallPwrNonCriticalBw8MhzParams.Table;
            }
        }
        /// <summary>
        /// Return the hashtable for Dvb-Th radio standard with Non-Critical setting and 7MHz bandwidth.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBigPwrNonCriticalBw7MHz
        {
            get
            {
                if (m_dvbthBigPwrNonCriticalBw7MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBigPwrNonCriticalBw7MhzParams.Table;
            }
        }
        /// <summary>
        /// This is the small-power Non-Critical 7 MHz case. It completes the eight-field grid, all
        /// of whose getters call InitializeStandardDigitalVideo.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthSmallPwrNonCriticalBw7MHz
        {
            get
            {
                if (m_dvbthSmallPwrNonCriticalBw7MhzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthSmallPwrNonCriticalBw7MhzParams.Table;
            }
        }

        /// <summary>
        /// This is the first of the four bandwidth-only DVB-T/H properties. It has no power or
        /// criticality variant, yet it triggers the same group initializer as the grid.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBw5MHz
        {
            get
            {
                if (m_dvbthBw5MHzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBw5MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableDvbthBw6MHz
        {
            get
            {
                if (m_dvbthBw6MHzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBw6MHzParams.Table;
            }
        }

        /// <summary>
        /// This covers the 1.7 MHz bandwidth. The underscore in the name separates the digits of
        /// the bandwidth value.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableDvbthBw1_7MHz
        {
            get
            {
                if (m_dvbthBw1_7MHzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBw1_7MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableDvbthBw10MHz
        {
            get
            {
                if (m_dvbthBw10MHzParams == null)
                    InitializeStandardDigitalVideo();

                return m_dvbthBw10MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableDTMBBw8MHz
        {
            get
            {
                // This getter shares InitializeStandardDTMB with RadioStdHashtableDTMBBw6MHz.
                // Whichever of the two is read first triggers the call, and the other then checks
                // only its own field.
                if (m_dtmbBw8MHzParams == null)
                    InitializeStandardDTMB();

                return m_dtmbBw8MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableDTMBBw6MHz
        {
            get
            {
                if (m_dtmbBw6MHzParams == null)
                    InitializeStandardDTMB();

                return m_dtmbBw6MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_JEITA_LowPwr
        {
            get
            {
                // Each of the eighteen ISDB-T getters calls InitializeStandardISDBT when its own
                // field is null. Because of this, the first read of, for example, this JEITA
                // low-power table can also prepare the ABNT and sb tables, if that initializer
                // assigns them.
                if (m_isdbtBw6MHz_JEITA_LowPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_JEITA_LowPwr_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_JEITA_MidPwr
        {
            get
            {
                if (m_isdbtBw6MHz_JEITA_MidPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_JEITA_MidPwr_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_JEITA_HighPwr
        {
            get
            {
                if (m_isdbtBw6MHz_JEITA_HighPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_JEITA_HighPwr_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_30dB
        {
            get
            {
                // This is the fixed-dB variant with 30 in its name. It sits alongside the 40 and
                // 50 entries, all behind the ISDB-T group initializer.
                if (m_isdbtBw6MHz_30dB_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_30dB_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_40dB
        {
            get
            {
                if (m_isdbtBw6MHz_40dB_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_40dB_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_50dB
        {
            get
            {
                if (m_isdbtBw6MHz_50dB_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_50dB_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_ABNT_NonCritical
        {
            get
            {
                // The three ABNT entries (NonCritical, SubCritical and Critical) follow the same
                // check-then-read pattern as the JEITA ones.
                if (m_isdbtBw6MHz_ABNT_NonCritical_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_ABNT_NonCritical_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_ABNT_SubCritical
        {
            get
            {
                if (m_isdbtBw6MHz_ABNT_SubCritical_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_ABNT_SubCritical_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTBw6MHz_ABNT_Critical
        {
            get
            {
                if (m_isdbtBw6MHz_ABNT_Critical_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtBw6MHz_ABNT_Critical_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_1Segment
        {
            get
            {
                // The sb entries split into one-segment and three-segment sets, each with a plain
                // table and low, mid and high power tables. All of them are lazily filled through
                // InitializeStandardISDBT.
                if (m_isdbtsb_1Segment_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_1Segment_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_3Segment
        {
            get
            {
                if (m_isdbtsb_3Segment_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_3Segment_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_1Segment_LowPwr
        {
            get
            {
                if (m_isdbtsb_1Segment_LowPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_1Segment_LowPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_1Segment_MidPwr
        {
            get
            {
                if (m_isdbtsb_1Segment_MidPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_1Segment_MidPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_1Segment_HighPwr
        {
            get
            {
                if (m_isdbtsb_1Segment_HighPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_1Segment_HighPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_3Segment_LowPwr
        {
            get
            {
                if (m_isdbtsb_3Segment_LowPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_3Segment_LowPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_3Segment_MidPwr
        {
            get
            {
                if (m_isdbtsb_3Segment_MidPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_3Segment_MidPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTsb_3Segment_HighPwr
        {
            get
            {
                if (m_isdbtsb_3Segment_HighPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtsb_3Segment_HighPwr_Params.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableISDBTmm_LowPwr
        {
            get
            {
                // The single mm entry has only a low-power table, yet it still relies on the
                // ISDB-T group initializer to assign m_isdbtmm_LowPwr_Params.
                if (m_isdbtmm_LowPwr_Params == null)
                    InitializeStandardISDBT();

                return m_isdbtmm_LowPwr_Params.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableCMMBBw8MHz
        {
            get
            {
                // This is the only CMMB table, guarded by its own InitializeStandardCMMB call.
                if (m_cmmbBw8MHzParams == null)
                    InitializeStandardCMMB();

                return m_cmmbBw8MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableDigitalCATV
        {
            get
            {
                // This is the generic CATV table. It shares InitializeStandardCATV with the four
                // J83 tables below, so the first read of any of the five triggers that
                // initializer.
                if (m_digitalCATVParams == null)
                    InitializeStandardCATV();

                return m_digitalCATVParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtable_J83A
        {
            get
            {
                if (m_digitalCATVParams_J83A == null)
                    InitializeStandardCATV();

                return m_digitalCATVParams_J83A.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtable_J83B_64QAM
        {
            get
            {
                // The J83 B variant is split into 64QAM and 256QAM tables. Each checks its own
                // field before reading Table.
                if (m_digitalCATVParams_J83B_64QAM == null)
                    InitializeStandardCATV();

                return m_digitalCATVParams_J83B_64QAM.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtable_J83B_256QAM
        {
            get
            {
                if (m_digitalCATVParams_J83B_256QAM == null)
                    InitializeStandardCATV();

                return m_digitalCATVParams_J83B_256QAM.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtable_J83C
        {
            get
            {
                if (m_digitalCATVParams_J83C == null)
                    InitializeStandardCATV();

                return m_digitalCATVParams_J83C.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211a
        {
            get
            {
                // This is the first of the twenty-eight WLAN getters, all of which call
                // InitializeStandardWlan. Reading any one of them first can prepare the rest, as
                // long as that initializer assigns their fields.
                if (m_wlan80211aParams == null)
                    InitializeStandardWlan();

                return m_wlan80211aParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlanOfdm10M
        {
            get
            {
                if (m_wlanOfdm10MParams == null)
                    InitializeStandardWlan();

                return m_wlanOfdm10MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlanOfdm5M
        {
            get
            {
                if (m_wlanOfdm5MParams == null)
                    InitializeStandardWlan();

                return m_wlanOfdm5MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211p10M
        {
            get
            {
                if (m_wlan80211p10MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211p10MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlanETSI10M
        {
            get
            {
                // This is the ETSI 10 MHz table. It is guarded by the same WLAN initializer as the
                // 802.11 variants despite its different naming.
                if (m_wlanETSI10MParams == null)
                    InitializeStandardWlan();

                return m_wlanETSI10MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211p5M
        {
            get
            {
                if (m_wlan80211p5MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211p5MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211p20M
        {
            get
            {
                if (m_wlan80211p20MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211p20MParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWlan80211b
        {
            get
            {
                if (m_wlan80211bParams == null)
                    InitializeStandardWlan();

                return m_wlan80211bParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211n20M
        {
            get
            {
                // The n, ac and ax families are split by channel width. Each width, such as 20 MHz
                // here, has its own field and getter.
                if (m_wlan80211n20MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211n20MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211n40M
        {
            get
            {
                if (m_wlan80211n40MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211n40MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ac20M
        {
            get
            {
                if (m_wlan80211ac20MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ac20MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ac40M
        {
            get
            {
                if (m_wlan80211ac40MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ac40MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ac80M
        {
            get
            {
                if (m_wlan80211ac80MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ac80MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ac160M
        {
            get
            {
                if (m_wlan80211ac160MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ac160MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ac80MPlus80M
        {
            get
            {
                // The 80+80 MHz table has its own field, m_wlan80211ac80MPlus80MParams, separate
                // from the 160 MHz one. The two are checked and read independently.
                if (m_wlan80211ac80MPlus80MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ac80MPlus80MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ax20M
        {
            get
            {
                if (m_wlan80211ax20MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ax20MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ax40M
        {
            get
            {
                if (m_wlan80211ax40MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ax40MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ax80M
        {
            get
            {
                if (m_wlan80211ax80MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ax80MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ax160M
        {
            get
            {
                if (m_wlan80211ax160MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ax160MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ax80MPlus80M
        {
            get
            {
                if (m_wlan80211ax80MPlus80MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ax80MPlus80MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ah1M
        {
            get
            {
                // The ah tables cover 1, 2, 4, 8 and 16 MHz widths. Each is lazily filled through
                // InitializeStandardWlan.
                if (m_wlan80211ah1MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ah1MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ah2M
        {
            get
            {
                if (m_wlan80211ah2MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ah2MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ah4M
        {
            get
            {
                if (m_wlan80211ah4MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ah4MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ah8M
        {
            get
            {
                if (m_wlan80211ah8MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ah8MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211ah16M
        {
            get
            {
                if (m_wlan80211ah16MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211ah16MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211af6M
        {
            get
            {
                // The af tables cover 6, 7 and 8 MHz widths. Each is lazily filled through
                // InitializeStandardWlan.
                if (m_wlan80211af6MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211af6MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211af7M
        {
            get
            {
                if (m_wlan80211af7MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211af7MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWlan80211af8M
        {
            get
            {
                if (m_wlan80211af8MParams == null)
                    InitializeStandardWlan();

                return m_wlan80211af8MParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw1_25MHz
        {
            get
            {
                // This is the narrowest of the twelve WiMAX OFDMA bandwidths. Like the rest, it
                // triggers InitializeStandardWimaxOfdma when its own field is still null.
                if (m_wimaxOfdmaBw1_25MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw1_25MHzParams.Table;
            }
        }

        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw3_5MHz
        {
            get
            {
                if (m_wimaxOfdmaBw3_5MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw3_5MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw4_375MHz
        {
            get
            {
                if (m_wimaxOfdmaBw4_375MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw4_375MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw5MHz
        {
            get
            {
                if (m_wimaxOfdmaBw5MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw5MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw7MHz
        {
            get
            {
                if (m_wimaxOfdmaBw7MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw7MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw8_75MHz
        {
            get
            {
                if (m_wimaxOfdmaBw8_75MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw8_75MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw10MHz
        {
            get
            {
                if (m_wimaxOfdmaBw10MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw10MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw14MHz
        {
            get
            {
                if (m_wimaxOfdmaBw14MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw14MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw15MHz
        {
            get
            {
                if (m_wimaxOfdmaBw15MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw15MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw17_5MHz
        {
            get
            {
                if (m_wimaxOfdmaBw17_5MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw17_5MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw20MHz
        {
            get
            {
                if (m_wimaxOfdmaBw20MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw20MHzParams.Table;
            }
        }
        public static System.Collections.Hashtable RadioStdHashtableWimaxOfdmaBw28MHz
        {
            get
            {
                // This is the widest WiMAX OFDMA bandwidth, 28 MHz. It is the last of the getters
                // that share InitializeStandardWimaxOfdma.
                if (m_wimaxOfdmaBw28MHzParams == null)
                    InitializeStandardWimaxOfdma();

                return m_wimaxOfdmaBw28MHzParams.Table;
            }
        }

        // FDD LTE Downlink
        private static Dictionary<BriroDor.Types.LteStandards, RadioStdDependentParams> _radioStdForFddLte;
        /// <summary>
        /// Unlike the properties, this method takes the LTE variant as an argument.
        /// InitializeStandardLteFdd builds the whole dictionary on the first call, and every later
        /// call is a single indexer lookup. For example, a first call with any LteStandards value
        /// builds the dictionary, and a second call with a different value skips setup and indexes
        /// directly.
        /// </summary>
        public static System.Collections.Hashtable GetStandardPresetTableFddLte(BriroDor.Types.LteStandards type)
        {
            // Null is the only trigger for setup. Once the dictionary exists, even if it is empty,
            // it is not rebuilt, and a missing entry then surfaces at the lookup below.
            if (_radioStdForFddLte == null)
                InitializeStandardLteFdd();

            // The Dictionary indexer throws KeyNotFoundException when type has no entry. So every
            // LteStandards value a caller passes must have been added by InitializeStandardLteFdd,
            // and a null value in the dictionary would fail on the Table read.
            return _radioStdForFddLte[type].Table;
        }

        /// <summary>
        /// Return the hashtable for MSR radio standard.
        /// </summary>
        public static System.Collections.Hashtable RadioStdHashtableMSR
        {
            // This is the MSR table, guarded by its own InitializeStandardMSR call. It follows the
            // same null-check-then-read pattern as the other single-standard properties.
            get
            {
                if (m_msrParams == null)
                    InitializeStandardMSR();

                return m_msrParams.Table;
            }
        }
    }
}
