/*
 * Holds compile-time sizes, limits and timing values for the rho measurement: samples per chip,
 * chips per slot, spreading-code level bounds for base and mobile directions, point and chip caps,
 * and the trace count.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using BriroDor.BackusDsp;
using BriroDor.Types;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Vsa;
using BriroDor.Graph;
using BriroDor.Graph.DrawEngine;
using BriroDor.Common;
using BriroDor.Utils;
using BriroDor.Dsp;
using BriroDor.Data;

namespace BriroDor.Measurements.Cdma2kRho
{
	/// <summary>
	/// Define map of ResultsClass index to tracenames
	/// </summary>
	public class Constants
    {
		public const int PtsPerChip =  8/*PON_DSP_RHO_NUM_SAMPLES_PER_CHIP*/;
		
		/// <summary>
		/// SenseParamFactory uses this as the maximum and default measurement interval, and divides
		/// it by 6 for the minimum of 256 chips.
		/// </summary>
		public const int NumChipsOfSlot = 1536;
		public const int MAX_SPREADING_CODE_LEVEL_BS = 7;
		public const int MAX_SPREADING_CODE_LEVEL_MS = 5;
		public const int MIN_SPREADING_CODE_LEVEL_BS = 2;
		public const int MIN_SPREADING_CODE_LEVEL_MS = 1;
		public const int PEAK_CDE_CODE_LEVEL_DOWNLINK = 7;
		public const int PEAK_CDE_CODE_LEVEL_UPLINK = 5;

		public const int MAX_POINTS = 100000;
		public const int MAX_CHIPS = 1536;

		/// <summary>
		/// Bounds the loop in RhoCdma2kMeasResultSerializer.AddResults, which walks result indices
		/// 0 through 7.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES = 8;

		public const double AUTO_ATTEN_DEFAULT_ACQ_TIME =0.001;
		
		public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;

		public const float CHIP_INTERVAL = 813.80206f;
	} //Constants
} //Namespace BriroDor.Measurements.Cdma2kRho
