namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	/// <date>7/24/2014</date>
	public class Constants
	{
		#region [Public Constants]
		// whole acquisition points number should be controlled below
		// MAX_ACQUISITION_POINTS
		public const int MAX_ACQUISITION_POINTS = 4000001;
		/// <summary>
		/// The MIMO limit is a separate, larger bound on the total acquisition points.
		/// </summary>
		public const int MAX_ACQUISITION_POINTS_MIMO = 8000008;
		public static readonly string PASS_STR = "Pass";
		public static readonly string FAIL_STR = "Fail";
		public static readonly string NOTTESTED_STR = "Not Tested";
		public static readonly string InvalidResult = "---";


		/// <summary>
		/// this is the acquisition time for autorange used in WLAN.
		/// 0.4+6e-6*spani for other cvariants used elswehere.
		/// </summary>
		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME = 5e-3;
		/// <summary>
		/// Scales a relative trigger level. 0.5 is half of the reference.
		/// </summary>
		public const double RELATIVE_TRIGGER_RESET_THRESHOLD = 0.5;
		/// <summary>
		/// 10 V² corresponds to 0 dBm in a 50 ohm system.
		/// </summary>
		public const double VOLTS_SQ_TO_0DBM_FOR_50OHM = 10;
		public const int INVALID_RESULT_INTVALUE = -999;
		/// <summary>
		/// The trace auto-range skips points that exactly equal this value.
		/// </summary>
		public const double INVALID_RESULT_VALUE = -999.0;
		public const float INVALID_RESULT_FVALUE = -999f;
		public const string INVALID_RESULT_SVALUE = Results.InvalidResultString;
		/// <summary>
		/// Invalid frequencies use a sentinel far outside any real frequency.
		/// </summary>
		public const double INVALID_FREQ_VALUE = -9.99E9;
		// The value a result gets when the application cannot compute it.
		public const double APP_INVALID = INVALID_RESULT_VALUE;

		// invalid comparison tolerance
		// no one would ever have -9.99e9 as a result, so similar to a xor
		// problem where you get a bool value result, test it with a tolerance value
		// to guarantee it really is or is not your invalid result value.
        public const double INVALID_COMPARISON_TOL_D = 1e-12;
		/// <summary>
		/// The float sentinel needs a looser tolerance than the double one, because float carries
		/// less precision.
		/// </summary>
		public const double INVALID_COMPARISON_TOL_F = 1e-6;
		#endregion

		#region [Public Wlan Modulation Accuracy BasicOutputs constants] 
		public const int MAC_HEADER_COMPONENT_COUNT = 7;
		public const int MAX_SUBFRAME_INFO_LENGTH = 2505000;
		/// <summary>
		/// Half the single-antenna length, so the two limits allow the same total storage.
		/// </summary>
		public const int MAX_SUBFRAME_INFO_LENGTH_MIMO = 1252500;
		public const int MAX_SYMBOL_LENGTH = 21848;
		public const int MAX_SUBCARRIER_LENGTH = 2048;
		public const int MAX_CHIP_LENGTH = 96360; // 12000 chips/frame * 2 (sec/frame) * 4.018 (nsec/chip) = 96360 nsec 
		public const int MAX_PREAMBLE_LENGTH = 144;
		public const int MAX_HEADER_LENGTH = 144;
		public const int MAX_HISTG_LENGTH = 48;
		public const int MAX_HESTGA_LENGTH = 52;
		public const int MAX_LSTG_LENGTH = 24;
		public const int MAX_BURSTINFO_LENGTH = 100;
		public const int MAX_USERINFO_LENGTH = 1200;
		public const int MAX_PREFREQERR_LENGTH = 2536;
		public const int NUM_OF_MEAS_TRACES = 36;
		public const int MAX_MAC_HEADER_LENGTH = 30;
		/// <summary>
		/// The number of points in a trace can never exceed this.
		/// </summary>
		public const int MAX_TRACE_POINT_COUNT = 4096;
		public const int SEM_TRACE_LENGTH = 5001;
		public const int SEM_LONG_TRACE_LENGTH = 5005;
		public const int MAX_SUBCARRIER_NUMBER = 2048;
		public const int MAX_ANTENNA_PORT_NUM = 8;
		public const int MAX_RU_NUM = 74;
		public const int MAX_USER_NUM = 128;
		public const int AX_LIMIT_NUM = 12;
		public const int AX_LIMIT_DCM_NUM = 4;
		public const int USER_INFO_ELEMENT_COUNT = 20;
		public const int USER_INFO_ELEMENT_COUNT_AC = 6;
		public const int AX_HE_SIGA_FIELD_LENGTH = 52;
		public const int AX_LIMIT_LIST_NUM = 16;
		public const int MAX_SIGB_COMMON_CH_LENGTH = 43;
		public const int MIN_SIGB_COMMON_CH_LENGTH = 18;
		public const int MAX_HESIGB_CH_LENGTH = 1492;
		public const int RUALLOCATION_BITS = 8;
		#endregion
	}
}
