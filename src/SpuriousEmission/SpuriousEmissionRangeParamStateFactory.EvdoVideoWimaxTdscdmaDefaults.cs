/*
 * Supplies built-in range tables for four signal formats. Each table is a list of RangeParameters
 * rows, and each row holds a frequency span, resolution and video bandwidths with their auto
 * flags, start and stop limits, a sweep time and, in three of the tables, a point count. Each
 * builder works alone: it reads nothing but literals and the c_RangeStartFrequencyDef,
 * c_RangeStopFrequencyDef, c_RangeRbwDef, c_RangeVbwDef, c_RangeStartLimitDef, c_RangeStopLimitDef
 * and c_RangeSweepTimeDef constants, and it allocates a new list of new rows on every call. Every
 * table has 20 rows, with the leading rows switched on by State = true and the rest switched off.
 * The builders share no mutable state, so they can be called in any order.
 */
namespace BriroDor.Measurements.SpuriousEmission {
	#region Using Directives
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Windows.Forms;

	using BriroDor.InstInterfaces;
	using BriroDor.Application;
	using BriroDor.GpsaEngine;

	#endregion

	public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase {
		/// <summary>
		/// Builds the default state table of CDMA 1xEV-DO Spurious Emission measurement.
		/// </summary>
		/// <returns>The default table as a list.</returns>
		private IList<RangeParameters> BuildDefaultValueTableForCDMA1xEVDO() {
			// Rows 1 to 4 are on and cover 9000 to 5e9 with no gap or overlap, because each stop
			// equals the next start, all under a flat limit of -13. Rbw rises tenfold per row,
			// from 1000 to 1e6. Vbw is Rbw/10 in rows 1 to 3, but in row 4 it is 1e6/10000, a
			// ratio of 100. Rows 5 to 7 are off and zero-width at 2.5e9 with a fixed Rbw of 1e6.
			// Row 8 turns RbwMode on with 10570 points, and rows 9 to 20 fall back to the class
			// defaults. VbwMode is never assigned, so every row keeps whatever value the
			// RangeParameters type starts with.
			var result = new List<RangeParameters> { 
				new RangeParameters { State = true, StartFrequency = 9000, StopFrequency = 150000, Rbw = 1000, RbwMode = false, Vbw = 100, StartLimit = -13, StopLimit = -13, SweepTime = 0.17, Points = 601 }, 
				new RangeParameters { State = true, StartFrequency = 150000, StopFrequency = 30000000, Rbw = 10000, RbwMode = false, Vbw = 1000, StartLimit = -13, StopLimit = -13, SweepTime = 0.36, Points = 601 }, 
				new RangeParameters { State = true, StartFrequency = 30000000, StopFrequency = 1000000000, Rbw = 100000, RbwMode = false, Vbw = 10000, StartLimit = -13, StopLimit = -13, SweepTime = 0.117, Points = 9970 }, 
				new RangeParameters { State = true, StartFrequency = 1000000000, StopFrequency = 5000000000, Rbw = 1000000, RbwMode = false, Vbw = 10000, StartLimit = -13, StopLimit = -13, SweepTime = 0.00139, Points = 11750 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = 1e6, RbwMode = false, Vbw = 10000, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = 0.00104, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = 1e6, RbwMode = false, Vbw = 10000, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = 0.00104, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = 1e6, RbwMode = false, Vbw = 10000, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = 0.00104, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = 0.00141, Points = 10570 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 2.5e9, StopFrequency = 2.5e9, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 },  
			};

			// A new list is built on each call, so a caller may edit, reorder or switch on any of
			// the 20 rows without changing the table that a later call returns. The return type is
			// IList, but the object is a List, so rows can also be added or removed.
			return result;
		}

		/// <summary>
		/// Builds the default state table of Digital Video Spurious Emission measurement.
		/// </summary>
		/// <returns>The default table as a list.</returns>
		private IList<RangeParameters> BuildDefaultValueTableForDigitalVideo() {
			// Rows 1 to 6 are on and cover 9000 to 4.5e9 back to back. Two narrow bands, 174e6 to
			// 400e6 and 790e6 to 862e6, drop Rbw from 100000 to 4000 and carry much lower limits,
			// -82 and -76. The bands around them sit at -36, and the top band sits at -30. In
			// every on row Vbw is ten times Rbw, so 4000 gives 40000 and 100000 gives 1000000.
			// Points is never assigned here, unlike the other three builders. Of the 14 off rows,
			// row 7 keeps VbwMode false and rows 8 to 20 set it true.
			var result = new List<RangeParameters> { 
				new RangeParameters { State = true, StartFrequency = 9000, StopFrequency = 174000000, Rbw = 100000, RbwMode = false, Vbw = 1000000, VbwMode = false, StartLimit = -36, StopLimit = -36, SweepTime = 0.001 }, 
				new RangeParameters { State = true, StartFrequency = 174000000, StopFrequency = 400000000, Rbw = 4000, RbwMode = false, Vbw = 40000, VbwMode = false, StartLimit = -82, StopLimit = -82, SweepTime = 0.001 }, 
				new RangeParameters { State = true, StartFrequency = 400000000, StopFrequency = 790000000, Rbw = 100000, RbwMode = false, Vbw = 1000000, VbwMode = false, StartLimit = -36, StopLimit = -36, SweepTime = 0.001 }, 
				new RangeParameters { State = true, StartFrequency = 790000000, StopFrequency = 862000000, Rbw = 4000, RbwMode = false, Vbw = 40000, VbwMode = false, StartLimit = -76, StopLimit = -76, SweepTime = 0.001 }, 
				new RangeParameters { State = true, StartFrequency = 862000000, StopFrequency = 1000000000, Rbw = 100000, RbwMode = false, Vbw = 1000000, VbwMode = false, StartLimit = -36, StopLimit = -36, SweepTime = 0.001 }, 
				new RangeParameters { State = true, StartFrequency = 1000000000, StopFrequency = 4500000000, Rbw = 100000, RbwMode = false, Vbw = 1000000, VbwMode = false, StartLimit = -30, StopLimit = -30, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = false, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, VbwMode = true, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef }, 
			};

			// Rows 1 to 5 use a SweepTime of 0.001, while row 6 and all the off rows take
			// c_RangeSweepTimeDef. Each call returns a new list of 20 rows, so changes a caller
			// makes are not seen by the next call.
			return result;
		}

		/// <summary>
		/// Builds the default state table of WiMAX OFDMA Spurious Emission measurement.
		/// </summary>
		/// <returns>The default table as a list.</returns>
		private IList<RangeParameters> BuildDefaultValueTableForWiMAXOFDMA() {
			// Only rows 1 to 5 are on, and unlike the other tables they are separate narrow
			// windows rather than one continuous sweep: 1.92e9 to 1.98e9, 1.8935e9 to 1.9196e9,
			// 2.1e9 to 2.1015e9, 2.175e9 to 2.18e9, and 800e6 to 1e9. They are neither in
			// frequency order nor adjacent. Row 5 is the lowest band, and rows 1 and 2 leave a gap
			// between 1.9196e9 and 1.92e9. All five rows share a limit of -50, a SweepTime of
			// 0.001 and 601 points. Vbw is close to Rbw/10: 1.2e6 gives 120000 and 510000 gives
			// 51000, while 4e6 gives 390000, slightly under a tenth.
			var result = new List<RangeParameters> {
				new RangeParameters { State = true, StartFrequency = 1.92e9, StopFrequency = 1.98e9, Rbw = 1.2e6, RbwMode = false, Vbw = 120000, StartLimit = -50, StopLimit = -50, SweepTime = 0.001, Points = 601 },
				new RangeParameters { State = true, StartFrequency = 1.8935e9, StopFrequency = 1.9196e9, Rbw = 510000, RbwMode = false, Vbw = 51000, StartLimit = -50, StopLimit = -50, SweepTime = 0.001, Points = 601 },
				new RangeParameters { State = true, StartFrequency = 2.1e9, StopFrequency = 2.1015e9, Rbw = 100000, RbwMode = false, Vbw = 10000, StartLimit = -50, StopLimit = -50, SweepTime = 0.001, Points = 601 },
				new RangeParameters { State = true, StartFrequency = 2.175e9, StopFrequency = 2.18e9, Rbw = 100000, RbwMode = false, Vbw = 10000, StartLimit = -50, StopLimit = -50, SweepTime = 0.001, Points = 601 },
				new RangeParameters { State = true, StartFrequency = 800e6, StopFrequency = 1e9, Rbw = 4e6, RbwMode = false, Vbw = 390000, StartLimit = -50, StopLimit = -50, SweepTime = 0.001, Points = 601 },
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 },  
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = c_RangeStartFrequencyDef, StopFrequency = c_RangeStopFrequencyDef, Rbw = c_RangeRbwDef, RbwMode = true, Vbw = c_RangeVbwDef, StartLimit = c_RangeStartLimitDef, StopLimit = c_RangeStopLimitDef, SweepTime = c_RangeSweepTimeDef, Points = 601 },  
			};

