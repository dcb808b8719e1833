/*
 * Holds the combined WLAN measurement's shared compile-time constants: result and trace slot
 * numbers, the pass/fail index layout, invalid-result markers, count limits, timing values and
 * pass/fail display strings. All members are const, so there is no state or call order to keep.
 */
namespace BriroDor.Measurements.CombinedWlan
{
	/// <summary>
	/// Common Constants
	/// </summary>
	public class Constants
	{
		public const string SCPI_ROOT = "CWLan";

		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 5e-3;
		public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
		public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0;

		// Invalid Results		
		public const int INVALID_RESULT_INTVALUE = -999;
		/// <summary>
		/// The frequency marker, -9.99e9, is a separate value from the -999 markers used for other
		/// kinds of results.
		/// </summary>
		public const double INVALID_RESULT_VALUE = -999.0;
		public const double INVALID_FREQ_VALUE = -9.99e9;

		public const int MAX_NUM_OF_FREQUENCY = 36;
		public const int MAX_NUM_OF_PVT_MASK = 8;
		public const int MAX_NUM_OF_BURSTS = 36;

		public const double SLOTTIME = 576.92307692307693e-6;  // 1/1733.3333 sec

		public const double MAX_FREQ_OFFSET = 800e3;
		public const double MIN_MEAS_OFFSET = 200e-6; // 200 us

		/// <summary>
		/// These numbers match the slots that the serializer adds: 1 and 3 onward from the double
		/// array and 2 from the float array. The trace count of 8 is one more than the highest
		/// slot, 7.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES       = 8;
		public const int INDEX_RESULT_METRICS     = 1;
		public const int INDEX_RESULT_METRICS_ALL = 2;
		public const int INDEX_RESULT_PASSFAIL    = 3;
		public const int TRACE_RFENVELOPE           = 4;
		public const int TRACE_UPPERLIMITMASK       = 5;
		public const int TRACE_LOWERLIMITMASK       = 6;
		public const int TRACE_SPECTRAL_FLATNESS	= 7;

		public const int INDEX_PASSFAIL_OVERALL = 0;

		/// <summary>
		/// The pass/fail layout interleaves two entries per group, with OUT at even indices and
		/// PEAK at odd ones. Burst n uses 2(n-1) and 2(n-1)+1, so burst 5 is at 8 and 9. Average
		/// takes 24 and 25, and max takes 26 and 27, which gives a length of 28.
		/// </summary>
		public const int INDEX_PASSFAIL_BURST1_OUT  = 0;
		public const int INDEX_PASSFAIL_BURST2_OUT  = 2;
		public const int INDEX_PASSFAIL_BURST3_OUT  = 4;
		public const int INDEX_PASSFAIL_BURST4_OUT  = 6;
		public const int INDEX_PASSFAIL_BURST5_OUT  = 8;
		public const int INDEX_PASSFAIL_BURST6_OUT  = 10;
		public const int INDEX_PASSFAIL_BURST7_OUT  = 12;
		public const int INDEX_PASSFAIL_BURST8_OUT  = 14;
		public const int INDEX_PASSFAIL_BURST9_OUT  = 16;
		public const int INDEX_PASSFAIL_BURST10_OUT = 18;
		public const int INDEX_PASSFAIL_BURST11_OUT = 20;
		public const int INDEX_PASSFAIL_BURST12_OUT = 22;
		public const int INDEX_PASSFAIL_AVG_OUT     = 24;
		public const int INDEX_PASSFAIL_MAX_OUT     = 26;

		public const int INDEX_PASSFAIL_BURST1_PEAK  = 1;
		public const int INDEX_PASSFAIL_BURST2_PEAK  = 3;
		public const int INDEX_PASSFAIL_BURST3_PEAK  = 5;
		public const int INDEX_PASSFAIL_BURST4_PEAK  = 7;
		public const int INDEX_PASSFAIL_BURST5_PEAK  = 9;
		public const int INDEX_PASSFAIL_BURST6_PEAK  = 11;
		public const int INDEX_PASSFAIL_BURST7_PEAK  = 13;
		public const int INDEX_PASSFAIL_BURST8_PEAK  = 15;
		public const int INDEX_PASSFAIL_BURST9_PEAK  = 17;
		public const int INDEX_PASSFAIL_BURST10_PEAK = 19;
		public const int INDEX_PASSFAIL_BURST11_PEAK = 21;
		public const int INDEX_PASSFAIL_BURST12_PEAK = 23;
		public const int INDEX_PASSFAIL_AVG_PEAK     = 25;
		public const int INDEX_PASSFAIL_MAX_PEAK     = 27;
		public const int INDEX_PASSFAIL_LENGTH       = 28;

		public const int TOSP_BLOCK_LENGTH = 36;

		/// <summary>
		/// The SEM burst count is bounded between 3 and 5.
		/// </summary>
		public const int MAX_SEM_BURST_NUM = 5;
		public const int MIN_SEM_BURST_NUM = 3;

		public const int MAX_OFFSET_NUM = 5;

		public const double WLAN_MINIMUM_INFO_BW = 25e6;
		public const double WLAN_MAXIMUM_INFO_BW = 25e6;

		// Pass/Fail Strings
		public const string PASS_STR               = "Pass";
		public const string FAIL_STR               = "Fail";
		public const string NOTTESTED_STR          = "Not Tested";

	}
}
