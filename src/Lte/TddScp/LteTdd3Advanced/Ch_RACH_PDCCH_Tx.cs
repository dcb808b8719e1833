/*
 * One RACH PDCCH transmission: preamble and PRACH mask indices, plus the aggregation level,
 * candidate and CCE offset that place it on the PDCCH.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Interfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced
{
	public class Ch_RACH_PDCCH_Tx
	{
		#region Public Properties
		public bool State { get; set; }
		public int PreambleIndex { get; set; }
		public int PrachMaskIndex { get; set; }
		public PdcchAggregationLevel AggLevel { get; set; }
		public int Candidate { get; set; }
		public int CCEOffset { get; set; }
		#endregion
	}
}
