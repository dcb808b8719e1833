using System;

namespace BriroDor.Measurements
{
	/// <summary>
	/// This class provides capability specifications for the EMI Monitor.  
	/// Source: "Spectrum Analyzer Mode N9020A EMI Monitor 
	/// Specifications: MIL STD 461/CISPR Quasi-Peak 8.9.1.13.2" (Table 3)
	/// </summary>
	public static class MonSpecTables      
	{
		// MIL Tables
		
		/// <summary> The Available MIL RBW Table </summary>
		public static double[] MetersRBWTable = 
			{10, 100, 200, 1000, 9000, 10000, 100000, 120000, 1000000};
		/// <summary> The 3db Bandwidth of calculated equivalent filter of 
		/// corresponding MIL RBW Table </summary>
		public static double[] MetersRBW3dBTable = {6.8, 68, 150, 680, 
													   6200, 6800, 68000, 
													   82000, 680000};
		/// <summary> The Available CISPR 16 RBW Table </summary>
		public static double[] MetersRBWCisprTable = 
			{10, 100, 200, 1000, 9000, 120000, 1000000};
		/// <summary> The 3db Bandwidth of calculated equivalent filter of 
		/// corresponding CISPR 16 RBW Table </summary>
		public static double[] MetersRBWCispr3dBTable = {6.8, 68, 150, 680, 
															   6200, 75000, 
															   680000};
		/// <summary>
		/// These unique bandwidths are the exact 3 dB bandwidth of the
		/// corresponding 6 dB rbw bandwidths with the pk filter, as could be found
		/// H:\data_project\CISPR Filters
		/// </summary>
		public static double[] MetersRBWCisprPeak3dBTable = {6.8, 68, 150, 680, 6200, 91000, 680000};
		/// <summary>
		/// These unique bandwidths are the exact 3 dB bandwidth of the
		/// corresponding 6 dB rbw bandwidths with the avg and rms filter, as could be found
		/// H:\data_project\CISPR Filters
		/// </summary>
		public static double[] MetersRBWCisprRmsAvg3dBTable = {6.8, 68, 130, 680, 6800, 91000, 680000};
		/// <summary> MIL STD 461/CISPR Quasi-Peak 8.9.1.13.2 Table 3</summary>
		public static double[] MetersRBWMilTable = 
			{10, 100, 1000, 10000, 100000, 1000000};
		/// <summary> The 3db Bandwidth of calculated equivalent filter of 
		/// corresponding MIL/CISPR self define RBW Table </summary>
		public static double[] MetersRBWMil3dBTable = 
			{6.8, 68, 680, 6800, 68000, 680000};
		/// <summary> The Available IF RBW Table </summary>
		public static double[] IFRBWTable = 
			{10, 30, 100, 300, 1000, 3000, 10000, 30000, 100000};
		/// <summary> The 3db Bandwidth of IF equivalent filter of corresponding 
		/// available IF RBW Table </summary>
		public static double[] IFRBW3dBTable =
			{6.8, 22, 68, 220, 680, 2200, 6800, 22000, 68000};
		/// <summary> The Available IF Frequency Span Table </summary>
		public static double[] SpanTable = 
			{1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 
				500000, 1000000, 2000000, 5000000, 10000000};
	}

	/// <summary>
	/// Utility functions for the EMI Monitor mode.
	/// </summary>
	public static class EmiMonSpecUtilites
	{
		/// <summary>
		/// Get the IF RBW rage (range array with minimum and maximum) for given span
		/// </summary>
		/// <param name="span">The span</param>
		/// <param name="minRbw">The min of pair of the IF RBW range</param>
		/// <param name="maxRbw">The max of pair of the IF RBW range</param>
		public static void GetIfRbw(double span, out double minRbw, out double maxRbw)
		{
			// Span is matched exactly against the SpanTable values; any span not listed here,
			// including values between table entries, falls to the last branch.
			if (span == 1.0E7 || span == 5.0E6)
			{
				// The maximum of every pair is ten times the minimum, and each bound is an entry
				// of IFRBWTable.
				minRbw = 10000.0;
				maxRbw = 100000.0;
				return;
			}
			else if (span == 1000000.0 || span == 2000000.0)
			{
				minRbw = 1000.0;
				maxRbw = 10000.0;
				return;
			}
			else if (span == 500000.0)
			{
				minRbw = 300.0;
				maxRbw = 3000.0;
				return;
			}
			else if (span == 100000.0 || span == 200000.0)
			{
				minRbw = 100.0;
				maxRbw = 1000.0;
				return;
			}
			else if (span == 50000.0)
			{
				minRbw = 30.0;
				maxRbw = 300.0;
				return;
			}
			else if (span == 10000.0 || span == 20000.0)
			{
				minRbw = 10.0;
				maxRbw = 100.0;
				return;
			}
			else
			{
				// Reached for the 1 kHz, 2 kHz and 5 kHz spans and for any unmatched span, so the
				// out values are always assigned.
				minRbw = 10.0;
				maxRbw = 30.0;
				return;
			}
		}
		/// <summary>
		/// get the IF 3db bandwidth for given IF 6db RBW
		/// </summary>
		/// <param name="rbw6db"></param>
		/// <returns>IF 3db bandwidth</returns>
		public static double GetIf3dbRbw(double rbw6db)
		{
			int index;
			// The index found in IFRBWTable is used directly in IFRBW3dBTable, so both tables must
			// keep the same length and order; for example, 1000 sits at index 4 and maps to 680.
			index = RbwStepProvider.GetIndexOfRbwTable(MonSpecTables.IFRBWTable, rbw6db);
			return MonSpecTables.IFRBW3dBTable[index];
		}
		/// <summary>
		/// Get the maximum span for given Meters 6dB rbw
		/// </summary>
		/// <param name="rbw">meters 6db rbw</param>
		/// <returns>maximum span</returns>
		public static double GetMaxSpanForMetersRbw(double rbw)
		{
			// Matched exactly against the meters RBW table values; any RBW not listed, such as 10
			// Hz, falls through to the 2 kHz span.
			if (rbw == 1000000 || rbw == 120000 || rbw == 100000)
			{
				return 1e7;
			}

			if (rbw == 10000)
			{
				return 2e6;
			}

			if (rbw == 9000)
			{
				return 1e6;
			}

			if (rbw == 1000)
			{
				return 2e5;
			}

			if (rbw == 200 || rbw == 100)
			{
				return 20000;
			}

			// A wider RBW allows a wider span; for example, 10 kHz allows 2 MHz and 1 kHz allows
			// 200 kHz.
			return 2000;
		}
	}
}