			// Rows 6 to 20, fifteen in all, are off and built only from the class default
			// constants, with RbwMode on and 601 points. Each call returns a new list of 20 rows.
			return result;
		}

		/// <summary>
		/// Builds the default state table of TDSCDMA Spurious Emission measurement.
		/// </summary>
		/// <returns>The default table as a list.</returns>
		private IList<RangeParameters> BuildDefaultValueTableForTDSCDMA() {
			// Rows 1 to 4 are on and cover 9000 to 12.75e9 back to back at a limit of -13, the
			// highest upper edge among the four tables. In each on row Vbw equals Rbw, running
			// from 1000 to 1e6. Point counts grow with span: 601, 5970, 19400 and 20001. The 16
			// off rows use literals instead of the class default constants. All of them span 1.5e9
			// to 2.5e9 with Rbw 3e6 and RbwMode on, Vbw 300000, a limit of -50, a SweepTime of
			// 0.005 and 601 points. Switching one on therefore gives a ready-made 1.5e9 to 2.5e9
			// window.
			var result = new List<RangeParameters> { 
				new RangeParameters { State = true, StartFrequency = 9000, StopFrequency = 150000, Rbw = 1000, RbwMode = false, Vbw = 1000, StartLimit = -13, StopLimit = -13, SweepTime = 0.17, Points = 601 }, 
				new RangeParameters { State = true, StartFrequency = 150000, StopFrequency = 30000000, Rbw = 10000, RbwMode = false, Vbw = 10000, StartLimit = -13, StopLimit = -13, SweepTime = 0.36, Points = 5970 }, 
				new RangeParameters { State = true, StartFrequency = 30000000, StopFrequency = 1000000000, Rbw = 100000, RbwMode = false, Vbw = 100000, StartLimit = -13, StopLimit = -13, SweepTime = 0.118, Points = 19400 }, 
				new RangeParameters { State = true, StartFrequency = 1000000000, StopFrequency = 12750000000, Rbw = 1000000, RbwMode = false, Vbw = 1000000, StartLimit = -13, StopLimit = -13, SweepTime = 0.02, Points = 20001 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
				new RangeParameters { State = false, StartFrequency = 1.5e9, StopFrequency = 2.5e9, Rbw = 3e6, RbwMode = true, Vbw = 300000, StartLimit = -50, StopLimit = -50, SweepTime = 0.005, Points = 601 }, 
			};

			// A new list of 20 rows is returned on each call, so a change to one call's rows, such
			// as switching on row 5, does not carry over into the next call's table.
			return result;
		}
	}
}
