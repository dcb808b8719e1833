using System;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class Constants
    {
        public const string SCPI_ROOT = "FLATness";

        public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 5e-3;

        // almost totally internal constants

        // if the relative trigger falls below this percentage, the acquisition
        // process should be aborted and restarted. This is selected based on the
        // current W-CDMA implementation, but is probably generic enough to use
        // for all measurements that compare trace data to limit data.
        public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

        // *IEEE Std 802.11-2007
        // Volts-squared = 0 dBm for a 50 ohm resistance
        public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10;

        // Value to indicate invalid results
        public const Int32 INVALID_RESULT_INTVALUE = -999;
        /// <summary>
        /// -999 marks a result that could not be computed; check against it before treating a value
        /// as real.
        /// </summary>
        public const double INVALID_RESULT_VALUE = -999;

        // Invalid frequency value indicating undefined
        public const double INVALID_FREQ_VALUE = -9.99E9;

        // Spectral MASK PARAMETERS:
        public const int MAX_NUM_OF_FREQUENCY = 36;
        public const int MAX_NUM_OF_PVT_MASK = 8;
        public const int MAX_NUM_OF_BURSTS = 36;
        /// <summary>
        /// Stored as seconds, about 576.92 microseconds.
        /// </summary>
        public const double SLOTTIME = 0.000576923076923077; // Real value = 576.923076923077 [usec] Assign to double variable for XML value checking

        // Internal parameters:
        // Used for report type 8 (Power vs. Time)
        public const double MAX_FREQ_OFFSET = 800E3;

        // For PCS/CDMA MS measurements average power filtering,
        // to avoid broadening the result response, need to limit the
        // min meas.time range.
        // An EMC spec for PCS gives ~ 200 usec burst.
        public const double MIN_MEAS_OFFSET = 200E-6;

        // Number of Measuremnt Traces
        public const int NUM_OF_MEAS_TRACES = 4;
        /// <summary>
        /// The metrics and pass/fail indices 1 to 3 and the trace indices 4 to 7 form one numbering
        /// sequence, so they must not overlap.
        /// </summary>
        public const int INDEX_RESULT_METRICS = 1;
        public const int INDEX_RESULT_METRICS_ALL = 2;
        public const int INDEX_RESULT_PASSFAIL = 3;
        public const int TRACE_RFENVELOPE = 4;
        public const int TRACE_UPPERLIMITMASK = 5;
        public const int TRACE_LOWERLIMITMASK = 6;
        public const int TRACE_SPECTRAL_FLATNESS = 7;

        // Pass/Fail index values
        public const int INDEX_PASSFAIL_OVERALL = 0;
        /// <summary>
        /// The pass/fail layout interleaves values: burst n out-of-limit sits at 2(n-1) and its
        /// peak at 2(n-1)+1. Twelve bursts plus average and max give 28 slots, so burst 1 out
        /// shares index 0 with the overall result.
        /// </summary>
        public const int INDEX_PASSFAIL_BURST1_OUT = 0;
        public const int INDEX_PASSFAIL_BURST2_OUT = 2;
        public const int INDEX_PASSFAIL_BURST3_OUT = 4;
        public const int INDEX_PASSFAIL_BURST4_OUT = 6;
        public const int INDEX_PASSFAIL_BURST5_OUT = 8;
        public const int INDEX_PASSFAIL_BURST6_OUT = 10;
        public const int INDEX_PASSFAIL_BURST7_OUT = 12;
        public const int INDEX_PASSFAIL_BURST8_OUT = 14;
        public const int INDEX_PASSFAIL_BURST9_OUT = 16;
        public const int INDEX_PASSFAIL_BURST10_OUT = 18;
        public const int INDEX_PASSFAIL_BURST11_OUT = 20;
        public const int INDEX_PASSFAIL_BURST12_OUT = 22;

        public const int INDEX_PASSFAIL_AVG_OUT = 24;
        public const int INDEX_PASSFAIL_MAX_OUT = 26;

        public const int INDEX_PASSFAIL_BURST1_PEAK = 1;
        public const int INDEX_PASSFAIL_BURST2_PEAK = 3;
        public const int INDEX_PASSFAIL_BURST3_PEAK = 5;
        public const int INDEX_PASSFAIL_BURST4_PEAK = 7;
        public const int INDEX_PASSFAIL_BURST5_PEAK = 9;
        public const int INDEX_PASSFAIL_BURST6_PEAK = 11;
        public const int INDEX_PASSFAIL_BURST7_PEAK = 13;
        public const int INDEX_PASSFAIL_BURST8_PEAK = 15;
        public const int INDEX_PASSFAIL_BURST9_PEAK = 17;
        public const int INDEX_PASSFAIL_BURST10_PEAK = 19;
        public const int INDEX_PASSFAIL_BURST11_PEAK = 21;
        public const int INDEX_PASSFAIL_BURST12_PEAK = 23;

        public const int INDEX_PASSFAIL_AVG_PEAK = 25;
        public const int INDEX_PASSFAIL_MAX_PEAK = 27;

        /// <summary>
        /// This must stay equal to the highest pass/fail index plus one, which is 27 + 1.
        /// </summary>
        public const int INDEX_PASSFAIL_LENGTH = 28;

        // Used for Report Type12: SH-TOSP
        public const int TOSP_BLOCK_LENGTH = 36;

        // Used for supressing small burst
        public const int MAX_SEM_BURST_NUM = 5; // 4 Burst + Avg or Peak
        /// <summary>
        /// This counts bursts together with the single average or peak entry.
        /// </summary>
        public const int MIN_SEM_BURST_NUM = 3;  // 2 Burst + Avg or Peak
        public const int MAX_OFFSET_NUM = 5; // 4 Burst + Avg or Peak

        public const double WLAN_MINIMUM_INFO_BW = 25e6;
        public const double WLAN_MAXIMUM_INFO_BW = 40e6;
        public const string PASS_STR = "Pass";
        public const string FAIL_STR = "Fail";
        public const string NOTTESTED_STR = "Not Tested";

        // Max Subcarrier Number
        public const int MAX_SUBCARRIER_NUMBER = 2048;

        // Max Acquisition Points
        public const int MAX_ACQUISITION_POINTS = 4000001;
        /////////////////////////////////////////////////

        //radio standard
        public const int RADIO_A_G = 0;
        /// <summary>
        /// The radio standard codes run as one contiguous sequence from 0 to 38 and are used as
        /// integer selectors, so new standards should be appended at the end.
        /// </summary>
        public const int RADIO_11N_20M_NONHT = 1;
        public const int RADIO_11N_20M_HT_GREEN = 2;
        public const int RADIO_11N_20M_HT_MIXED = 3;
        public const int RADIO_11N_40M_NONHT = 4;
        public const int RADIO_11N_40M_HT_GREEN = 5;
        public const int RADIO_11N_40M_HT_MIXED = 6;
        public const int RADIO_11N_40M_MCS32 = 7;
        public const int RADIO_11AC_20M = 8;
        public const int RADIO_11AC_40M_VHT = 9;
        public const int RADIO_11AC_40M_NONHT = 10;
        public const int RADIO_11AC_80M_VHT = 11;
        public const int RADIO_11AC_80M_NONHT = 12;
        public const int RADIO_11AC_160M_VHT = 13;
        public const int RADIO_11AC_160M_NONHT = 14;

        public const int RADIO_11AH_1M = 15;
        public const int RADIO_11AH_2M_NORMAL = 16;
        public const int RADIO_11AH_2M_1MDUP = 17;
        public const int RADIO_11AH_4M_NORMAL = 18;
        public const int RADIO_11AH_4M_1MDUP = 19;
        public const int RADIO_11AH_4M_2MDUP = 20;
        public const int RADIO_11AH_8M_NORMAL = 21;
        public const int RADIO_11AH_8M_1MDUP = 22;
        public const int RADIO_11AH_8M_2MDUP = 23;
        public const int RADIO_11AH_16M_NORMAL = 24;
        public const int RADIO_11AH_16M_1MDUP = 25;
        public const int RADIO_11AH_16M_2MDUP = 26;

        public const int RADIO_11JP_10M = 27;
        public const int RADIO_11P_5M = 28;

        public const int RADIO_11AF_6M_VHT  = 29;
        public const int RADIO_11AF_6M_NONHT = 30;
        public const int RADIO_11AF_7M_VHT = 31;
        public const int RADIO_11AF_7M_NONHT = 32;
        public const int RADIO_11AF_8M_VHT = 33;
        public const int RADIO_11AF_8M_NONHT = 34;

        public const int RADIO_11AX_20M = 35;
        public const int RADIO_11AX_40M = 36;
        public const int RADIO_11AX_80M = 37;
        public const int RADIO_11AX_160M = 38;
    }
}
