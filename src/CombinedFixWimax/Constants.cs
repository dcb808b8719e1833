/*
 * Holds the fixed values the measurement shares: SCPI root, trigger and reference-level settings,
 * result sentinels, array sizes, trace and pass/fail indices, and result strings.
 * MAX_NUM_OF_BURSTS bounds the burst loops in the dependency classes.
 */
namespace BriroDor.Measurements.CombinedFixWimax
{
	using System;


	public class Constants
	{
		// SCPI Headers
		public const string SCPI_ROOT = "CFWimax";

		// Trigger
		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 1e-3;
		public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;

		// Ref level
		public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0;

		// Results
		public const int INVALID_RESULT_INTVALUE = -999;
		/// <summary>
		/// Result sentinels use -999 in both int and double form, separate from the frequency
		/// sentinel of -9.99E+9 below.
		/// </summary>
		public const double INVALID_RESULT_VALUE = -999;
		public const double INVALID_FREQ_VALUE = -9.99E+9; //Failed to set meas frequency

		// Result formatting
		public const int MAX_NUM_OF_FREQUENCY = 8;
		/// <summary>
		/// Sets how many entries every burst-state loop walks and the highest index the attenuation
		/// check accepts.
		/// </summary>
		public const int MAX_NUM_OF_BURSTS = 36;
        /// <summary>
        /// This evaluates to 1680; the subframe-info length below is five times that, 8400.
        /// </summary>
        public const int MAX_NUM_OF_MOD_RES_LENGTH = 7 * 6 * 40;
        public const int MAX_NUM_OF_MOD_SUBFRAMEINFO_LENGTH = MAX_NUM_OF_MOD_RES_LENGTH * 5;
		public const double SLOTTIME = 576.9230769230769231e-6;
		public const double MAX_FREQ_OFFSET = 800.0E+3;
        public const double MIN_MEAS_OFFSET = 200e-6;

		// Trace definitions
		public const int NUM_OF_MEAS_TRACES = 7;
		/// <summary>
		/// Result and trace indices run from 1 to 6, inside the NUM_OF_MEAS_TRACES count of 7.
		/// </summary>
		public const int INDEX_RESULT_METRICS = 1;
		public const int INDEX_RESULT_METRICS_ALL = 2;
		public const int INDEX_RESULT_PASSFAIL = 3;
		public const int TRACE_RFENVELOPE = 4;
		public const int TRACE_UPPERLIMITMASK = 5;
		public const int TRACE_LOWERLIMITMASK = 6;

		// Limits
		public const int INDEX_PASSFAIL_OVERALL = 0;
		public const int INDEX_PASSFAIL_BURST1_OUT = 1;
		public const int INDEX_PASSFAIL_BURST2_OUT = 2;
		public const int INDEX_PASSFAIL_BURST3_OUT = 3;
		public const int INDEX_PASSFAIL_BURST4_OUT = 4;
		public const int INDEX_PASSFAIL_BURST5_OUT = 5;
		public const int INDEX_PASSFAIL_BURST6_OUT = 6;
		public const int INDEX_PASSFAIL_BURST7_OUT = 7;
		public const int INDEX_PASSFAIL_BURST8_OUT = 8;
		public const int INDEX_PASSFAIL_BURST9_OUT = 9;
		public const int INDEX_PASSFAIL_BURST10_OUT = 10;
		public const int INDEX_PASSFAIL_BURST11_OUT = 11;
		public const int INDEX_PASSFAIL_BURST12_OUT = 12;
		/// <summary>
		/// The PEAK indices reuse the values 1 to 12 of the OUT indices, so both sets address the
		/// same slots.
		/// </summary>
		public const int INDEX_PASSFAIL_BURST1_PEAK = 1;
		public const int INDEX_PASSFAIL_BURST2_PEAK = 2;
		public const int INDEX_PASSFAIL_BURST3_PEAK = 3;
		public const int INDEX_PASSFAIL_BURST4_PEAK = 4;
		public const int INDEX_PASSFAIL_BURST5_PEAK = 5;
		public const int INDEX_PASSFAIL_BURST6_PEAK = 6;
		public const int INDEX_PASSFAIL_BURST7_PEAK = 7;
		public const int INDEX_PASSFAIL_BURST8_PEAK = 8;
		public const int INDEX_PASSFAIL_BURST9_PEAK = 9;
		public const int INDEX_PASSFAIL_BURST10_PEAK = 10;
		public const int INDEX_PASSFAIL_BURST11_PEAK = 11;
		public const int INDEX_PASSFAIL_BURST12_PEAK = 12;
		/// <summary>
		/// Slot 0 holds the overall result and 12 slots follow for the bursts, giving 13.
		/// </summary>
		public const int INDEX_PASSFAIL_LENGTH = 13;

		// Drawing
		public const int MAX_NUM_OF_REGIONS = 25;

		// Result String definitions
		public const string PASS_STR = "Pass";
		public const string FAIL_STR = "Fail";
		public const string NOTTESTED_STR = "Not Tested";
	}
}
